// Stand-in for the Unity engine (UnityEngine.Transform), not the engine itself: a parent and
// children, and a world position composed of each parent's local position, Z rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> pChildList = new List<Transform>();
		private Transform pParent;

		public Vector3 localPosition;
		/// <summary>
		/// Only the z angle is used by TransformPoint and InverseTransformPoint; Unity also applies
		/// the x and y rotations.
		/// </summary>
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting it keeps the world position, as the engine does.
		/// </summary>
		public Transform parent
		{
			get { return pParent; }
			set
			{
				Vector3 pWorldVec3 = position;
				if (pParent != null)
					pParent.pChildList.Remove(this);
				pParent = value;
				if (pParent != null)
					pParent.pChildList.Add(this);
				position = pWorldVec3;
			}
		}

		public Transform root
		{
			get { return pParent == null ? this : pParent.root; }
		}

		public int childCount { get { return pChildList.Count; } }

		public Transform GetChild(int nIndex)
		{
			return pChildList[nIndex];
		}

		public Vector3 position
		{
			get { return pParent == null ? localPosition : pParent.TransformPoint(localPosition); }
			set { localPosition = pParent == null ? value : pParent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 pLocalVec3)
		{
			Vector3 pScaled = new Vector3(pLocalVec3.x * localScale.x, pLocalVec3.y * localScale.y, pLocalVec3.z * localScale.z);
			Vector3 pInParent = localPosition + RotateZ(pScaled, localEulerAngles.z);
			return pParent == null ? pInParent : pParent.TransformPoint(pInParent);
		}

		public Vector3 InverseTransformPoint(Vector3 pWorldVec3)
		{
			Vector3 pInParent = pParent == null ? pWorldVec3 : pParent.InverseTransformPoint(pWorldVec3);
			Vector3 pRotated = RotateZ(pInParent - localPosition, -localEulerAngles.z);
			return new Vector3(Divide(pRotated.x, localScale.x), Divide(pRotated.y, localScale.y), Divide(pRotated.z, localScale.z));
		}

		private static float Divide(float fValue, float fScale)
		{
			return fScale == 0f ? 0f : fValue / fScale;
		}

		private static Vector3 RotateZ(Vector3 pVec3, float fDegree)
		{
			double dRadian = fDegree * Math.PI / 180.0;
			float fCos = (float)Math.Cos(dRadian);
			float fSin = (float)Math.Sin(dRadian);
			return new Vector3(pVec3.x * fCos - pVec3.y * fSin, pVec3.x * fSin + pVec3.y * fCos, pVec3.z);
		}
	}
}
