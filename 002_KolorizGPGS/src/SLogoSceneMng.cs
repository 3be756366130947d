using UnityEngine;

using MBelvotecLibrary;

/// <summary>
/// Builds the state table from SceneList, then enters the logo state.
/// </summary>
public class SLogoSceneMng : HSingletonScene<SLogoSceneMng> {

	protected SLogoSceneMng(){}

	void Awake(){
		this.cSceneList	= new System.Collections.Generic.Dictionary<string, HState>();
		for(int i=0; i<this.SceneList.Count; i++){
			// Keys are class names; two entries with the same class would throw on Add.
			this.cSceneList.Add(base.GetClassName(this.SceneList[i].ToString()), this.SceneList[i]);
		}
	}

	void Start(){
		// Clears popups left by earlier scenes before the logo starts.
		HSingleton<HPrefabMng>.I.DestroyPrefabs();
		base.ChangeScene("SLogoScene");
	}
		
}
