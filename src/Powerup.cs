/*
 * Abstract Unity component base for powerups, holding the settings and coroutine references that
 * subclasses share and declaring the hooks they must implement for preparing, showing, hiding,
 * positioning, timing and loading animation. No call order is fixed here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Powerup : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity still serializes it, but the Inspector does not show it.
    /// </summary>
    [HideInInspector]
    public string powerupName;
    public string powerupId;

    [SerializeField]
    protected int displayDuration;
    [SerializeField]
    protected int frequencyMin;
    [SerializeField]
    protected int frequencyMax;

    protected GameObject loadedAnimation;
    /// <summary>
    /// Kept as fields so a subclass can keep hold of a coroutine it started.
    /// </summary>
    protected IEnumerator _showRoutine;
    protected IEnumerator _moveRoutine;
    protected List<Transform> positions;

    public abstract void Prepare();
    protected abstract void OnActivateBonus();
    protected abstract void SetRandomPosition();
    protected abstract void OnAboutToHide();
    protected abstract void OnHidden();
    protected abstract void PrepareNext();
    protected abstract void Show();
    protected abstract void Hide();
    protected abstract void LoadAnimation();
    protected abstract void UnloadAnimation();
    protected abstract float RandomizeTimeout();
    /// <summary>
    /// Returning IEnumerator lets these run as coroutines through StartCoroutine.
    /// </summary>
    protected abstract IEnumerator WaitToShow();
    protected abstract IEnumerator WaitToHide();
}
