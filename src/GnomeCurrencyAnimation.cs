using UnityEngine;

public class GnomeCurrencyAnimation : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 peakPosition;
    private Vector3 endPosition;
    private float riseProgress;
    private float driftProgress;

    void Start()
    {
        riseProgress = 0;
        driftProgress = 0;
        startPosition = gameObject.transform.position;
        // The peak sits a random -1 to 1 units sideways and 1.75 to 2.5 units above the start,
        // with z flattened to 0.
        peakPosition = new Vector3(gameObject.transform.position.x + Random.Range(-1f, 1f), gameObject.transform.position.y + Random.Range(0.75f, 1.5f) + 1, 0);
        endPosition = new Vector3(peakPosition.x, peakPosition.y + 0.5f, 0);
    }

    void Update()
    {
        if (riseProgress < 1f)
        {
            // Dividing by segment length gives a world speed of about 1.5 units per second; a
            // 2-unit rise takes about 1.33 seconds.
            riseProgress += Time.deltaTime / Vector3.Distance(peakPosition, startPosition) * 1.5f;
            gameObject.transform.position = Vector3.Lerp(startPosition, peakPosition, riseProgress);
        }
        else
        {
            // The drift segment is always 0.5 long, so it finishes in about a third of a second.
            driftProgress += Time.deltaTime / Vector3.Distance(peakPosition, endPosition) * 1.5f;
            gameObject.transform.position = Vector3.Lerp(peakPosition, endPosition, driftProgress);
            if (driftProgress > 1f)
            {
                Destroy(gameObject);
            }
        }
    }
}
