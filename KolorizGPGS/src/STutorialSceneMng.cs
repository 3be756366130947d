/*
 * Builds the tutorial scene's state table keyed by class name. On Start it destroys prefabs
 * through HPrefabMng, then enters STutorialScene.
 */
using UnityEngine;
using System.Collections.Generic;
using MBelvotecLibrary;

public class STutorialSceneMng : MMultiplexSingletonScene<STutorialSceneMng>
{
    protected STutorialSceneMng() { }

    private void Awake()
    {
        cStateList = new Dictionary<string, HState>();
        for (int i = 0; i < StateList.Count; i++)
        {
            cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
        }
    }
    private void Start()
    {
        HSingleton<HPrefabMng>.I.DestroyPrefabs();        
        ChangeState("STutorialScene");
    }
}
