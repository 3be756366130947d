/*
 * Runs a per-frame zoom mode. While it is active, a blend value rises toward 1 and drives camera
 * orthographic size, Time.timeScale, BGM speed and the colour of a set of UI widgets. At the same
 * time the cameras pan toward the character, and the character loses one health point per tick.
 * Start launches the loop only outside the multiplayer scene and sets the lock in the tutorial
 * scene. ActiveZoomin is the switch other code uses; health of 5 or less, or the tutorial lock,
 * forces the mode off both there and on every loop frame.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SGameCenterMng : HSingleton<SGameCenterMng>
{
	[Header("Developer Value")]
	public Animation pGameCenterAnimation;
	public Transform[] pCameraTransformArray;
	public Camera[] pCameraArray;
	public Transform pCharacterTransform;
	public Vector3 pCameraFollowVec3;
	public bool bIsActive;
	public bool bIsTutorialLock;
	public float fLerpValue;
	public float fTimerAll;
	public float fTimer;
	public float fTickTockValue;
	[Header("DesignerValue -- Camera")]
	public float fCameraLerpValue;
	public float fCameraFrom;
	public float fCameraTo;
	[Header("DesignerValue -- TimeScale")]
	public float fTSFrom;
	public float fTSTo;
	[Header("DesignerValue -- Sound")]
	public float fSoundFrom;
	public float fSoundTo;
	[Header("DesignerValue -- Sprites")]
	public Color pFromColor;
	public Color pToColor;
	public Color pCurColor;
	public UIWidget[] pAffectSpriteArray;
	
	void Start()
	{
		fLerpValue 	= 0.0f;
		// The tick interval is 2 seconds of unscaled time, so an active zoom costs one health
		// point every 2 real seconds.
		fTickTockValue = 2f;
		// 멀티의 경우 무조건 안함.
		if(!Application.loadedLevelName.Equals("6_MultiGameScene"))
			StartCoroutine(CorCenterTransform());
		
		// 튜토 처리
		if(Application.loadedLevelName.Equals("7_TutorialScene"))
		{
			bIsTutorialLock = true;
		}
	}
	
	public void ActiveZoomin(bool bActive)
	{
		// Low health or the tutorial lock refuses activation outright; the loop repeats the same
		// checks each frame, so the mode also drops out mid-zoom.
		if(SCharacterStateMng.I.nCharacterHealth <= 5 || bIsTutorialLock)
		{
			bIsActive = false;
			return;
		}
		else
			bIsActive = bActive;
	}
	
	private IEnumerator CorCenterTransform()
	{							// Active에 따라 보간치를 조합 <- CenterMng.I.
		// <- Triggered True : Start Sequence
		// <- Triggered False : Initial Behaviour
		// -> 캐릭터의 체력은 줄어든다.(비비초당 -1.f)		<- SGameCenterMng.I
		// -> UI는 바뀌어 보인다.							<- 각각의 UI대상 스프라이트 색 변이
		// -> 카메라는 Zoom-In 된다.						<- Zoomin상태 카메라 Viewport 다르게
		while(true)
		{
			yield return null;
			// Paused frames skip everything, so the blend, the timers, the zoom and the camera
			// follow all freeze in place.
			if(SGameSceneSingletonMng.I.bIsGamePaused) { continue; }
			if(SCharacterStateMng.I.nCharacterHealth <= 5) { bIsActive = false; }
			if(bIsTutorialLock) { bIsActive = false; }
			if(bIsActive)
			{
				// 시스템 처리 : LerpValue
				fLerpValue = Mathf.Lerp(fLerpValue, 1.0f, Time.deltaTime * 2);
				// Unscaled time keeps the damage rate independent of the slowed timeScale.
				fTimerAll += RealTime.deltaTime;
				fTimer += RealTime.deltaTime;
				// 캐릭터 틱톡
				if(fTimer > fTickTockValue)
				{
					// Subtracting instead of resetting carries the overshoot forward; for example,
					// fTimer 2.01 becomes 0.01.
					fTimer -= fTickTockValue;
					SCharacterStateMng.I.ForceDamageCharacter(1);
				}
			}
			else
			{
				// 시스템 처리 : LerpValue
				fLerpValue =  Mathf.Lerp(fLerpValue, 0.0f, Time.deltaTime * 4);
			}
			ZoomIn();
			FollowCamera();
		}
	}
	
	void FollowCamera()
	{
		if(bIsActive)	// 활성화 된 경우에만 조절
		{
			// X축에 대한 Follow Camera
			pCameraFollowVec3.x = pCharacterTransform.localPosition.x * fCameraLerpValue;
			if(pCameraFollowVec3.x > 426.5f * (1 - fCameraLerpValue))
				pCameraFollowVec3.x = 426.5f * (1 - fCameraLerpValue);
			else if(pCameraFollowVec3.x < -426.5f * (1 - fCameraLerpValue))
				pCameraFollowVec3.x = -426.5f * (1 - fCameraLerpValue);
			// Y축에 대한 Follow Camera
			pCameraFollowVec3.y = pCharacterTransform.localPosition.y * fCameraLerpValue;
			if(pCameraFollowVec3.y > 240.0f * (1 - fCameraLerpValue))
				pCameraFollowVec3.y = 240.0f * (1 - fCameraLerpValue);
			else if(pCameraFollowVec3.y < -240.0f * (1 - fCameraLerpValue))
				pCameraFollowVec3.y = -240.0f * (1 - fCameraLerpValue);
			// Camera에 대한 Follow Camera
			for(int i = 0; i < pCameraTransformArray.Length; i++)
				pCameraTransformArray[i].localPosition = Vector3.Lerp(pCameraTransformArray[i].localPosition, pCameraFollowVec3, 0.1f);
		}
		else
		{
			for(int i = 0; i < pCameraTransformArray.Length; i++)
				pCameraTransformArray[i].localPosition = Vector3.Lerp(pCameraTransformArray[i].localPosition, Vector3.zero, 0.1f);
		}
	}
	
	void ZoomIn()
	{
		// fCameraLerpValue is computed here and read by FollowCamera in the same frame, which is
		// why the loop calls ZoomIn first.
		fCameraLerpValue = Mathf.Lerp(fCameraFrom, fCameraTo, fLerpValue);		// 카메라 Zoom
		for(int i = 0; i < pCameraArray.Length; i++)
			pCameraArray[i].orthographicSize = fCameraLerpValue;
		// This runs on every unpaused frame even when inactive, so any timeScale set elsewhere is
		// overwritten while the loop runs.
		Time.timeScale = Mathf.Lerp(fTSFrom, fTSTo, fLerpValue);						// 시간을 Zoom
		SAudioControlMng.I.SetBGMSpeed(Mathf.Lerp(fSoundFrom, fSoundTo, fLerpValue));	// BGM Speed Zoom
		// 레이블 관련된, 즉 폰트스프라이트 조절 그리고 배경 조절
		pCurColor.r = Mathf.Lerp(pFromColor.r, pToColor.r, fLerpValue);
		pCurColor.g = Mathf.Lerp(pFromColor.g, pToColor.g, fLerpValue);
		pCurColor.b = Mathf.Lerp(pFromColor.b, pToColor.b, fLerpValue);
		for(int i = 0; i < pAffectSpriteArray.Length; i++)
		{
			pAffectSpriteArray[i].color = pCurColor;
		}
	}
	
	public void PlayGameCenterAnimation(string sAnimationName, bool bStopCurrent)
	{
		// A different clip with bStopCurrent stops the current clip and plays the new one. Any
		// other playing case, including the same clip, returns. When nothing is playing, the clip
		// is blocked while zoom is active.
		if(pGameCenterAnimation.isPlaying && !pGameCenterAnimation.clip.name.Equals(sAnimationName) && bStopCurrent)
			pGameCenterAnimation.Stop();
		else if(pGameCenterAnimation.isPlaying)
			return;
		else if(bIsActive)
			return;
		
		pGameCenterAnimation.Play(sAnimationName);
	}
	
	void OnDestroy()
	{
		pGameCenterAnimation = null;
	}
}
