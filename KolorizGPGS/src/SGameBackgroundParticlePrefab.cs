using UnityEngine;

/*
	Purpose 
	: 백그라운드 파티클 Class 
	for Project Summer Cherries
*/

public class SGameBackgroundParticlePrefab : MonoBehaviour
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
	/// 렌더러
	/// </summary>
	public Renderer pRenderer;
	#endregion

	#region Unity
	/// <summary>
	/// 초기화.
	/// </summary>
	void Start()
	{
		// At LOW quality or higher the background particle object is hidden; the sorting order
		// below is still applied.
		if( MBelvotecLibrary.HSingleton<SGameSceneSingletonMng>.I.eGameQuality >= E_S_GAME_QUALITY.LOW )
		{
			if( pObject != null )
			{
				pObject.SetActive( false );
			}
		}
		
		// Sorting 순서 설정
		pRenderer.sortingOrder = nSortingOrder;
	}
	#endregion
}
