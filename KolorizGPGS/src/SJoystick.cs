using UnityEngine;

/// <summary>
/// The joystick's touch area. NGUI sends it OnPress and OnDrag; dragging moves the thumb within
/// fRadius, and each axis value is the thumb's offset over the radius, from -1 to 1.
/// </summary>
public class SJoystick : MonoBehaviour
{
	[Header("Developer Variables")]
	public Transform pThumbTransform;
	public float joyStickPosX;
	public float joyStickPosY;
	public bool mPressed;

	[Header("Designer Variables")]
	public float fRadius;

	void OnPress(bool bPressed)
	{
		mPressed = bPressed;
		if (!bPressed)
		{
			joyStickPosX = 0f;
			joyStickPosY = 0f;
			pThumbTransform.localPosition = Vector3.zero;
		}
	}

	void OnDrag(Vector2 pDelta)
	{
		if (!mPressed)
			return;

		Vector3 pOffset = pThumbTransform.localPosition + (Vector3)pDelta;
		if (pOffset.magnitude > fRadius)
			pOffset = Vector3.Normalize(pOffset) * fRadius;
		pThumbTransform.localPosition = pOffset;

		joyStickPosX = pOffset.x / fRadius;
		joyStickPosY = pOffset.y / fRadius;
	}
}
