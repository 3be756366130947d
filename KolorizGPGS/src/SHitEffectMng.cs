/*
 * Plays a one-shot alpha tween as a hit flash. A new hit stops any running flash coroutine and
 * restarts the tween from its beginning, so rapid hits never stack.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

// 피격 효과
public class SHitEffectMng : HSingleton<SHitEffectMng>
{
	public TweenAlpha pTAlpha;
	
	private bool bIsPlaying = false;
	
	public void ExcuteHitEffect()
	{
		if(bIsPlaying)
			StopAllCoroutines();
		
		StartCoroutine(CorExcuteHitEffect());
	}
	
	private IEnumerator CorExcuteHitEffect()
	{
		bIsPlaying = true;
		
		pTAlpha.ResetToBeginning();
		pTAlpha.PlayForward();
		
		// The wait uses scaled time, so the playing flag can outlast the tween when time is
		// slowed.
		yield return new WaitForSeconds(pTAlpha.duration);
		
		bIsPlaying = false;
	}
	
	// 레퍼런스 검사 실시
	void OnDestroy()
	{
		pTAlpha = null;
	}
}
