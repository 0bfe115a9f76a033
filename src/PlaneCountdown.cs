/*
 * Shows a countdown from three on a text label, one number per second, then destroys its own game
 * object.
 */
using System.Collections;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class PlaneCountdown : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timeLeft;
    private readonly WaitForSeconds oneSecond = new WaitForSeconds(1f);

    private int timeInSeconds = 3;

    private IEnumerator Countdown()
    {
        while (timeInSeconds > 0)
        {
            timeLeft.text =  timeInSeconds.ToString();
            
            timeInSeconds--;
            
            yield return oneSecond;
        }
        
        // Reached about three seconds after start, once the label has shown 3, 2 and 1; it never
        // shows 0.
        Destroy(gameObject);
    }

    private void Start()
    {
        StartCoroutine(Countdown());
    }
}
