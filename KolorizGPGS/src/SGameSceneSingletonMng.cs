/*
 * Holds scene-wide state that other managers read: game mode, pause, game-over and revive flags,
 * quality, per-colour gathered bullet counts and colour tables. It also offers an angle helper and
 * a real-time delay coroutine that other managers run on this object. The score is kept in slot 0
 * of an HUserInts built in Awake, so nGameScore works only after Awake has run.
 */
using TalsaRa;
using MBelvotecLibrary;
using System.Collections;
using UnityEngine;

public class SGameSceneSingletonMng : HSingleton<SGameSceneSingletonMng> 		// 컴포넌트에 안들어가는 싱글톤
{
	[Header("Developer Variables")]
	public bool bIsMultiGame;
	public bool bUsingInEditor;
	public E_S_GAME_QUALITY eGameQuality;
	public bool bIsGamePaused;
	public bool bIsGameOver;
	public bool bIsRevived;
	private HUserInts pSecurityInt;
	[Header("Designer Variables")]
	public int nGameScorePerSec;
	public int nGameScorePerHit;
	[Header("Developer Variables")]
	public int[] nGatheredBulletArray  = new int[5];
	public Vector3[] pGameObjectColorArray = new Vector3[5];
	public string[] sColorNameArray = {"Blue", "Green", "Orange", "Purple", "Red"};
	
	protected SGameSceneSingletonMng(){}
	
	public int nGameScore
	{
		set 
		{
			pSecurityInt.SetValue(0, value);

		}
		get 
		{
			return pSecurityInt.GetValue(0);
		}
	}
	
	public void GatherBulletCount(E_S_GAME_OBJECT_COLOR_KIND eColor)
	{
		// The colour enum value is used directly as the index, so it must lie within the five
		// slots.
		nGatheredBulletArray[(int)eColor] += 1;
	}
	
	public float GetZRotation(Vector3 pFromVec3, Vector3 pToVec3)
	{
		float dx = pToVec3.x - pFromVec3.x;
		float dy = pToVec3.y - pFromVec3.y;
		
		// Passing dx before dy measures the angle from the +y axis; negating it makes the result a
		// Z rotation. For example, a target straight to the right (dx 1, dy 0) gives −90.
		float  rad = Mathf.Atan2(dx, dy);
		return rad * Mathf.Rad2Deg * -1;
	}
	// 딜레이
	
	public void StopWaitForTargetTime()
	{
		// This stops every coroutine running on this object, including CorWaitForTargetTime calls
		// that other managers started here.
		StopAllCoroutines();
	}
	public IEnumerator CorWaitForTargetTime(float fWantedTime)				// 웨잇 포 타깃 타임 : 요게 이제 딜레이 Coroutine
	{
		float fTime = 0.0f;
		
		while(true)
		{
			yield return null;
			if(fTime >= fWantedTime)
				break;
			
			// The wait uses unscaled time, so it still ends while timeScale is 0.
			fTime += RealTime.deltaTime;
		}
	}

	// 레퍼런스 검사 실시
	void OnDestroy()
	{
		nGatheredBulletArray = null;
	}


	// Use this for initialization
	void Awake () 
	{
		pSecurityInt = new HUserInts(36882, false);
		pSecurityInt.AddValue(0);
		pSecurityInt.SetValue(0, 0);
		// 인식되지 않았을 경우로 다시해 준다.
		for(int i = 0; i < SStaticData.QualityStringArray.Length; i++)
		{
			// If several quality keys are set to 1, the last index in the loop wins.
			if(SSecurityPrefsMng.GetInt(SStaticData.QualityStringArray[i]).Equals(1))
				eGameQuality = (E_S_GAME_QUALITY)i;
		}
	}
}
