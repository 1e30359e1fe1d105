/*
 * Acts as the singleton audio player for clicks and named game events. Each public method picks
 * one serialized clip and hands it to PlaySound or PlayTimer, which set the clip and start
 * playback. Both source fields are fetched from the same required AudioSource in Awake, so
 * starting any sound replaces whatever clip was playing.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class UIAudioManager : PersistentSingleton<UIAudioManager>
{
    [SerializeField] protected AudioClip m_DefaultButtonSound;      // Default button click sound
    [SerializeField] protected AudioClip m_MarbleTap;               // Effect is heard when the user taps the marble
    [SerializeField] protected AudioClip m_MarbleRolling;
    [SerializeField] protected AudioClip m_LevelUp;                 // Sound is played when user levels up
    [SerializeField] protected AudioClip m_StageTime;
    [SerializeField] protected AudioClip m_NoSugar;
    [SerializeField] protected AudioClip m_GameOver;                // Sound effect is heard at the game over screen
    [SerializeField] protected AudioClip m_Reward;

    private AudioSource m_ButtonSource;
    private AudioSource m_audSource;
    
    protected override void Awake()
    {
        base.Awake();
        m_ButtonSource = GetComponent<AudioSource>();
        m_audSource = GetComponent<AudioSource>();
        
    }

    //Used to play the default button click
    public void PlayButtonEffect(AudioClip overrideSound = null)
    {
        m_ButtonSource.Stop(); // Stops any playing sound so that feedback is always immediate
        // A null override falls back to the default click, so buttons without their own clip still
        // make a sound.
        if ( overrideSound != null )
            PlaySound(overrideSound);
        else
            PlaySound (m_DefaultButtonSound);
    }

    public void MarbleTapSound()
    {
        PlaySound(m_MarbleTap);
    }

    public void MarbleRollingSound()
    {
        PlaySound(m_MarbleRolling);
    }

    public void LevelUpSound()
    {
        PlaySound(m_LevelUp);
    }

    public void StageTimeSound()
    {
        PlayTimer(m_StageTime);
    }

    public void NoSugarSound()
    {
        PlaySound(m_NoSugar);
    }

    public void GameOverSound()
    {
        PlaySound(m_GameOver);
    }

    public void RewardSound()
    {
        PlaySound(m_Reward);
    }

    private void PlaySound (AudioClip sound )
    {
        // Assigning the clip and calling Play starts it from the beginning even if this source was
        // mid-playback.
        m_ButtonSource.clip = sound;
        m_ButtonSource.Play();
    }

    private void PlayTimer(AudioClip sound)
    {
        m_audSource.clip = sound;
        m_audSource.Play();
    }
}
