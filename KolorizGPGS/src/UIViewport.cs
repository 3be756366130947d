/*
 * Fits this camera's viewport to the screen box between two world anchors as seen by a source
 * camera, scaling its orthographic size by the same height fraction. Start caches the camera and
 * falls back to the main camera; LateUpdate recomputes every frame.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	// Cached value
	private Camera mCam;

	/// <summary>
	/// Initialize the camera.
	/// </summary>

	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the rect and the size of the camera.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right anchor gives y; e.g. on a 1000px-wide
			// screen, anchors at x 200 and 600 give x 0.2 and width 0.4.
			Rect rect = new Rect(
				v0.x / Screen.width,
				v1.y / Screen.height,
				(v1.x - v0.x) / Screen.width,
				(v0.y - v1.y) / Screen.height);
	
			float adjustedSize = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != adjustedSize) mCam.orthographicSize = adjustedSize;
		}
	}
}
