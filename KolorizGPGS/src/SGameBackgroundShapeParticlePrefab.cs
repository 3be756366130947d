using UnityEngine;
using MBelvotecLibrary;

/*
	Purpose 
	: 게임 배경 도형 파티클 Class 
	for Project Summer Cherries
*/

public class SGameBackgroundShapeParticlePrefab : MonoBehaviour
{
	#region Developer Variables
	[Header("Developer Variables")]
	/// <summary>
	/// 게임오브젝트
	/// </summary>
	public GameObject pObject; 

	/// <summary>
	/// Sorting 순서
	/// </summary>
	public int nSortingOrder;	
	
	/// <summary>
	/// 렌더러 배열 
	/// </summary>
	public Renderer[] pRendererArray;
	#endregion

	#region Unity
	/// <summary>
	/// 초기화.
	/// </summary>
	void Start()
	{
		// Only DEVELOPER quality or higher hides the shape particles, so they survive settings
		// that hide the plain background particles.
		if( HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.DEVELOPER )
		{
			if( pObject != null )
			{
				pObject.SetActive( false );
			}
		}
		
		// Sorting 순서 설정
		for( int i = 0; i < pRendererArray.Length; i ++ )
		{
			// Every renderer in the array must be assigned, or Start fails partway through the
			// loop.
			pRendererArray[i].sortingOrder = nSortingOrder;
		}
	}
	#endregion
	
	#region Destroy
	void OnDestroy()
	{
		pRendererArray = null;
	}
	#endregion
}
