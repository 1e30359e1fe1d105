/*
 * Enabled back buttons append themselves to a shared static list and remove themselves when
 * disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Button))]
public class BackButton : MonoBehaviour
{
    private static List<BackButton> s_buttonStack = new List<BackButton>();

    protected Button m_BackButton;
    protected virtual void OnEnable()
    {
        m_BackButton = GetComponent<Button>();
        s_buttonStack.Add (this);
    }


    protected virtual void OnDisable()
    {
        s_buttonStack.Remove (this);
    }


    protected virtual void Update()
    {
        // Only the list's last entry reacts; if that button is not interactable or enabled, the
        // key is ignored rather than passed to buttons beneath it.
        if (Input.GetKeyDown(KeyCode.Escape) && s_buttonStack.Count > 0 && s_buttonStack[s_buttonStack.Count - 1] == this && m_BackButton.interactable && m_BackButton.enabled)
        {
            OnBackPressed();
        }
    }


    protected virtual void OnBackPressed()
    {
        m_BackButton.onClick.Invoke();
    }
}
