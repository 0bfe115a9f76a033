/*
 * Defines tutorial data: a message record linking a step to its text and extra animation, and a
 * saved record of steps already shown plus a skip flag.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class TutorialMessageData
{
    public TutorialStep name;
    public string message;
    public AdditionalAnimationType additionalAnimationType;

    public TutorialMessageData(TutorialStep _name, string _message, AdditionalAnimationType _additionalAnimationType)
    {
        name = _name;
        message = _message;
        additionalAnimationType = _additionalAnimationType;
    }
}

public class TutorialData
{
    /// <summary>
    /// Starts empty rather than null, so steps can be added immediately.
    /// </summary>
    public List<TutorialStep> shownTutorials = new List<TutorialStep>();
    public bool skip;
}
