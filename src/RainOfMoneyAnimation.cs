/*
 * Rains money sprites down a UI parent for a set time. Play loads the prefab once and starts two
 * coroutines: one spawns sprites, the other clears the shared isRaining flag after a delay. The
 * spawn loop places one sprite per spawnInterval at each x from startX up to endX, and each sprite
 * gets its own falling coroutine. Once the flag clears, spawning ends after the current row, while
 * falling sprites speed up and are destroyed below the edge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RainOfMoneyAnimation : Singleton<RainOfMoneyAnimation>
{
    private float minScale = 2f;
    private float maxScale = 3f;
    private float minSpeed = 75f;
    private float maxSpeed = 85f;
    private float spawnInterval = 0.05f;
    private float verticalEdge = 375f;
    private float startX = -500f;
    private float aspectOffset = 150f;
    private float stepX = 100f;
    private float acceleration = 1.25f;

    GameObject moneyPrefab;
    bool isRaining;
    float endX;
    private static bool instanceKept = false;

    IEnumerator Move(RectTransform moneyFromPool, float speed)
    {
        while (moneyFromPool.anchoredPosition.y > -verticalEdge)
        {
            moneyFromPool.anchoredPosition -= new Vector2(0, Time.deltaTime * speed);

            // After the rain stops, speed grows each frame; a speed of 80 reaches 85 after four
            // frames, so the sprites clear the screen sooner.
            if (!isRaining)
                speed += acceleration;

            yield return null;
        }

        Destroy(moneyFromPool.gameObject);
    }

    IEnumerator StartRain()
    {
        isRaining = true;

        while (isRaining)
        {
            for (float i = startX; i < endX; i += stepX)
            {
                GameObject moneyObject = Instantiate(moneyPrefab, transform);
                // Int Range excludes its maximum, so this picks an index from 0 to childCount
                // minus 2. New sprites are mixed in among older ones instead of always drawing on
                // top.
                moneyObject.transform.SetSiblingIndex(UnityEngine.Random.Range(0, transform.childCount - 1));
                RectTransform moneyRect = moneyObject.GetComponent<RectTransform>();
                moneyRect.anchoredPosition = new Vector2(i, verticalEdge);
                float scale = UnityEngine.Random.Range(minScale, maxScale);
                moneyRect.localScale = new Vector3(scale, scale, 1);
                StartCoroutine(Move(moneyRect, UnityEngine.Random.Range(minSpeed, maxSpeed)));

                yield return new WaitForSeconds(spawnInterval);
            }
        }
    }

    public IEnumerator Stop(float delay)
    {
        yield return new WaitForSeconds(delay);
        isRaining = false;
    }
    public void Play(float delay)
    {

        if (moneyPrefab == null)
        {
            moneyPrefab = (GameObject)Resources.Load("Money");
        }
        StartCoroutine(StartRain());

        StartCoroutine(Stop(delay));
    }
    private void Start()
    {
        if (!instanceKept)
        {
            DontDestroyOnLoad(transform.parent.gameObject);
            // An aspectDiffrence of 1 leaves startX at -500.
            startX += aspectOffset * (1f - Singleton<TransformWorldPositionToRectTransformPosition>.Instance.aspectDiffrence);
            // This mirrors startX: with -500, endX is 600, so the spawn loop's last x is 500.
            endX = -startX + stepX;
            instanceKept = true;
        }
        else
        {
            // instanceKept is static, so every later copy destroys its own parent and the first
            // one persists.
            Destroy(transform.parent.gameObject);
        }
    }
}
