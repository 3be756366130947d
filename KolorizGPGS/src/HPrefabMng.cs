/*
 * Every create call turns the enum and relative path into a Resources path. Create then
 * instantiates the asset, parents and labels the copy, and adds it to pCreatedList. The
 * CreatePrefab calls go through CreateSingle, which first looks in pSingleDict for a live object
 * under that path and records any new one there. DestroyPrefabs destroys each listed copy and
 * empties both collections, so the next CreatePrefab builds fresh objects. The overlay methods
 * keep the loading objects in fields and leave their removal to those objects' own components.
 */
using UnityEngine;
using System.Collections.Generic;
using MBelvotecLibrary;

/// <summary>
/// Creates prefabs from Resources and remembers them. CreatePrefab keeps one live copy per path;
/// CreateOverlapPrefab always makes another.
/// </summary>
public class HPrefabMng : HSingleton<HPrefabMng>
{
	#region Value
	/// <summary>
	/// Keyed by the resolved path, so sPath values that resolve alike share one object. A destroyed
	/// object compares equal to null under Unity, so its stale entry is replaced on the next
	/// lookup.
	/// </summary>
	private Dictionary<string, GameObject> pSingleDict = new Dictionary<string, GameObject>();
	private List<GameObject> pCreatedList = new List<GameObject>();
	private GameObject pLoadingObject;
	private GameObject pProcessLoadingObject;
	#endregion

	protected HPrefabMng() { }

	#region Create
	public GameObject CreatePrefab(string sParentName, E_H_RESOURCELOAD eLoad, string sPath, float fDestroyTime = -1f, string sName = "", string sTag = "")
	{
		return CreateSingle(sParentName, eLoad, sPath, null, null, fDestroyTime, sName, sTag);
	}

	public GameObject CreatePrefab(string sParentName, E_H_RESOURCELOAD eLoad, string sPath, Vector3 pPosition, Vector3 pScale, string sName, string sTag)
	{
		return CreateSingle(sParentName, eLoad, sPath, pPosition, pScale, -1f, sName, sTag);
	}

	public GameObject CreateOverlapPrefab(string sParentName, E_H_RESOURCELOAD eLoad, string sPath, float fDestroyTime = -1f, string sName = "", string sTag = "")
	{
		return Create(sParentName, GetResourcePath(eLoad, sPath), null, null, fDestroyTime, sName, sTag);
	}

	public GameObject CreateOverlapPrefab(string sParentName, E_H_RESOURCELOAD eLoad, string sPath, Vector3 pPosition, Vector3 pScale, string sName, string sTag)
	{
		return Create(sParentName, GetResourcePath(eLoad, sPath), pPosition, pScale, -1f, sName, sTag);
	}

	/// <summary>
	/// On a hit the stored object is returned as it is: the parent, position, scale, name, tag and
	/// destroy time passed to this call are not applied.
	/// </summary>
	private GameObject CreateSingle(string sParentName, E_H_RESOURCELOAD eLoad, string sPath, Vector3? pPosition, Vector3? pScale, float fDestroyTime, string sName, string sTag)
	{
		string sResourcePath = GetResourcePath(eLoad, sPath);
		GameObject pObject;
		if (pSingleDict.TryGetValue(sResourcePath, out pObject) && pObject != null)
			return pObject;

		pObject = Create(sParentName, sResourcePath, pPosition, pScale, fDestroyTime, sName, sTag);
		pSingleDict[sResourcePath] = pObject;
		return pObject;
	}

	/// <summary>
	/// "E_4_GameScene" and "1_Popup/X" give "4_GameScene/1_Prefabs/1_Popup/X".
	/// </summary>
	private string GetResourcePath(E_H_RESOURCELOAD eLoad, string sPath)
	{
		// For example, E_0_Common and "SLoadingPrefabMng" give
		// "0_Common/1_Prefabs/SLoadingPrefabMng".
		return eLoad.ToString().Substring(2) + "/1_Prefabs/" + sPath;
	}

	/// <summary>
	/// The copy goes under the object named sParentName and keeps the prefab's local position and
	/// scale unless they are given.
	/// </summary>
	private GameObject Create(string sParentName, string sResourcePath, Vector3? pPosition, Vector3? pScale, float fDestroyTime, string sName, string sTag)
	{
		GameObject pObject = (GameObject)Instantiate(Resources.Load(sResourcePath));
		// The prefab's local values are read before reparenting, because setting transform.parent
		// keeps the world position and would change them.
		Vector3 pLocalPosition = pObject.transform.localPosition;
		Vector3 pLocalScale = pObject.transform.localScale;

		// Find matches only active objects; with no match the copy stays at the scene root.
		GameObject pParent = GameObject.Find(sParentName);
		if (pParent != null)
			pObject.transform.parent = pParent.transform;
		pObject.transform.localPosition = pPosition ?? pLocalPosition;
		pObject.transform.localScale = pScale ?? pLocalScale;

		if (!string.IsNullOrEmpty(sName))
			pObject.name = sName;
		if (!string.IsNullOrEmpty(sTag))
			pObject.tag = sTag;
		// The default -1 means no timer; 0 removes the copy once the current frame is over.
		if (fDestroyTime >= 0f)
			Destroy(pObject, fDestroyTime);

		pCreatedList.Add(pObject);
		return pObject;
	}
	#endregion

	#region Destroy
	public void DestroyPrefab(GameObject pObject)
	{
		// An object not in the list is still destroyed. Its pSingleDict entry stays but reads as
		// null afterwards, so CreatePrefab makes a new one.
		pCreatedList.Remove(pObject);
		Destroy(pObject);
	}

	public void DestroyPrefabs()
	{
		for (int i = 0; i < pCreatedList.Count; i++)
			Destroy(pCreatedList[i]);
		pCreatedList.Clear();
		pSingleDict.Clear();
	}
	#endregion

	#region Overlays
	public void CreateSLoadingPrefab()
	{
		// Goes through CreatePrefab, so a second call while the overlay lives returns the same
		// object instead of stacking another.
		pLoadingObject = CreatePrefab("PopupOffset", E_H_RESOURCELOAD.E_0_Common, "SLoadingPrefabMng");
	}

	/// <summary>
	/// The overlay fades out, then removes itself through DestroyPrefab.
	/// </summary>
	public void DestroySLoadingPrefab()
	{
		// Does nothing if the overlay was never created or is already gone.
		if (pLoadingObject != null)
			pLoadingObject.GetComponent<SLoadingPrefabMng>().DestroyLoadingPrefab();
	}

	public void CreateSProcessLoadingPrefab()
	{
		pProcessLoadingObject = CreatePrefab("PopupOffset", E_H_RESOURCELOAD.E_0_Common, "SProcessLoadingPrefabMng");
	}

	public void DestroySProcessLoadingPrefab()
	{
		if (pProcessLoadingObject != null)
			pProcessLoadingObject.GetComponent<SProcessLoadingPrefabMng>().DestroyLoadingPrefab();
	}

	public void CreateSNoticePopupPrefab(string sText)
	{
		// CreateOverlapPrefab lets several notices stack, each an error-popup component switched
		// to the notice type.
		SErrorPopupPrefabMng pPopup = CreateOverlapPrefab("PopupOffset", E_H_RESOURCELOAD.E_0_Common, "SErrorPopupPrefabMng").GetComponent<SErrorPopupPrefabMng>();
		pPopup.eType = E_S_ERROR_TYPE.E_NOTICE;
		pPopup.pLabel.text = sText;
	}
	#endregion
}
