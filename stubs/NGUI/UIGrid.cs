// Stand-in for NGUI's layout helpers (UIGrid, UICenterOnChild), not NGUI itself: a grid lines up
// its active children in a row; centring moves the holder so that the chosen child sits at its
// origin.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int nIndex = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform pChild = transform.GetChild(i);
			if (pChild.gameObject.activeSelf)
				pChild.localPosition = Vector3.right * cellWidth * nIndex++;
		}
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	/// <summary>
	/// Switching it on centres the child nearest to the origin.
	/// </summary>
	void OnEnable()
	{
		Transform pNearest = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform pChild = transform.GetChild(i);
			if (pChild.gameObject.activeSelf && (pNearest == null
				|| (transform.localPosition + pChild.localPosition).magnitude < (transform.localPosition + pNearest.localPosition).magnitude))
				pNearest = pChild;
		}
		if (pNearest != null)
			CenterOn(pNearest);
	}

	public void CenterOn(Transform pTarget)
	{
		centeredObject = pTarget.gameObject;
		transform.localPosition = -pTarget.localPosition;
	}
}
