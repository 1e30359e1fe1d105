/*
 * Show activates the object and makes its CanvasGroup interactable, CloseModal deactivates it, and
 * subclasses can override each step.
 */
using UnityEngine;

public class Modal : MonoBehaviour {
    [SerializeField]
    protected CanvasGroup m_CanvasGroup;

    public virtual void CloseModal()
    {
        this.gameObject.SetActive(false);
    }

    public virtual void Show()
    {
        this.gameObject.SetActive(true);
        EnableInteractivity();
    }

    protected virtual void EnableInteractivity()
    {
        // A null CanvasGroup is allowed, and the interactable toggle is then skipped.
        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.interactable = true;
        }
    }

    protected virtual void DisableInteractivity()
    {
        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.interactable = false;
        }
    }
}
