using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonToggler : MonoBehaviour
{
    /***********************************************
    * VARIABLE DECLARATION FOR MUSIC TOGGLE
    ***********************************************/
    public Toggle gameMusic;

    /***********************************************
    * VARIABLE DECLARATION FOR SOUND TOGGLE
    ***********************************************/
    public Toggle gameSound;

    // OnClick() method is called when music toggle
    // button is 'ON'
    public void MusicToggle()
    {
        // Find Game Object - MusicManager which has music attached to it.
        AudioSource a;
        GameObject go = GameObject.FindGameObjectWithTag("MusicManager");
        a = go.GetComponent<AudioSource>();

        // If toggle is ON then mute the MusicManager audiosource
        if (gameMusic.isOn)
        {
            a.mute = true;
        }
        // When toggle is OFF then unmute the MusicManager audiosource
        else
        {
            a.mute = false;
        }
    }

    // OnClick() method is called when sound toggle
    // button is 'ON'
    public void SoundToggle()
    {
        // Find Game Object - SoundManager which has sound attached to it.
        AudioSource a;
        GameObject go = GameObject.FindGameObjectWithTag("SoundManager");
        a = go.GetComponent<AudioSource>();
        // If toggle is ON then mute the SoundManager audiosource
        if (gameSound.isOn)
        {
            a.mute = true;
        }
        // When toggle is OFF then unmute the SoundManager audiosource
        else
        {
            a.mute = false;
        }
    }

}
