/*
 * Persistent singleton that picks one MConfigData by key and serves its per-kind string lists.
 * ChangeLanguage looks the key up in ConfigDataList, initializes that entry's state and stores it
 * in TargetData, which both getters read; Awake does this for a key already set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using MBelvotecLibrary;

public class MConfigMng : HSingleton<MConfigMng>
{
	public List<MConfigData> ConfigDataList = null;
	[HideInInspector] public MConfigData TargetData = null;
	public string sTargetString = string.Empty;

	private void Awake()
	{
		if(sTargetString != string.Empty)
			ChangeLanguage(sTargetString);
	}

	private void Start()
	{
		DontDestroyOnLoad(this);
	}

	public void ChangeLanguage(string sTarget)
	{
		sTargetString = sTarget;
		TargetData = GetConfigData(sTargetString);
	}

	private MConfigData GetConfigData(string sTarget)
	{
		for(int i = 0; i < ConfigDataList.Count; i++)
		{
			if(ConfigDataList[i].sKey.Equals(sTarget))
			{
				// The state is initialized before it is returned so the getters see a created
				// dictionary; an unknown key returns null and leaves TargetData null.
				ConfigDataList[i].configState.InitData();
				return ConfigDataList[i];
			}
		}

		return null;
	}

    public Dictionary<E_H_MULTILANGUAGE_KIND, List<string>> GetDataDictionary()
    {
        return TargetData.configState.GetDataList();
    }

    public List<string> GetDataList(E_H_MULTILANGUAGE_KIND eKind)
    {
        return TargetData.configState.GetData(eKind);
    }

    private void OnDestroy()
    {
        ConfigDataList.Clear();
		ConfigDataList = null;
    }
}
