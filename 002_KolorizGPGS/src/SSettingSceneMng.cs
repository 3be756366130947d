using UnityEngine;
using MBelvotecLibrary;

public class SSettingSceneMng : HSingletonScene<SSettingSceneMng>
{
	#region[Value]
	#endregion
	#region[Function]
	void Awake()
	{
		// Maps class names to states; ChangeScene in Start relies on "SSettingScene" being among
		// them.
		cSceneList						=	new System.Collections.Generic.Dictionary<string, HState>();
		for(int i = 0; i < SceneList.Count; i++)
			cSceneList.Add(GetClassName(SceneList[i].ToString()), SceneList[i]);
	}

	void Start()
	{
		// Clears the prefabs held by the prefab manager before the first state is entered.
		HSingleton<HPrefabMng>.I.DestroyPrefabs();
		ChangeScene("SSettingScene");
	}
	#endregion
}
