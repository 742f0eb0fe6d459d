/*
 * Keeps one Animator bool, named by ParamName, in step with the Value field, both in the editor
 * and at play time. It also offers toggle, hide and timed-hide calls on that same bool. Start and
 * OnEnable push Value into the Animator, and Update writes it again whenever it differs from
 * prevValue. OnEnable also holds a separate IsRestarted bool true for two frames. Setting
 * CreateHolderForAnim in the inspector makes Update wrap the single child in a new stretched
 * Content RectTransform, once.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[RequireComponent(typeof(Animator))]
public class AnimParameterSetter : MonoBehaviour {
    public string ParamName;
    public bool Value;

    public System.Action OnAnimEnded;

    /// <summary>
    /// Last Value written to the Animator. Update compares against it, so the bool is only set
    /// again when Value changes, for example after an inspector edit.
    /// </summary>
    bool prevValue;
    Animator animator;

    public bool CreateHolderForAnim;

    void Start()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        prevValue = this.Value;

        animator.SetBool(ParamName, this.Value);
    }

    void OnEnable()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        StartCoroutine(RestartAnimator());

        // Writes only when the Animator disagrees, so an unchanged bool is left alone on
        // re-enable.
        if (animator.GetBool(ParamName) != this.Value)
        {
            animator.SetBool(ParamName, this.Value);
        }
    }

    public void GemReward()
    {
        Money.Instance.UpdateGems(1);
        SoundManager.Instance.collectedGemSound.Play();

        // Destroys the parent object, which takes this component and its Animator with it. This
        // assumes the object has a parent.
        Destroy(this.transform.parent.gameObject);
    }

    public void TriggerShowed()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        bool curr = animator.GetBool(ParamName);
        animator.SetBool(ParamName, !curr);

        // Stopping by name before starting restarts the five-second countdown. Repeated calls
        // within 5 s therefore push the automatic reset back instead of stacking timers.
        StopCoroutine("RemoveLeaderBoard");
        StartCoroutine("RemoveLeaderBoard");
    }

    public void TriggerHide()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        animator.SetBool(ParamName, false);

    }

    IEnumerator RemoveLeaderBoard()
    {
        yield return new WaitForSeconds(5f);
        animator.SetBool(ParamName, false);
    }

    IEnumerator RestartAnimator()
    {
        // IsRestarted stays true across two frame yields, then returns to false.
        animator.SetBool("IsRestarted", true);
        yield return null;
        yield return null;
        animator.SetBool("IsRestarted", false);

    }

    void Update()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        if (Value != prevValue)
        {
            animator.SetBool(ParamName, Value);
            prevValue = Value;
        }

        if (CreateHolderForAnim)
        {
            // The flag is cleared first, so the restructuring is attempted only once even when it
            // bails out below.
            CreateHolderForAnim = false;

             // Exactly one child is required, because that child is the one moved under the new
             // holder.
             if (this.transform.childCount != 1)
             {
                 Debug.LogWarning("Wrong child count for holder!");
                 return;
             }

             GameObject holder = null;

            Transform holderT = this.transform.FindChild("Content");

            if (holderT == null)
            {
                holder = new GameObject("Content");
            }
            else
            {
                Debug.LogWarning("Content already exists!");
                return;
            }

             holder.transform.SetParent(this.transform, false);

             RectTransform holderRT = holder.AddComponent<RectTransform>();
            holderRT.localPosition = Vector3.zero;
             holderRT.localScale = Vector3.one;
             // Anchors of 0 to 1 with a zero sizeDelta stretch the rect to fill its parent
             // exactly. The moved child gets the same settings, so it fills the holder.
             holderRT.anchorMin = Vector2.zero;
             holderRT.anchorMax = Vector2.one;
             holderRT.sizeDelta = Vector2.zero;
             holderRT.anchoredPosition = Vector2.zero;

             RectTransform anim = this.transform.GetChild(0).GetComponent<RectTransform>();
             anim.SetParent(holderRT, false);
            anim.localPosition = Vector3.zero;
             anim.localScale = Vector3.one;
             anim.anchorMin = Vector2.zero;
             anim.anchorMax = Vector2.one;
            anim.sizeDelta = Vector2.zero;
            anim.anchoredPosition = Vector2.zero;
         }
    }

    void AnimationEnded()
    {
        if (OnAnimEnded != null)
        {
            OnAnimEnded();
        }
    }
}
