using UnityEngine;
using MBelvotecLibrary;

/*
	Purpose 
	: Lobby Scene class
	for Project Summer Cherries
*/

public class SMultiLobbySceneMng : MMultiplexSingletonScene< SMultiLobbySceneMng >
{
	#region Collider
	[Header( "Collider" )]
	/// <summary>
	/// 입장 Collider 배열
	/// </summary>
	public BoxCollider[] pEnterColArr;
	#endregion
	
	#region Setting
	/// <summary>
	/// 생성자 숨김
	/// </summary>
	protected SMultiLobbySceneMng(){
	}
	
	/// <summary>
	/// 다른 스크립트들이 아직 비활성 상태일 때 호출되는 Awake대체 메소드
	/// </summary>
	void Awake(){
		// 1. 딕셔너리 초기화
		cStateList = new System.Collections.Generic.Dictionary< string, HState >();
		
		// 2. 구현체에서 함수포임터 리스트를 받아옴
		for( int i = 0; i < StateList.Count; ++i )
		{
			// Keys come from each scene's class name; two entries of the same class make
			// Dictionary.Add throw.
			cStateList.Add( GetClassName(StateList[ i ].ToString()) , StateList[i] );
		}
	}
	
	/// <summary>
	/// 초기화. 
	/// </summary>
	void Start(){
		// 전체삭제
		HSingleton<HPrefabMng>.I.DestroyPrefabs();
		
		// 시작씬 등록
		ChangeState( "SMultiLobbyScene" );
	}
	#endregion
	
	#region Collider
	/// <summary>
	/// Enter Collider 활성 · 비활성 하는 Function
	/// </summary>
	/// <param name="bState">Boolean 상태</param>
	public void EnableCollider( bool bState )
	{
		// Every array slot must hold a collider, or the loop fails.
		for( int i = 0; i < pEnterColArr.Length; i ++ )
		{
			pEnterColArr[ i ].enabled = bState;
		}
	}
	
	#endregion
}
