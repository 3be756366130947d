using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
	Purpose 
	: HP게이지 Mng Class
	for Project Summer Cherries
*/

public class SCharacterHPMng : MBelvotecLibrary.HSingleton<SCharacterHPMng>
{
	#region Developer Variables
	[Header("Developer Variables")]
	/// <summary>
	/// 게임오브젝트 Transfrom
	/// </summary>
	public Transform pTransform;
	
	/// <summary>
	/// 캐릭터 Transfrom
	/// </summary>
	public Transform pCharTransform;
	
	/// <summary>
	/// 페이드 Sprite
	/// </summary>
	public UISprite pFadeSprite;
	
	/// <summary>
	/// 베이스 Sprite
	/// </summary>
	public UISprite pBaseSprite;
	
	/// <summary>
	/// 아이콘 Sprite
	/// </summary>
	public UISprite pIconSprite;

	/// <summary>
	/// 사각 Sprite
	/// </summary>
	public UISprite pSquareSprite;
	
	/// <summary>
	/// 숫자 Label
	/// </summary>
	public UILabel pNumLabel;

	/// <summary>
	/// 사각 TAlpha
	/// </summary>
	public TweenAlpha pSquareTAlpha;
	
	/// <summary>
	/// 열리는 부분의 제어 플래그
	/// </summary>
	public bool bIsOpening;
	
	/// <summary>
	/// 창이 다 열려있는지 확인하는 플래그 
	/// </summary>
	public bool bIsOpened;
	
	/// <summary>
	/// 패널의 빛 제어 플래그
	/// </summary>
	public bool bIsEnlighting;
	
	/// <summary>
	/// Open 타이머
	/// </summary>
	public float fTime;

	/// <summary>
	/// 사각 부분의 번쩍임 횟수 카운터
	/// </summary>
	public int nCount;
	
	/// <summary>
	/// 체력량
	/// </summary>
	public int nHealthPoint;
	#endregion

	#region Designer Variables 
	[Header("Designer Variables")]
	/// <summary>
	/// 페이드를 여는 속도
	/// </summary>
	public float fFadeOpenSpeed;
	
	/// <summary>
	/// HP를 켜놓는 시간
	/// </summary>
	public float fOpenTimer;

	/// <summary>
	/// 사각 부분의 번쩍임 횟수
	/// </summary>
	public int nSquareEnlightCount;
	#endregion

	#region Unity
	/// <summary>
	/// 초기화.
	/// </summary>
	void Start()
	{
		// 초기화
		StartCoroutine(CorUpdate());
	}

	// 숫자를 갱신하는 Function 
	public void UpdateLabel( )
	{
		// Shows the health kept by the character state manager; unlike the overload below it
		// neither clamps nor stores into nHealthPoint.
		pNumLabel.text = MBelvotecLibrary.MMultiplexSingletonScene<SCharacterStateMng>.I.nCharacterHealth.ToString();
	}
	
	/// <summary>
	/// Negative health is shown as 0, and the clamped value is stored so CorOpenTimer can close
	/// the indicator once it reaches 0.
	/// </summary>
	public void UpdateLabel( int nHealth )
	{
		if( nHealth < 0 )
		{
			nHealth = 0;
		}
		nHealthPoint = nHealth;
		pNumLabel.text 
			= System.Convert.ToString( nHealth );
	}
	
