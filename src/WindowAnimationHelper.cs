/*
 * Drives a window's Animator through its Idle bool: enabling the object or calling Show sets it
 * true, and Hide sets it false. OpeningCompleted and ClosingCompleted invoke their callback and
 * then clear it, so a callback must be set again before it can fire again.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class WindowAnimationHelper : MonoBehaviour
{
    public Action OnWindowOpened;
    public Action OnWindowClosed;

    Animator animator;

    void OnEnable()
    {
        Show();
    }

    public void Show()
    {
        if (animator = GetComponent<Animator>())
        {
            animator.SetBool("Idle", true);
        }
    }

    public void Hide()
    {
        if (animator = GetComponent<Animator>())
        {
            animator.SetBool("Idle", false);
        }
    }

    private void OpeningCompleted()
    {
        if (OnWindowOpened != null)
        {
            OnWindowOpened();
            OnWindowOpened = null;
        }
    }

    private void ClosingCompleted()
    {
        if (OnWindowClosed != null)
        {
            OnWindowClosed();
            OnWindowClosed = null;
        }
    }
}
