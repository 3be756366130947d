/*
 * Shows floating HP change labels drawn from two pools, one for increases and one for decreases.
 * Each call hands the position and amount to an idle pooled label. Otherwise it instantiates the
 * matching label prefab under its content object, appends it to the pool and uses it.
 */
using System.Collections.Generic;
using MBelvotecLibrary;
using UnityEngine;

public class SLabelETCMng : HSingleton<SLabelETCMng>
{
	[Header("--HP Increase--")]
	public List<SIncLabelCtrl> pIncLabelList;
	public List<SIncLabelCtrl> pDecLabelList;
	
	public void HPIncreaseLabel(Vector3 pLocationVec3, int nAmount)
	{
		for (int i = 0; i < pIncLabelList.Count; i++)
		{
			// Reuses the first label whose IsIdle() is true. A new one is instantiated only
			// when every pooled label fails that check, so the list never shrinks.
			if (pIncLabelList[i].IsIdle())
			{
				pIncLabelList[i].HPIncLabel(pLocationVec3, nAmount);
				return;
			}
		}

		pIncLabelList.Add(HSingleton<HPrefabMng>.I.CreateOverlapPrefab("0_HPIncreaseContent", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPIncreaseLabelPrefab", Vector3.zero, Vector3.one, string.Empty, string.Empty).GetComponent<SIncLabelCtrl>());
		// The new label was just appended, so the last index is the one created.
		pIncLabelList[pIncLabelList.Count - 1].HPIncLabel(pLocationVec3, nAmount);
	}
	
	public void HPDecreaseLabel(Vector3 pLocationVec3, int nAmount)
	{
		for (int i = 0; i < pDecLabelList.Count; i++)
		{
			if (pDecLabelList[i].IsIdle())
			{
				pDecLabelList[i].HPDecLabel(pLocationVec3, nAmount);
				return;
			}
		}

		// Same pooling as for increases, but using the decrease prefab, its content object and
		// HPDecLabel.
		pDecLabelList.Add(HSingleton<HPrefabMng>.I.CreateOverlapPrefab("1_HPDecreaseContent", E_H_RESOURCELOAD.E_4_GameScene, "2_Common/SHPDecreaseLabelPrefab", Vector3.zero, Vector3.one, string.Empty, string.Empty).GetComponent<SIncLabelCtrl>());
		pDecLabelList[pDecLabelList.Count - 1].HPDecLabel(pLocationVec3, nAmount);
	}
}
