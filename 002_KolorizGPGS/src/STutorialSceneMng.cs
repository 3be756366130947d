using UnityEngine;
using System.Collections.Generic;
using MBelvotecLibrary;

public class STutorialSceneMng : HSingletonScene<STutorialSceneMng>
{
    protected STutorialSceneMng() { }

    private void Awake()
    {
        cSceneList = new Dictionary<string, HState>();
        for (int i = 0; i < SceneList.Count; i++)
        {
            cSceneList.Add(GetClassName(SceneList[i].ToString()), SceneList[i]);
        }
    }
    private void Start()
    {
        HSingleton<HPrefabMng>.I.DestroyPrefabs();        
        ChangeScene("STutorialScene");
    }
}
