/*
 * Click hook that asks the audio manager, only when one exists, to play this button's override
 * clip or the default click.
 */
using UnityEngine;

public class UIButtonAudio : MonoBehaviour
{
    [SerializeField] protected AudioClip m_OverrideClip;


    public void OnClick()
    {
        if ( Singleton<UIAudioManager>.s_InstanceExists )
        {
            Singleton<UIAudioManager>.s_Instance.PlayButtonEffect (m_OverrideClip);
        }
    }
}
