/*
 * A Unity controller for the main orthographic camera: it pans the camera with a one-finger drag,
 * or with the arrow keys in the Windows editor, keeps it inside limits that depend on screen
 * aspect and zoom step, and zooms in fixed steps. Start records the starting size and depth,
 * builds the per-zoom X limit table, shifts the camera's parent on screens wider than 16:9 and
 * runs an intro pan. Each frame, Update calls ScrollScreen, which moves the camera, snaps it back
 * inside the limits with StopCamera, then nudges it off the left and bottom edges. The X limits
 * read maxXPositions[zoomLevel], so SetMaxPositionX must run before them.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CameraSettings :
	Singleton<CameraSettings>
{
	#region Field Declarations

	/// <summary>
	/// Static, so any code can switch panning off; ScrollScreen returns at once while it is false,
	/// and Start sets it true.
	/// </summary>
	public static bool canScroll;
	private float cameraStartSize;
	private Vector3 previousMousePosition;
	private float cameraZ;
	/// <summary>
	/// Ranges from 0 up to zoomInt and indexes maxXPositions; ZoomIn raises it and ZoomOut lowers
	/// it.
	/// </summary>
	private int zoomLevel;
	private float[] maxXPositions;
	/// <summary>
	/// Stays zero unless the screen is wider than maxScreenAspect; it then widens both X limits.
	/// </summary>
	private float wideScreenOffset;

	private const float
		MaxWideScreenOffset =
		4.3f;
		
	private const float
		MinXOffset =
		-7.45f;
		
	private const float
		MinXOffsetWithoutZoom =
		0.07f;
		
	private const
		float LowMaxXPosition =
		0.1f;
		
	private const
		float HighMaxXPosition =
		2.345f;
		
	/// <summary>
	/// Set by TryToMoveCamera to the X shift given to the camera's parent. DOMoveX tweens world X
	/// while the limits are local, so Animation adds this shift to its left target.
	/// </summary>
	private float
		cameraParentOffset;

	private float zoomOffset = 0.5f;
	private float magnitudeMin = 2.5f;

	// speed of moving
	private float moveSpeed = 0.01f;
	private float cameraOffset = 0.7f;
	private float cameraOffsetBottom = 1.4f;

	#region Zoom limiters

	/// <summary>
	/// Number of zoom-in steps; maxXPositions holds one entry per step plus one for the unzoomed
	/// view.
	/// </summary>
	private int zoomInt = 5;

	#endregion

	private const float BorderNudge = 0.0375f;

	/// <summary>
	/// Added every frame while the camera sits within 1 unit of the bottom limit and there is no
	/// input.
	/// </summary>
	private readonly Vector3 bottomBorderNudge = new Vector3(0f, BorderNudge);

	private readonly Vector3 leftBorderNudge =
		new Vector3(BorderNudge, 0f);

	public static float
		newMaxScreenAspect =
		2.203704f;

	public static float
		maxScreenAspect =
		1.7778f;

	public static float
		minScreenAspect =
		1.3333f;

	#endregion

	private UnityEngine.Camera
		gameCamera =>
		UnityEngine
			.Camera
			.main;

	/// <summary>
	/// Intro pan. The camera is placed at the right limit, waits 0.1 s, waits for all panels to
	/// close, waits 0.25 s, eases to the left limit, then eases back to the point 25% of the way
	/// from the right limit to the left. The duration shrinks on wider screens: 4 s at 16:9, about
	/// 5.33 s at 4:3.
	/// </summary>
	IEnumerator Animation()
	{
		float transformMaxPosition =
			GetMaxXPosition();
		float rightScreenOffset =
			UnityEngine.Mathf.Lerp(
				transformMaxPosition,
				GetMinXPosition(),
				0.25f);
		float animationDuration =
			maxScreenAspect /
			screenAspect *
			4f;
		gameCamera.transform
			.localPosition =
			new Vector3(
				transformMaxPosition,
				gameCamera.transform
					.localPosition
					.y,
				gameCamera.transform
					.localPosition
					.z);
		yield
			return
				new
					WaitForSeconds(
						LowMaxXPosition);
		while (
			Singleton<PanelManager>
				.Instance
				.IsAnyPanelVisible())
		{
			yield
				return
					null;
		}

		yield
			return
				new
					WaitForSeconds(
						0.25f);

		gameCamera.transform.DOMoveX(
			GetMinXPosition() +
			cameraParentOffset,
			animationDuration,
			false
				).SetEase(
				Ease
					.OutQuad)
			.OnComplete(
				() =>
					gameCamera.transform.DOMoveX(
						rightScreenOffset,
						animationDuration / 2f,
						false
							).SetEase(
							Ease
								.InOutQuad));
	}

	public
		float
		screenAspect {
		get;
		private
			set;
	}

	public
		Vector3
		mousePosition {
		get;
		private
			set;
	}

	/// <summary>
	/// Zooming in shrinks orthographicSize, so the upper limit grows; two steps of 0.5 give 1 + 0.7
	/// = 1.7.
	/// </summary>
	private float
		GetMaxYPosition() =>
		cameraStartSize -
		gameCamera
			.orthographicSize +
		cameraOffset;

	// Setting up the max
	//  Position X of the Camera
	void
		SetMaxPositionX()
	{
		// aspectFactor is 1 at 4:3, 0 at 16:9 and negative on wider screens. For an aspect of
		// 1.5556 it is 0.5, which gives a base of 5.05 and a step of 0.7875.
		float
			minBasePosition = 4.5f;
		float
			maxStep = 0.9f;
		float
			maxBasePosition = 5.6f;
		float
			minStep = 0.675f;
		screenAspect
			= (float)UnityEngine.Screen.width /
			  (float)UnityEngine.Screen.height;
		float
			aspectRange =
			maxScreenAspect -
			minScreenAspect;
		float
			aspectDelta =
			screenAspect -
			minScreenAspect;
		float
			aspectFactor =
			1f -
			aspectDelta /
			aspectRange;
		// Beyond 16:9 the overshoot becomes wideScreenOffset and the factor is clamped to 0. At
		// 2.2037 the factor is about -0.958, so the offset is about 4.12; Mathf.Lerp clamps larger
		// overshoots to 4.3.
		if (aspectFactor < 0f)
		{
			wideScreenOffset =
				UnityEngine.Mathf.Lerp(
					0f,
					MaxWideScreenOffset,
					UnityEngine.Mathf.Abs(
						aspectFactor));
			aspectFactor = 0f;
		}

		float
			basePosition =
			minBasePosition +
			aspectFactor *
			   (maxBasePosition -
				minBasePosition);
		float
			step =
			maxStep -
			aspectFactor *
			   (maxStep -
				minStep);
		// Index 0 is the unzoomed limit. The loop fills indices zoomInt down to 1, so deeper zoom
		// gets a larger limit; with factor 0.5 that is 1.2225, 1.9, 2.6875, 3.475, 4.2625, 5.05.
		maxXPositions
			= new float[
					zoomInt +
					1];
		maxXPositions[0]
			=
			UnityEngine.Mathf.Lerp(
				LowMaxXPosition,
				HighMaxXPosition,
				aspectFactor);
		for (int
			 i = 0;
			 i < zoomInt;
			 i++)
		{
			maxXPositions[zoomInt - i]
			 =
			 basePosition -
			 step *
			  i;
		}
	}

	/// <summary>
	/// Scales wideScreenOffset down by 5.1% per zoom step, e.g. 74.5% at step 5.
	/// </summary>
	private float
		GetLeftOffsetForNewMaxScreenAspect() =>
		wideScreenOffset *
		((100f -
		  zoomLevel *
			 5.1f) /
		 100f);

	/// <summary>
	/// At step 0 this pulls the right limit in by 2.5% of the offset; at step 5 it adds 24.5%.
	/// </summary>
	private float
		GetRightOffsetForNewMaxScreenAspect() =>
		wideScreenOffset *
		(
			zoomLevel ==
			0
				? -0.025f
				: (zoomLevel *
				   5.1f -
				   1f) /
				  100f);

	/// <summary>
	/// Mirrors GetMaxYPosition below zero, with a larger bottom margin of 1.4.
	/// </summary>
	private float
		GetMinYPosition() =>
		(cameraStartSize -
		 gameCamera
			 .orthographicSize) *
		-1f -
		cameraOffsetBottom;

	private
		float
		GetMaxXPosition() =>
		maxXPositions[zoomLevel] +
		GetRightOffsetForNewMaxScreenAspect();

	/// <summary>
	/// At 16:9 with no zoom: -0.1 - 7.45 + 0 + 0.07 = -7.48.
	/// </summary>
	private float GetMinXPosition() =>
		maxXPositions[zoomLevel] *
		-1f +
		MinXOffset +
		GetLeftOffsetForNewMaxScreenAspect() +
		(zoomLevel ==
		 0
			? MinXOffsetWithoutZoom
			: 0f);

	/// <summary>
	/// 0 at 4:3 and 1 at the newMaxScreenAspect width; the result is not clamped.
	/// </summary>
	public static float GetAspectRange() =>
		(
			(float)UnityEngine
				.Screen
				.width /
			(float)UnityEngine
				.Screen
				.height -
			minScreenAspect
		) /
		(newMaxScreenAspect -
		 minScreenAspect);

	public static float GetAspectAbsoluteRange() =>
		(float)UnityEngine
			.Screen
			.width /
		(float)UnityEngine
			.Screen
			.height /
		maxScreenAspect;

	/// <summary>
	/// The sign of each coordinate picks which limit to test. A snap keeps the other axis and
	/// resets z to cameraZ.
	/// </summary>
	void
		StopCamera()
	{
		if (
			gameCamera.transform
				.localPosition.x <=
			0f)
		{
			float
				minXPosition =
				GetMinXPosition();
			if (
				gameCamera.transform
					.localPosition
					.x <
				minXPosition)
			{
				ReturnCamera(
					minXPosition,
					gameCamera
						.transform
						.localPosition
						.y);
			}
		}

		if (
			gameCamera.transform
				.localPosition.x >
			0f)
		{
			float
				maxXPosition =
				GetMaxXPosition();
			if (
				gameCamera.transform
					.localPosition
					.x >
				maxXPosition)
			{
				ReturnCamera(
					maxXPosition,
					gameCamera
						.transform
						.localPosition
						.y);
			}
		}

		if (
			gameCamera.transform
				.localPosition.y <
			0f)
		{
			float
				minYPosition =
				GetMinYPosition();
			if (
				gameCamera.transform
					.localPosition
					.y <
				minYPosition)
			{
				ReturnCamera(
					gameCamera
						.transform
						.localPosition
						.x,
					minYPosition);
			}
		}

		if (
			gameCamera.transform
				.localPosition.y >
			0f)
		{
			float
				maxYPosition =
				GetMaxYPosition();
			if (
				gameCamera.transform
					.localPosition
					.y >
				maxYPosition)
			{
				ReturnCamera(
					gameCamera
						.transform
						.localPosition
						.x,
					maxYPosition);
			}
		}
	}

	/// <summary>
	/// Order matters: the start size must be stored before any Y limit is read, and SetMaxPositionX
	/// sets screenAspect, which TryToMoveCamera and Animation use.
	/// </summary>
	void
		Start()
	{
		cameraStartSize =
			gameCamera
				.orthographicSize;
		cameraZ =
			gameCamera.transform
				.localPosition.z;
		canScroll = true;
		SetMaxPositionX();
		TryToMoveCamera();
		StartCoroutine(Animation());
	}

	public bool IsScreenAspectLow()
	{
		return screenAspect <= 1.5f;
	}

	/// <summary>
	/// A touch kills any running tween, such as the intro pan, so the drag takes over.
	/// mousePosition holds the first touch.
	/// </summary>
	void
		Update()
	{
		ScrollScreen();
		// Mobile devices move camera
		if (Input.touches.Length > 0)
		{
			if (DOTween.IsTweening(
				    gameCamera
					   .transform,
				    false))
			{
				gameCamera
					.transform
					.DOKill(false);
			}

			mousePosition =
				Input
					.GetTouch(0)
					.position;
		}
	}

	/// <summary>
	/// The editor keys are exclusive, Up before Right before Down before Left, and each moves the
	/// camera 0.05 per frame.
	/// </summary>
	void
		ScrollScreen()
	{
		if (!canScroll)
		{
			return;
		}

		// Arrow keys move the camera in the editor
		if (
			Application.platform ==
			RuntimePlatform
				.WindowsEditor)
		{
			float
				keySpeed =
				5f;
			if (
				Input.GetKey(
					KeyCode
						.UpArrow))
			{
				gameCamera
					.transform
					.localPosition +=
					new
						Vector3(
							0f,
							keySpeed *
							moveSpeed,
							0f);
			}
			else
			{
				if (
					Input.GetKey(
						KeyCode
							.RightArrow))
				{
					gameCamera
						.transform
						.localPosition +=
						new
							Vector3(
								keySpeed *
								moveSpeed,
								0f,
								0f);
				}
				else
				{
					if (
						Input.GetKey(
							KeyCode
								.DownArrow))
					{
						gameCamera
							.transform
							.localPosition +=
							new
								Vector3(
									0f,
									keySpeed *
									moveSpeed,
									0f) *
								-1f;
					}
					else
					{
						if (
							Input.GetKey(
								KeyCode
									.LeftArrow))
						{
							gameCamera
								.transform
								.localPosition +=
								new
									Vector3(
										keySpeed *
										moveSpeed,
										0f,
										0f) *
									-1f;
						}
					}
				}
			}

			StopCamera();
		}

		// use native touch events
		if (
			Input
				.touchCount >
			0 &&
			!Singleton<ProductionController>
				.Instance
				.IsPlayerTapping())
		{
			// previousMousePosition is updated in every phase, so a new touch resets the baseline
			// before its first Moved frame.
			var
				touch =
				Input
					.touches[
					0];

			switch (
				touch.phase)
			{
				case TouchPhase.Moved:
				{
					float
						distanceY =
						(
							new Vector3(
								0f,
								touch.position.y,
								0f) -
							new Vector3(
								0f,
								previousMousePosition
									.y,
								0f)
						).magnitude;
					// Moves under 2.5 pixels are ignored. The camera moves opposite to the finger:
					// a 10-pixel upward drag lowers it by 0.1.
					if (
						distanceY >
						magnitudeMin)
					{
						float
							move =
							Mathf.Sign(
								touch.position.y -
								previousMousePosition
									.y);
						if (
							move != 0f)
						{
							gameCamera
								.transform
								.localPosition +=
								new
									Vector3(
										0f,
										distanceY *
										moveSpeed,
										0f) *
									(
										move >
										0f
											? -1f
											: 1f);
						}
					}

					float
						distanceX =
						(
							new Vector3(
								touch
									.position
									.x,
								0f,
								0f) -
							new Vector3(
								previousMousePosition
									.x,
								0f,
								0f)
						).magnitude;
					if (
						distanceX >
						magnitudeMin)
					{
						float
							move =
							Mathf.Sign(
								touch.position.x -
								previousMousePosition
									.x);
						if (
							move != 0f)
						{
							gameCamera
								.transform
								.localPosition +=
								new
									Vector3(
										distanceX *
										moveSpeed,
										0f,
										0f) *
									(
										move >
										0f
											? -1f
											: 1f);
						}
					}

					StopCamera();
					break;
				}
			}

			previousMousePosition =
				touch.position;
		}

		// Runs even when nothing moved this frame.
		CheckIfCameraIsTooCloseTooLeftOrBottomBorder();
	}

	void
		CheckIfCameraIsTooCloseTooLeftOrBottomBorder()
	{
		bool
			closeToBottom =
			Mathf.Abs(
				GetMinYPosition() -
				gameCamera.transform
					.localPosition
					.y) <
			1f;
		bool
			closeToLeft =
			Mathf.Abs(
				GetMinXPosition() -
				gameCamera.transform
					.localPosition
					.x) <
			1f;
		// In the editor any held key counts as input; elsewhere any touch does.
		bool
			isInputActive =
			Application.platform ==
			RuntimePlatform
				.WindowsEditor
				? Input.anyKey
				: Input.touchCount > 0;
		if (
			!isInputActive &&
			closeToBottom)
		{
			gameCamera
				.transform
				.localPosition +=
				bottomBorderNudge;
		}

		if (
			!isInputActive &&
			closeToLeft)
		{
			gameCamera
				.transform
				.localPosition +=
				leftBorderNudge;
		}
	}

	private void ReturnCamera(float X, float Y) =>
		gameCamera.transform.localPosition = new Vector3(X, Y, cameraZ);

	/// <summary>
	/// Only on screens wider than 16:9. The shift scales linearly up to -2.01 at 2.2037; around
	/// 1.99 it is about -1.005.
	/// </summary>
	void
		TryToMoveCamera()
	{
		if (screenAspect >
		    maxScreenAspect)
		{
			float
				movePositionOffset =
				-2.01f;
			float
				screenAspectDelta =
				(
					screenAspect -
					maxScreenAspect
				) /
				(
					newMaxScreenAspect -
					maxScreenAspect
				);
			cameraParentOffset =
				movePositionOffset *
				screenAspectDelta;
			gameCamera
				.transform
				.parent
				.position +=
				new
					Vector3(
						cameraParentOffset,
						0f,
						0f);
		}
	}

	/// <summary>
	/// Undoes one ZoomIn step and re-clamps, since the limits shrink as the view grows.
	/// </summary>
	public
		void
		ZoomOut()
	{
		if (zoomLevel > 0)
		{
			gameCamera.orthographicSize +=
				zoomOffset;
			--zoomLevel;
			StopCamera();
		}
	}

	/// <summary>
	/// The limits widen on zooming in, yet StopCamera still re-clamps the position against the new
	/// step.
	/// </summary>
	public
		void
		ZoomIn()
	{
		if (
			zoomLevel <
			zoomInt)
		{
			gameCamera
					.orthographicSize -=
				zoomOffset;
			++zoomLevel;
			StopCamera();
		}
	}
}
