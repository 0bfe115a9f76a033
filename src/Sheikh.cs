/*
 * Moves the character back and forth along the path waypoints with DOTween and sets animator walk
 * flags from the direction of each leg. Walk calls itself from each tween's completion. At the end
 * of the path it reverses the path and toggles the returning flag. On the outbound first leg it
 * may schedule a pause. WaveOrStop halts the tween and shows a pose, and ResumeWalking later
 * restores the walk flag and resumes the tween.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Animator), typeof(SpriteRenderer))]
public class Sheikh : Singleton<Sheikh>
{
    public Transform[] path;
    Animator animator;
    int pathIndex = 0;
    string walkPrefix = "walk";
    string verticalDirection;
    string horizontalDirection;

    bool returning = false;

    float speed = .45f;
    float waveChance = 0.7f;
    float pauseChance = 0.9f;
    float minPauseDelay = 2;
    float maxPauseDelay = 5.5f;
    float waveDuration = 2.8f;
    float idleDuration = 2.8f;
    float idleExtraMax = 4.2f;
    public void Walk()
    {
        if (animator == null)
        {
            // The animator is created on the first call to Walk, as a child instance of the loaded
            // prefab.
            var animGoat = Instantiate(Resources.Load("Animations/Sheikh animation"), transform) as GameObject;
            animator = animGoat.GetComponent<Animator>();
        }
        // Clears the previous leg's walk flag before the new leg's flag is set.
        animator.SetBool(walkPrefix + " " + verticalDirection + " " + horizontalDirection, false);
        if (pathIndex < path.Length)
        {
            this.transform.DOMove(path[pathIndex].position, speed).SetSpeedBased(true).SetEase(Ease.Linear).OnComplete(Walk);
            // The tween does not move the character until a later frame, so the current position
            // is still the start of the leg. For example, a target above it gives "back".
            verticalDirection = this.gameObject.transform.position.y < path[pathIndex].position.y ? "back" : "front";
            horizontalDirection = this.gameObject.transform.position.x > path[pathIndex].position.x ? "left" : "right";
            animator.SetBool(walkPrefix + " " + verticalDirection + " " + horizontalDirection, true);
            pathIndex++;
            // pathIndex has already been incremented, so 1 means the first leg was just started.
            if (pathIndex == 1 && !returning && Random.Range(0f, 1f) < pauseChance)
            {
                StartCoroutine(WaveOrStop(Random.Range(minPauseDelay, maxPauseDelay), Random.Range(0f, 1f) < waveChance));
            }
        }
        else
        {
            // After the reverse, the waypoint just reached sits at index 0.
            path = path.Reverse().ToArray();
            pathIndex = 0;
            returning = !returning;
            Walk();
        }
    }
    IEnumerator WaveOrStop(float time, bool wave)
    {
        yield return new WaitForSeconds(time);
        string walkState = walkPrefix + " " + verticalDirection + " " + horizontalDirection;
        animator.SetBool(walkState, false);
        this.transform.DOPause();
        string pose = wave ? "hey" : "idle";
        animator.SetBool(pose, true);
        // A wave lasts 2.8 s. An idle lasts 2.8 s plus up to 4.2 s, so between 2.8 and 7.0 s.
        StartCoroutine(ResumeWalking(wave ? waveDuration : idleDuration + Random.Range(0f, idleExtraMax), pose, walkState));
    }
    IEnumerator ResumeWalking(float time, string pose, string walkState)
    {
        yield return new WaitForSeconds(time);
        animator.SetBool(pose, false);
        animator.SetBool(walkState, true);
        this.transform.DOPlay();
    }
    public bool IsVisible()
    {
        return animator != null;
    }
}
