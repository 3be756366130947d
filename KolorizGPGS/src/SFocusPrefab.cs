using UnityEngine;
using MBelvotecLibrary;

/*
	Purpose 
	: Focus Prefab Class
	for Project Summer Cherries
*/

public class SFocusPrefab : MonoBehaviour
{
	#region Developer Variables
	/// <summary>
	/// Parent 게임오브젝트
	/// </summary>
	public GameObject pGameObject;

	/// <summary>
	/// Parent 게임오브젝트의 Transfrom
	/// </summary>
	public Transform pParentTransform;
	
	/// <summary>
	/// FocusAnimation 배열
	/// </summary>
	public STutorialFocusAnimation[] pFocusAniArray; 
	#endregion

	#region Unity
	/// <summary>
	/// 초기화.
	/// </summary>
	void Start()
	{
		// 몇개의 Focus Animation을 사용할지 초기화 해줌
		pParentTransform = pGameObject.transform.parent;
		// Focus animations are collected once in Start; any added later are neither reparented nor
		// destroyed by OnDisable.
		pFocusAniArray = pGameObject.GetComponentsInChildren<STutorialFocusAnimation>();
		
		// Follow 할 대상을 초기화 해줌
		for( int i = 0; i < pFocusAniArray.Length; i ++ )
		{
			// Moved up to the grandparent so they no longer inherit this prefab's transform, which
			// is why OnDisable has to destroy them separately.
			pFocusAniArray[ i ].pTransform.parent = pParentTransform.parent;
		}
	}

	/// <summary>
	/// 비활성화 될 때 호출된다.
	/// </summary>
	void OnDisable()
	{
		// 자식 오브젝트 Destroy
		for( int i = 0; i < pFocusAniArray.Length; i ++ )
		{
			// Parent 게임오브젝트의 Transform을 Follow 하지 못하므로 Destory해줌
			Object.Destroy( pFocusAniArray[ i ].pGameObject );
		}

		// 자식 오브젝트와 부모 오브젝트의 Awake - OnDisble - OnDestory를 명확히 나누기 위해, 같은 Frame 내에서 disable과 destory를 해줌 
		Object.Destroy( pGameObject );
	}
	#endregion
	
	#region Destroy
	void OnDestroy()
	{
		pParentTransform = null;
		pGameObject = null;
		pFocusAniArray = null;
	}
	#endregion
}
