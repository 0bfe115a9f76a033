/*
 * Shows a smoothed frames-per-second reading in the UI Text taken from fpsPlaceholder at Start,
 * refreshing it every tenth frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FPSDisplay : MonoBehaviour
{
	private float deltaTime = 0.0f;
	public GameObject fpsPlaceholder;
	private String text;

	Text label;
	private float fps;
	private bool averageFPS = false;
	private long frames = 0;
	private double averageValue = 0;

	void Update()
	{
		// Moves the estimate 10% toward each new frame time, so it starts near zero and settles
		// over tens of frames.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
		fps = 1.0f / deltaTime;
		frames++;
		if (averageFPS) {
			if (deltaTime != 0) {
				averageValue += fps;
			}
		}
		if (frames%10 == 0) {
			if (averageFPS) {
				text = String.Format ("{0:0.0} fps", averageValue / frames);
			} else {
				text = String.Format ("{0:0.0} fps", fps);
			}
			label.text = text;
		}
	}

	void Start ()
	{
		label = fpsPlaceholder.GetComponent<Text> ();
	}
}
