/*
 * Animates a title-screen ray sprite. From Start it pulses the scale between pInVec3 and pOutVec3
 * forever, and MakeRayMove runs a two-part slide with fades. Both use Time.deltaTime, so they
 * pause while Time.timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class STitleRayCtrl : MonoBehaviour
{
	#region[Value]
	#region[Scale Update Variables]
	[Header("-- Scale Update Variables --")]
	public Transform				pTransform;
	public Vector3					pInVec3;
	public Vector3					pOutVec3;
	public float					fScaleTimer;
	public float					fScaleTargetTimer;
	public float					fScaleFactor;
	public bool						bIsScaleOut;
	#endregion
	#region[Ray Move Variables]
	[Header("-- Ray Move Variables --")]
	public UISprite					pUISprite;
	public float					fMoveTimer;
	public Vector3					pFromVec3First;
	public float					fFirstMoveDur;
	public Vector3					pFirstVec3;
	public Vector3					pFromVec3Second;
	public float					fSecondMoveDur;
	public Vector3					pSecondVec3;
	public float					fRayMoveTimer;
	#endregion
	#endregion
	#region[Function]
	void Start()
	{
		StartCoroutine(CorScaleUpdate());
	}

	public void MakeRayMove()
	{
		// Started by name so that a new move replaces one still running.
		StopCoroutine("CorMakeRayMove");
		StartCoroutine("CorMakeRayMove");
	}

	IEnumerator CorMakeRayMove()
	{
		fMoveTimer	=	0f;
		pTransform.localPosition	=	pFromVec3First;

		while(true)
		{
			yield return null;

			fMoveTimer	+=	Time.deltaTime;
			// Alpha uses twice the timer, so the sprite is gone at half the first duration. With
			// fFirstMoveDur 1, alpha is 0.5 at 0.25 s and 0 at 0.5 s, while the sprite is only
			// halfway along.
			pUISprite.alpha	=	Mathf.Lerp(1f, 0f, Mathf.InverseLerp(0f, fFirstMoveDur, fMoveTimer*2f));
			pTransform.localPosition	=	Vector3.Lerp(pFromVec3First, pFirstVec3, Mathf.InverseLerp(0f, fFirstMoveDur, fMoveTimer));
			
			if(fMoveTimer >= fFirstMoveDur)	break;
		}

		fMoveTimer	=	0f;
		// The second part jumps to its own start point and fades in on a cubic curve, so alpha at
		// half the duration is 0.125.
		pTransform.localPosition	=	pFromVec3Second;

		while(true)
		{
			yield return null;

			fMoveTimer	+=	Time.deltaTime;
			pUISprite.alpha	=	0f+1f*EaseInCubic(fMoveTimer/fSecondMoveDur);
			pTransform.localPosition	=	Vector3.Lerp(pFromVec3Second, pSecondVec3, Mathf.InverseLerp(0f, fSecondMoveDur, fMoveTimer));
			
			if(fMoveTimer >= fSecondMoveDur)	break;
		}
	}

	IEnumerator CorScaleUpdate()
	{
		fScaleTimer	=	0;

		while(true)
		{
			yield return null;

			if(bIsScaleOut)
			{
				// fScaleFactor speeds up the timer, so each leg lasts fScaleTargetTimer /
				// fScaleFactor seconds (2 / 4 = 0.5 s). At the end the direction flips and the
				// timer restarts.
				fScaleTimer	+=	Time.deltaTime * fScaleFactor;
				pTransform.localScale	=	Vector3.Lerp(pInVec3, pOutVec3, Mathf.InverseLerp(0f, fScaleTargetTimer, fScaleTimer));
				if(fScaleTimer >= fScaleTargetTimer)
				{
					bIsScaleOut	=	false;
					fScaleTimer	=	0f;
				}
			}
			else if(!bIsScaleOut)
			{
				fScaleTimer	+=	Time.deltaTime * fScaleFactor;
				pTransform.localScale	=	Vector3.Lerp(pOutVec3, pInVec3, Mathf.InverseLerp(0f, fScaleTargetTimer, fScaleTimer));
				if(fScaleTimer >= fScaleTargetTimer)
				{
					bIsScaleOut	=	true;
					fScaleTimer	=	0f;
				}
			}
		}
	}


	private float EaseInCubic(float fDividedTime)
	{
		if(fDividedTime < 0)	{	fDividedTime	=	0f;	}
		else if(fDividedTime>1)	{	fDividedTime	=	1f;	}
		
		return	fDividedTime	*	fDividedTime	*	fDividedTime;
	}

	/// <summary>
	/// Clamps t to the range 0 to 1 and returns (t−1)³+1, which starts fast and finishes slow; t
	/// 0.5 gives 0.875.
	/// </summary>
	private float EaseOutCubic(float fDividedTime)
	{
		if(fDividedTime < 0)	{	fDividedTime	=	0f;	}
		else if(fDividedTime>1)	{	fDividedTime	=	1f;	}
		
		fDividedTime	-=	1f;
		
		return fDividedTime * fDividedTime * fDividedTime + 1f;
	}

	void OnDestroy()
	{
		pTransform	=	null;
		pUISprite	=	null;
	}
	#endregion
}
