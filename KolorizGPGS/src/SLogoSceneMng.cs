using UnityEngine;

using MBelvotecLibrary;

/// <summary>
/// Builds the state table from StateList, then enters the logo state.
/// </summary>
public class SLogoSceneMng : MMultiplexSingletonScene<SLogoSceneMng> {

	protected SLogoSceneMng(){}

	void Awake(){
		this.cStateList	= new System.Collections.Generic.Dictionary<string, HState>();
		for(int i=0; i<this.StateList.Count; i++){
			// Keys are class names; two entries with the same class would throw on Add.
			this.cStateList.Add(base.GetClassName(this.StateList[i].ToString()), this.StateList[i]);
		}
	}

	void Start(){
		// Clears popups left by earlier scenes before the logo starts.
		HSingleton<HPrefabMng>.I.DestroyPrefabs();
		base.ChangeState("SLogoScene");
	}
		
}
