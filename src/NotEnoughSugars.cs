/*
 * Shows its popup with the no-sugar sound and hides it through a close call or the Escape key,
 * which is checked every frame. The constructor sets the static Instance.
 */
using UnityEngine;

public class NotEnoughSugars : MonoBehaviour
{
    public static NotEnoughSugars Instance;

    public GameObject popup;

    public NotEnoughSugars()
    {
        Instance = this;
    }

    public void OpenNotEnoughSugars()
    {
        popup.SetActive(true);
        Singleton<UIAudioManager>.s_Instance.NoSugarSound();
    }
    public void CloseNotEnoughSugars()
    {
        popup.SetActive(false);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            CloseNotEnoughSugars();
        }
    }
}
