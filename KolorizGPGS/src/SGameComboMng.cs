/*
 * Turns the character's combo count into a popup animation, a random combo sound and a burst of
 * coloured particles. The three CheckExcuteCombo overloads use identical threshold math and differ
 * only in where nCombo comes from: the SCharacterStateMng singleton, a passed single-player
 * manager, or a passed SMultiCharacterStateMng. Each match starts the matching CorPlayCombo
 * overload. That overload reads the character's position and sprite height from the same source,
 * and it works on one slot shared by the transform, tween and colour arrays. A slot whose tweens
 * are still running ignores new triggers.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SGameComboMng : HSingleton<SGameComboMng> 
{
	[Header("Developer Variables")]
	public Transform[] pComboTransformArray;
	public TweenScale[] pComboTScaleArray;
	public TweenAlpha[] pComboTAlphaArray;
	/// <summary>
	/// Particle colour per combo slot, indexed by the same nIndex as the transform and tween
	/// arrays.
	/// </summary>
	public E_S_GAME_OBJECT_COLOR_KIND[] eColorArray;
	public int nCurCombo;

	[Header("Designer Variables")]
	public int nComboInterval;	// 콤보 인터발 기준
	public int nComboSort;			// 콤보 배열 기준
	public float fComboScaleTime;		// 콤보 증가 시간
	public float fComboAlphaTime;		// 콤보 사라짐 시간
	public float fComboExistTime;		// 콤보 존재 시간
	public Vector3 pFirstScaleFrom;
	public Vector3 pFirstScaleTo;
	public Vector3 pSecondScaleFrom;
	public Vector3 pSeconScaleTo;
	
	public void CheckExcuteCombo()
	{
		// For example, with an interval of 10 and a sort of 5, combos 10 through 50 pick slots 0
		// to 4. Above 50, only multiples of 20 (60, 80, 100…) replay slot 4, so 70 and 90 show
		// nothing. Exactly 50 falls through to the lower branch.
		if(SCharacterStateMng.I.nCombo > nComboInterval * nComboSort)
		{
			if(SCharacterStateMng.I.nCombo % (nComboInterval * 2) == 0)
			{
				// The topmost slot is reused for every combo past the highest threshold.
				nCurCombo = nComboSort - 1;
				StartCoroutine(CorPlayCombo(nCurCombo));
			}
		}
		else if((SCharacterStateMng.I.nCombo % nComboInterval).Equals(0) && !SCharacterStateMng.I.nCombo.Equals(0))
		{
			if(SCharacterStateMng.I.nCombo <= nComboInterval * nComboSort)
			{
				// Integer division maps the combo to a zero-based slot, so combo 30 with an
				// interval of 10 gives slot 2.
				nCurCombo = (SCharacterStateMng.I.nCombo / nComboInterval) - 1;
				StartCoroutine(CorPlayCombo(nCurCombo));
			}
		}
	}
	
	/// <summary>
	/// This uses the same thresholds as the parameterless overload but reads nCombo from the passed
	/// single-player manager, and it hands that manager on for positioning.
	/// </summary>
	public void CheckExcuteCombo(SCharacterStateMng pCharacterStateMng)
	{
		if(pCharacterStateMng.nCombo > nComboInterval * nComboSort)
		{
			if(pCharacterStateMng.nCombo % (nComboInterval * 2) == 0)
			{
				nCurCombo = nComboSort-1;
				StartCoroutine(CorPlayCombo(nCurCombo, pCharacterStateMng));
			}
		}
		else if((pCharacterStateMng.nCombo % nComboInterval).Equals(0) && !pCharacterStateMng.nCombo.Equals(0))
		{
			if(pCharacterStateMng.nCombo <= nComboInterval * nComboSort)
			{
				nCurCombo = (pCharacterStateMng.nCombo / nComboInterval)-1;
				StartCoroutine(CorPlayCombo(nCurCombo, pCharacterStateMng));
			}
		}
	}
	
	/// <summary>
	/// This is the multiplayer counterpart; the threshold math is identical, and nCombo and the
	/// popup position come from the passed SMultiCharacterStateMng.
	/// </summary>
	public void CheckExcuteCombo(SMultiCharacterStateMng pCharacterStateMng)
	{
		if(pCharacterStateMng.nCombo > nComboInterval * nComboSort)
		{
			if(pCharacterStateMng.nCombo % (nComboInterval * 2) == 0)
			{
				nCurCombo = nComboSort-1;
				StartCoroutine(CorPlayCombo(nCurCombo, pCharacterStateMng));
			}
		}
		else if((pCharacterStateMng.nCombo % nComboInterval).Equals(0) && !pCharacterStateMng.nCombo.Equals(0))
		{
			if(pCharacterStateMng.nCombo <= nComboInterval * nComboSort)
			{
				nCurCombo = (pCharacterStateMng.nCombo / nComboInterval)-1;
				StartCoroutine(CorPlayCombo(nCurCombo, pCharacterStateMng));
			}
		}
	}
	
	private IEnumerator CorPlayCombo(int nIndex)
	{
		// A busy slot drops the trigger rather than queuing it: the coroutine waits one frame and
		// ends.
		if(pComboTScaleArray[nIndex].enabled || pComboTAlphaArray[nIndex].enabled)//	 시간 정지 처리
		{
			yield return null;
		}
		else
		{
			// 소리 요약
			SAudioControlMng.I.PlayFX("Combo" + Random.Range(1, 8).ToString(), false);
			// 파티클 : 사방에서 솥솟 일어난다.
			SBulletStartParticleMng.I.CreateStartParticle(SCharacterStateMng.I.pTransform.localPosition + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(SCharacterStateMng.I.pTransform.localPosition + Vector3.right * 3.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(SCharacterStateMng.I.pTransform.localPosition + Vector3.right * 5.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(SCharacterStateMng.I.pTransform.localPosition + Vector3.left * 3.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(SCharacterStateMng.I.pTransform.localPosition + Vector3.left * 5.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			// 애니메이션 : 캐릭터 위치에 서서히 사라진다.
			pComboTransformArray[nIndex].localPosition = SCharacterStateMng.I.pTransform.localPosition + Vector3.up * SCharacterStateMng.I.pUISprite.height * 0.6f;
			pComboTScaleArray[nIndex].duration = fComboScaleTime;
			pComboTScaleArray[nIndex].from = pFirstScaleFrom;
			pComboTScaleArray[nIndex].to = pFirstScaleTo;
			// Resetting before PlayForward makes each popup start from pFirstScaleFrom instead of
			// the tween's current value.
			pComboTScaleArray[nIndex].ResetToBeginning();
			pComboTScaleArray[nIndex].PlayForward();
			
			pComboTAlphaArray[nIndex].duration = fComboAlphaTime;	// Alpha 시간 조정
			pComboTAlphaArray[nIndex].ResetToBeginning();			// 투명도 재조식
			pComboTAlphaArray[nIndex].PlayForward();
			
			// WaitForSeconds counts scaled time, so while the zoom mode lowers timeScale the hold
			// lasts longer in real time; with timeScale at 0 it does not finish.
			yield return new WaitForSeconds(pComboTScaleArray[nIndex].duration + fComboExistTime);	// 시간 정지처리
			
			// The second phase reuses the same scale tween with the alpha duration, so the shrink
			// and the fade-out run together.
			pComboTScaleArray[nIndex].duration = fComboAlphaTime;
			pComboTScaleArray[nIndex].from = pSecondScaleFrom;
			pComboTScaleArray[nIndex].to = pSeconScaleTo;
			pComboTScaleArray[nIndex].ResetToBeginning();
			pComboTScaleArray[nIndex].PlayForward();
			
			// Reversing the alpha tween fades the popup back out over fComboAlphaTime.
			pComboTAlphaArray[nIndex].PlayReverse();
		}
	}
	
	/// <summary>
	/// This is the same sequence as the singleton version, but position and sprite height come from
	/// the passed manager.
	/// </summary>
	private IEnumerator CorPlayCombo(int nIndex, SCharacterStateMng pCharacterStateMng)
	{
		if(pComboTScaleArray[nIndex].enabled || pComboTAlphaArray[nIndex].enabled)//	 시간 정지 처리
		{
			yield return null;
		}
		else
		{
			// 소리 요약
			SAudioControlMng.I.PlayFX("Combo" + Random.Range(1, 8).ToString(), false);
			// 파티클 : 사방에서 솥솟 일어난다.
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.right * 3.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.right * 5.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.left * 3.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.left * 5.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			// 애니메이션 : 캐릭터 위치에 서서히 사라진다.
			pComboTransformArray[nIndex].localPosition = pCharacterStateMng.pTransform.localPosition + Vector3.up * pCharacterStateMng.pUISprite.height * 0.6f;
			pComboTScaleArray[nIndex].duration = fComboScaleTime;
			pComboTScaleArray[nIndex].from = pFirstScaleFrom;
			pComboTScaleArray[nIndex].to = pFirstScaleTo;
			pComboTScaleArray[nIndex].ResetToBeginning();
			pComboTScaleArray[nIndex].PlayForward();
			
			pComboTAlphaArray[nIndex].duration = fComboAlphaTime;	// Alpha 시간 조정
			pComboTAlphaArray[nIndex].ResetToBeginning();			// 투명도 재조식
			pComboTAlphaArray[nIndex].PlayForward();
			
			yield return new WaitForSeconds(pComboTScaleArray[nIndex].duration + fComboExistTime);	// 시간 정지처리
			
			pComboTScaleArray[nIndex].duration = fComboAlphaTime;
			pComboTScaleArray[nIndex].from = pSecondScaleFrom;
			pComboTScaleArray[nIndex].to = pSeconScaleTo;
			pComboTScaleArray[nIndex].ResetToBeginning();
			pComboTScaleArray[nIndex].PlayForward();
			
			pComboTAlphaArray[nIndex].PlayReverse();
		}
	}
	
	/// <summary>
	/// This is the same sequence again, with position and sprite height read from the passed
	/// multiplayer manager.
	/// </summary>
	private IEnumerator CorPlayCombo(int nIndex, SMultiCharacterStateMng pCharacterStateMng)
	{
		if(pComboTScaleArray[nIndex].enabled || pComboTAlphaArray[nIndex].enabled)//	 시간 정지 처리
		{
			yield return null;
		}
		else
		{
			// 소리 요약
			SAudioControlMng.I.PlayFX("Combo" + Random.Range(1, 8).ToString(), false);
			// 파티클 : 사방에서 솥솟 일어난다.
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.right * 3.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.right * 5.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.left * 3.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			SBulletStartParticleMng.I.CreateStartParticle(pCharacterStateMng.pTransform.localPosition + Vector3.left * 5.0f + Vector3.down * 10.0f, Vector3.zero, eColorArray[nIndex]);
			// 애니메이션 : 캐릭터 위치에 서서히 사라진다.
			pComboTransformArray[nIndex].localPosition = pCharacterStateMng.pTransform.localPosition + Vector3.up * pCharacterStateMng.pUISprite.height * 0.6f;
			pComboTScaleArray[nIndex].duration = fComboScaleTime;
			pComboTScaleArray[nIndex].from = pFirstScaleFrom;
			pComboTScaleArray[nIndex].to = pFirstScaleTo;
			pComboTScaleArray[nIndex].ResetToBeginning();
			pComboTScaleArray[nIndex].PlayForward();
			
			pComboTAlphaArray[nIndex].duration = fComboAlphaTime;	// Alpha 시간 조정
			pComboTAlphaArray[nIndex].ResetToBeginning();			// 투명도 재조식
			pComboTAlphaArray[nIndex].PlayForward();
			
			yield return new WaitForSeconds(pComboTScaleArray[nIndex].duration + fComboExistTime);	// 시간 정지처리
			
			pComboTScaleArray[nIndex].duration = fComboAlphaTime;
			pComboTScaleArray[nIndex].from = pSecondScaleFrom;
			pComboTScaleArray[nIndex].to = pSeconScaleTo;
			pComboTScaleArray[nIndex].ResetToBeginning();
			pComboTScaleArray[nIndex].PlayForward();
			
			pComboTAlphaArray[nIndex].PlayReverse();
		}
	}
	
	// 레퍼런스 검사 실시
	void OnDestroy()
	{
		eColorArray = null;
		pComboTransformArray = null;
		pComboTScaleArray = null;
		pComboTAlphaArray = null;
	}
}
