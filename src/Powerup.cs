using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Powerup : MonoBehaviour
{
    [HideInInspector]
    public string powerupName;
    public string powerupId;

    [SerializeField]
    protected int displayDuration;
    [SerializeField]
    protected int frequencyMin;
    [SerializeField]
    protected int frequencyMax;

    protected GameObject _fireworks;
    protected IEnumerator _waitToShow;
    protected IEnumerator _waitToHide;
    protected List<Transform> _positions;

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
    protected abstract IEnumerator WaitToShow();
    protected abstract IEnumerator WaitToHide();
}
