using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class WorkerAnimation : MonoBehaviour
{
    public bool flipX;
    public string animationName;
    /// <summary>
    /// True only when animationName is "body"; it gates the creation and cleanup of the extra car
    /// body object.
    /// </summary>
    bool canAnimate;
    GameObject anim;
    Animator animator;
    GameObject peoples;
    private string learnbool = "learn";

    public IEnumerator StartLearningAnimation()
    {
        ShowWorker();

        while (animator == null)
            yield return 0;

        animator.SetBool(learnbool, true);
    }

    public IEnumerator StopLearningAnimation()
    {
        // Yields one frame at a time until ShowWorker has assigned animator; if the worker is
        // never shown, the coroutine keeps waiting.
        while (animator == null)
            yield return 0;

        animator.SetBool(learnbool, false);
    }

    void Start()
    {
        // Set in Start, so it reflects animationName as configured before the first frame.
        canAnimate = animationName == "body";
    }

    public void StartWorkingAnimation()
    {
        // Needs ShowWorker to have run first, since animator is only assigned there.
        animator.SetBool(animationName, true);

        if (canAnimate && peoples == null)
            peoples = Instantiate(Resources.Load("Animations/Car body"), transform) as GameObject;
    }

    public void StopWorkingAnimation()
    {
        if (animator != null)
            animator.SetBool(animationName, false);

        if (peoples)
            Destroy(peoples);
    }

    public void ShowWorker()
    {
        // Repeated calls return here, so only one worker instance is spawned.
        if (anim != null)
            return;

        anim = Instantiate(Resources.Load("Animations/Worker animation"), transform) as GameObject;
        anim.GetComponent<SpriteRenderer>().flipX = flipX;
        animator = anim.GetComponent<Animator>();
    }

    public void HideWorker()
    {
        Destroy(anim);
        anim = null;

        // peoples is only created when canAnimate holds, so it is only cleared in that case.
        if (canAnimate)
        {
            Destroy(peoples);
            peoples = null;
        }
    }
}
