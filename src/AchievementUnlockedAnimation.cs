/*
 * Slides an achievement banner into view, then launches ten physics-driven cup copies behind it,
 * and destroys itself after five seconds or when the background is clicked. The static isPlaying
 * flag is cleared when the object goes away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AchievementUnlockedAnimation : MonoBehaviour
{
    public static bool isPlaying;
    private int cupsAmount = 10;

    private RectTransform achievementBody;
    private GameObject cup;

    void Start()
    {
        achievementBody = transform.Find("Background").gameObject.GetComponent<RectTransform>();
        GameObject btn = transform.Find("Background").gameObject;
        btn.GetComponent<Button>().onClick.AddListener(TaskOnClick);

        cup = transform.Find("Cup").gameObject;

        // The cup burst starts only after the 0.75 s slide ends, while the 5 s removal timer
        // starts right away.
        achievementBody.DOAnchorPosY(113, 0.75f).OnComplete(() => StartCoroutine(CupsAnimation()));
        StartCoroutine(Stop(5));
    }

    void InstantiateCup()
    {
        GameObject _cup = Instantiate(cup, this.transform);

        float randX = Random.Range(0f, 600f);

        AddXPosition(_cup, randX);

        // Index 0 draws each copy behind the banner and other children.
        _cup.transform.SetSiblingIndex(0);

        Rigidbody2D _cupRB = _cup.GetComponent<Rigidbody2D>();

        // Force points mostly upward (x within ±0.25 against y of 1, times 15000) and is applied
        // off-centre, so cups spin.
        _cupRB.AddForceAtPosition(
            new Vector2(Random.Range(-0.25f, 0.25f), 1) * 15000,
            new Vector2(0, Random.Range(-0.5f, 0.5f)));
    }

    IEnumerator CupsAnimation()
    {
        for (int i = 0; i < cupsAmount; i++)
        {
            yield return new WaitForSeconds(0.1f);
            InstantiateCup();
        }
    }

    void TaskOnClick()
    {
        StartCoroutine(Stop(0));
    }

    void AddXPosition(GameObject obj, float xPos)
    {
        RectTransform objTransform = obj.GetComponent<RectTransform>();

        // Equal offsets move the rect sideways by xPos from its anchors without changing its size.
        objTransform.offsetMin = new Vector2(xPos, 0);
        objTransform.offsetMax = new Vector2(xPos, 0);
    }

    IEnumerator Stop(float time)
    {
        yield return new WaitForSeconds(time);
        isPlaying = false;
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        // Clears the flag however the object is destroyed, not only through Stop.
        isPlaying = false;
    }
}
