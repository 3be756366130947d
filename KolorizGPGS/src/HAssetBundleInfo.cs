/*
 * Serializable pair of a string key and a Unity WWW request object.
 */
using UnityEngine;

[System.Serializable]
public class HAssetBundleInfo
{
	public string sKey;
	public WWW BundleWWW;
	public HAssetBundleInfo() {}

	public HAssetBundleInfo(string key)
	{
		sKey = key;
	}
}
