/*
 * Turns off vsync at Start so the 60 fps target sets the frame rate.
 */
using UnityEngine;

public class FPSInit : MonoBehaviour {

	void Start () {

		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}
}
