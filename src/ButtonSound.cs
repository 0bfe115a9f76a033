/*
 * Plays a sound for each button click, with a separate sound when a non-interactable button is
 * clicked. A flag set by onClick, cleared 0.2 seconds later or on enable, keeps a click that
 * disables the button from also playing the disabled sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(EventTrigger))]
[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour
{
    Button button;
    EventTrigger trigger;
    private bool _buttonClicked;

    public void AddButtonOnClickListener()
    {
        button = GetComponent<Button>();        
        button.onClick.AddListener(delegate
        {
            _buttonClicked = true;
            // Only the object named "Close button" gets the close sound.
            Sounds.Instance.PlaySound(gameObject.name != "Close button" ? SoundName.Button : SoundName.ButtonClose);
            // Coroutines can't start on an inactive object, so OnEnable clears the flag instead.
            if (gameObject.activeInHierarchy)
                StartCoroutine(EnableOnClick(0.2f));
        });
    }

    void Start()
    {
        AddButtonOnClickListener();
        trigger = GetComponent<EventTrigger>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(OnClick);
        trigger.triggers.Add(entry);
    }

    private void OnClick(BaseEventData arg)
    {
        // Requires no accepted click in the last 0.2 seconds.
        if (!button.interactable && !_buttonClicked)
            Sounds.Instance.PlaySound(SoundName.DisabledButtonPressed);
    }

    // so we don't play a sound when we disable the buttons, but play for the enable
    private IEnumerator EnableOnClick(float time)
    {
        yield return new WaitForSeconds(time);
        _buttonClicked = false;
    }

    private void OnEnable()
    {
        _buttonClicked = false;
    }
}