	// 게임오브젝트 이동 부분 코루틴
	IEnumerator CorUpdate()
	{
		// 한프레임 대기 
		yield return null;
		
		// restart시 HPMng가 꺼져있는 이슈 때문에 초기화 과정에서 강제로 비활성
		pBaseSprite.enabled = false;
		// Hidden one frame after Start so the gauge starts closed on restart; only the opening
		// coroutine turns these back on.
		pIconSprite.enabled = false;
		pSquareSprite.enabled = false;
		pNumLabel.enabled = false;
		
		// 무한반복문
		while( true )
		{
			// 한프레임 대기 
			yield return null;
			
			// 게임이 Pause 된 상태라면, 갱신을 멈춘다
			if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				// While paused the indicator stays where it was and resumes following the
				// character on the next unpaused frame.
				continue; 
			}
			
			// 캐릭터의 위치로 이동한다 
			pTransform.localPosition = pCharTransform.localPosition;
		}
	}
	#endregion
	
	/// <summary>
	/// 숫자 주변을 둘러싼 사각 sprite를 빛나게 하는 Function
	/// </summary>
	public void EnlightSquare()
	{
		// Resetting nCount during a running glow restarts the count, so repeated calls keep the
		// square flashing for nSquareEnlightCount full cycles after the last call.
		if( bIsEnlighting == true )
		{
			// 플래그가 켜있는 동안에는 nCount를 0으로 계속 갱신해주어 Open시간을 미룬다
			nCount = 0;
		}
		else
		{
			bIsEnlighting = true;
		
			// 코루틴 시작
			StartCoroutine( CorEnlightSquare() );
		}
	}

	// 숫자 주변을 둘러싼 사각 sprite를 빛나게 하는 코루틴
	IEnumerator CorEnlightSquare()
	{
		// Each cycle waits twice the tween duration; with duration 0.2 and nSquareEnlightCount 3
		// the glow lasts 1.2 seconds.
		nCount = 0;

		// nSquareEnlightCount 만큼 반복함
		while( nCount < nSquareEnlightCount )
		{
			// Alpha값을 증가시킴
			pSquareTAlpha.PlayForward();

			// Tween 시간만큼 대기
			yield return new WaitForSeconds( pSquareTAlpha.duration );

			// Alpha값을 감소시킴
			pSquareTAlpha.PlayReverse();
			
			// Tween 시간만큼 대기
			yield return new WaitForSeconds( pSquareTAlpha.duration );

			// 반복 횟수 증가
			nCount++;
		}
		// Cleared only after the loop, so a new EnlightSquare call during the glow extends it
		// rather than starting a second coroutine.
		bIsEnlighting = false;

		// 함수 종료
		yield break;
	}

	/// <summary>
	/// 오픈 여부를 판단하는 Function
	/// 오픈을 시작한 시점부터, Opened가 되기까지는 오픈을 하지 않음 
	/// </summary>
	/// <returns>bool</returns>
	public bool IsIndicatorOpened()
	{
		return bIsOpened;
	}
		
	/// <summary>
	/// HP 게이지를 Open하는 Function
	/// </summary>
	public void OpenHPIndicator()
	{
		// Open 중일 경우, 로직을 벗어남
		if( bIsOpening )
		{
			// A second open request during the opening or closing animation is dropped, since
			// EraseHPIndicator also sets bIsOpening.
			return; 
		}
		
		// HP 게이지가 Open되어 있는 상태면, HP 게이지의 Open Timer를 초기화 해주고 로직을 벗어남 
		if( bIsOpened )
		{
			// While already open, a new request only extends the visible time by restarting the
			// countdown in CorOpenTimer.
			ResetOpenTimer();
			return;
		}
		
		// Open 플래그를 On 시킴 
		bIsOpening = true;

		// 피타입 게이지로 페이드를 열어줌 
		StartCoroutine( CorOpenHPIndicator() );
	}
	
	// 피타입 게이지로 페이드를 열어주는 코루틴 
	IEnumerator CorOpenHPIndicator()
	{
		// 열리기전에 숨겨주어야 할것들 숨김 
		pBaseSprite.enabled = false;
		pIconSprite.enabled = false;
		pSquareSprite.enabled = false;
		pNumLabel.enabled = false;
		
		// Fade Sprite 초기화 
		pFadeSprite.invert = false;
		// First phase fills the fade sprite from empty to full; at fFadeOpenSpeed 2 this takes
		// about half a second of unpaused time.
		pFadeSprite.fillAmount = 0.00f;
		while( true )
		{
			yield return null;
			
			// 게임이 Pause 상태면, 게이지 갱신을 멈춤
			if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// fill amount에 fFadeOpenSpeed을 더하면서 초록 FadeSprite를 사용자에게 보여줌 
			if( pFadeSprite.fillAmount >= 1.00f ) 
			{
				break; 
			}
			else
			{
				// fillAmount can overshoot 1 by one frame's step, so the loop tests with >= rather
				// than equality.
				pFadeSprite.fillAmount += ( fFadeOpenSpeed * Time.deltaTime ); 
			}
		}
		
		
		// Close Mode로 바꿔주면, "공지 다회성" 조건에 의해
		// 진행되던 BaseSprite, IconSprite, Number Sprite의 Animaiton에 Sprite 변경 코드가 끼어들어 문제가 됨  
		// BaseSprite, IconSprite, Number Sprite.enabled를 true로 해주는 코드가 해당 애니메이션 이전에 위치
		pBaseSprite.enabled = true;
		// Contents are enabled while the fade still fully covers them, so they appear as the fade
		// recedes in the second phase.
		pIconSprite.enabled = true;
		pSquareSprite.enabled = true;
		pNumLabel.enabled = true;
		
		// "Fade가 다 올라갔다면" 다회용 애니메이션 시작 
		pFadeSprite.invert = true;
		pFadeSprite.fillAmount = 1.00f; // 애니메이션을 mInvert가 true인 곳부터 시작해야 하므로, fill amount를 꽉 채워줌
		
		// 무한 반복문 
		while( true )
		{
			yield return null;
			
			// 게임이 Pause 상태면, 게이지 갱신을 멈춤 
			if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// 게이지 감소 
			if( pFadeSprite.fillAmount <= 0.00f )
			{
				break; 
			}
			else
			{
				pFadeSprite.fillAmount -= ( fFadeOpenSpeed * Time.deltaTime ); 
			}
		}
		
		// 플래그 갱신
		bIsOpening = false;
		// bIsOpened is set only after both phases finish, so IsIndicatorOpened stays false
		// throughout the opening animation.
		bIsOpened = true;
		
		// OpenTimer 시점부터 시간을 측정함 
		StartCoroutine( CorOpenTimer() );
	}
	
	/// <summary>
	/// Open Timer을 초기화 해주는 Function
	/// 
	/// HP 게이지, Open되는 시간을 새롭게 적용하기 위해 Open Timer를 초기화 해준다 
	/// 
	/// </summary>
	public void ResetOpenTimer()
	{
		// OpenTimer를 담당하는 Timer 초기화 
		fTime = 0.00f;
	}

	// Open Timer 코루틴 
	IEnumerator CorOpenTimer()
	{
		// OpenTimer를 재는 Timer 초기화 
		fTime = 0.00f;
		
		// 무한 반복문 
		while( true )
		{
			yield return null;
			
			// 게임이 Pause 상태면, 게이지 갱신을 멈춤
			if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				// Paused time does not count toward fOpenTimer.
				continue; 
			}
			
			// 사용자의 현재 체력이 0이면, 화면에서 바로 없앰
			if( nHealthPoint <= 0 )
			{
				// A health of 0 or less closes the indicator immediately, regardless of the
				// remaining open time.
				break;
			}
			
			if( fTime >= fOpenTimer )
			{
				break; 
			}
			else 
			{
				// ResetOpenTimer and ForceEraseHPIndicator write fTime from outside, so this
				// countdown can be extended or cut short while it runs.
				fTime += Time.deltaTime; 
			}
		}
		
		// 정해진 시간이 지나면, HPIndicator 닫기
		EraseHPIndicator();
	}
	
	/// <summary>
	/// HP Indicator를 닫는 Function
	/// </summary>
	public void EraseHPIndicator()
	{
		// Opening 시작
		bIsOpening = true;

		// 피타입 게이지로 페이드를 닫아줌 
		StartCoroutine( CorEraseHPIndicator() );
	}
	
	/// <summary>
	/// HPIndicator의 숨겨지는 시간을 강제로 마무리 하는 Function 
	/// </summary>
	public void ForceEraseHPIndicator()
	{
		// Only an opened indicator has a CorOpenTimer to cut short, whose close clears bIsOpening
		// again; a closed one is left as it is.
		if( bIsOpened )
		{
			bIsOpening = true;
		}
		// Makes the running CorOpenTimer hit its limit on its next unpaused frame, and bIsOpening
		// blocks reopening until the close finishes.
		fTime = fOpenTimer;
	}
	
	// 피타입 게이지로 페이드를 닫아주는 코루틴
	IEnumerator CorEraseHPIndicator()
	{
		// Fade Sprite 초기화 
		pFadeSprite.invert = true;
		// Closing mirrors opening with invert swapped: the fade covers the contents first, then
		// the contents are hidden and the fade drains.
		pFadeSprite.fillAmount = 0.00f;
		while( true )
		{
			yield return null;
			
			// 게임이 Pause 상태면, 게이지 갱신을 멈춤
			if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// fill amount에 fFadeOpenSpeed을 더하면서 초록 FadeSprite를 사용자에게 보여줌 
			if( pFadeSprite.fillAmount >= 1.00f ) 
			{
				break; 
			}
			else
			{
				pFadeSprite.fillAmount += ( fFadeOpenSpeed * Time.deltaTime ); 
			}
		}
		
		// HP 게이지를 숨겨줌
		pBaseSprite.enabled = false;
		pIconSprite.enabled = false;
		pSquareSprite.enabled = false;
		pNumLabel.enabled = false;

		// Open 하는 초록 패널의 방향을 바꿔줌 
		pFadeSprite.invert = false;
		pFadeSprite.fillAmount = 1.00f;
		while( true )
		{
			yield return null;
			
			// 게임이 Pause 상태면, 게이지 갱신을 멈춤 
			if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true )
			{
				continue; 
			}
			
			// 초록 FadeSprite를 사라지게 함
			if( pFadeSprite.fillAmount <= 0.00f )
			{
				break; 
			}
			else
			{
				pFadeSprite.fillAmount -= ( fFadeOpenSpeed * Time.deltaTime ); 
			}
		}
		
		// 플래그 갱신 
		bIsOpening = false;
		// Both flags clear only at the very end, so OpenHPIndicator is ignored for the whole
		// closing animation.
		bIsOpened = false;
		
		// 코루틴 종료
		yield break;
	}
	

	#region Destroy
	void OnDestroy()
	{
		pTransform = null;
		pFadeSprite = null;
		pBaseSprite = null;
		pIconSprite = null;
		pSquareSprite = null;
		pNumLabel = null;
	}
	#endregion
}
