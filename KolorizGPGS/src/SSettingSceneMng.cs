using UnityEngine;
using MBelvotecLibrary;

public class SSettingSceneMng : MMultiplexSingletonScene<SSettingSceneMng>
{
	#region[Value]
	#endregion
	#region[Function]
	void Awake()
	{
		// Maps class names to states; ChangeState in Start relies on "SSettingScene" being among
		// them.
		cStateList						=	new System.Collections.Generic.Dictionary<string, HState>();
		for(int i = 0; i < StateList.Count; i++)
			cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
	}

	void Start()
	{
		// Clears the prefabs held by the prefab manager before the first state is entered.
		HSingleton<HPrefabMng>.I.DestroyPrefabs();
		ChangeState("SSettingScene");
	}
	#endregion
}
