using UnityEngine;
using MBelvotecLibrary;

public class SGameSceneMng : HSingletonScene<SGameSceneMng>
{
	#region[Value]
	#endregion
	#region[Function]
	void Awake()
	{
		// State keys are class names; "SGameScene" must be among them for Start to work.
		cSceneList					=	new System.Collections.Generic.Dictionary<string, HState>();
		for(int i = 0; i < SceneList.Count; i++)
			cSceneList.Add(GetClassName(SceneList[i].ToString()), SceneList[i]);
	}

	void Start()
	{
		HSingleton<HPrefabMng>.I.DestroyPrefabs();

		ChangeScene("SGameScene");
	}
	#endregion
}
