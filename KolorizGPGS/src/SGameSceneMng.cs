/*
 * Keys each state by its class name in Awake, and a repeated name makes Add throw. Start then
 * clears HPrefabMng's prefabs and enters SGameScene.
 */
using UnityEngine;
using MBelvotecLibrary;

public class SGameSceneMng : MMultiplexSingletonScene<SGameSceneMng>
{
	#region[Value]
	#endregion
	#region[Function]
	void Awake()
	{
		cStateList					=	new System.Collections.Generic.Dictionary<string, HState>();
		for(int i = 0; i < StateList.Count; i++)
			cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
	}

	void Start()
	{
		HSingleton<HPrefabMng>.I.DestroyPrefabs();

		ChangeState("SGameScene");
	}
	#endregion
}
