/*
 * Shows a level-up popup with its sound and hides it again; the constructor stores this object as
 * the static Instance.
 */
using UnityEngine;

public class LevelAcheivedModal : MonoBehaviour
{

    public static LevelAcheivedModal Instance;

    public GameObject popup;

    public LevelAcheivedModal()
    {
        Instance = this;
    }

    public void OpenLevelAcheivedModal()
    {
        popup.SetActive(true);
        Singleton<UIAudioManager>.s_Instance.LevelUpSound();
    }
    public void CloseLevelAcheivedModal()
    {
        popup.SetActive(false);
    }
}
