/*
 * Shows a floating "+ n" or "- n" label at a given position, shifted by pLocationAmendVec3, by
 * resetting and replaying its colour, alpha, scale and position tweens. IsIdle reports true once
 * all four tweens are disabled, so callers can tell whether this label is free.
 */
using UnityEngine;

public class SIncLabelCtrl : MonoBehaviour 
{
	public Transform pIncTransform;
	public TweenAlpha pIncTAlpha;
	public TweenScale pIncTScale;
	public TweenPosition pIncTPosition;
	public TweenColor pIncTColor;
	public UILabel pIncLabel;
	public Vector3 pLocationAmendVec3;
	
	public void HPDecLabel(Vector3 pLocationVec3, int nAmount)
	{
		// Disabling the tweens before resetting them halts any animation already in progress, so
		// the replay starts from each tween's beginning.
		pIncTPosition.enabled = false;
		pIncTAlpha.enabled = false;
		pIncTScale.enabled = false;
		pIncTColor.enabled = false;
		
		pIncTColor.ResetToBeginning();
		pIncTPosition.ResetToBeginning();
		pIncTAlpha.ResetToBeginning();
		pIncTScale.ResetToBeginning();
		
	// 문자 세팅
		pIncLabel.text = "- " + nAmount;
		// The offset is added after the caller's position, so every label appears the same
		// distance from its anchor.
		pIncTransform.localPosition = pLocationVec3 + pLocationAmendVec3;
		pIncTColor.PlayForward();
		pIncTAlpha.PlayForward();
		pIncTScale.PlayForward();
		pIncTPosition.PlayForward();
	}
	
	public void HPIncLabel(Vector3 pLocationVec3, int nAmount)
	{
		pIncTColor.enabled = false;
		pIncTPosition.enabled = false;
		pIncTAlpha.enabled = false;
		pIncTScale.enabled = false;
		
		pIncTColor.ResetToBeginning();
		pIncTPosition.ResetToBeginning();
		pIncTAlpha.ResetToBeginning();
		pIncTScale.ResetToBeginning();
		
		// 문자 세팅
		pIncLabel.text = "+ " + nAmount;
		pIncTransform.localPosition = pLocationVec3 + pLocationAmendVec3;
		pIncTColor.PlayForward();
		pIncTAlpha.PlayForward();
		pIncTScale.PlayForward();
		pIncTPosition.PlayForward();
	}
	
	public bool IsIdle()
	{
		// The label counts as idle only when every tween is disabled; a single one still running
		// makes it busy.
		if(!pIncTAlpha.enabled && !pIncTScale.enabled && !pIncTPosition.enabled && !pIncTColor.enabled)
			return true;
		else
			return false;
	}
}
