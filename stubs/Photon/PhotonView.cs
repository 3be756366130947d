// Stand-in for Photon Unity Networking's views and RPCs (PhotonView, PunRPC, PhotonTargets,
// PhotonStream, PhotonMessageInfo, PhotonTransformView), not Photon itself: with one local client
// an RPC to All or to the master calls the [PunRPC] method on the view's object here.
using System;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute
{
}

public class PhotonView : MonoBehaviour
{
	public bool isMine;

	public void RPC(string sMethodName, PhotonTargets eTarget, params object[] pParameterArray)
	{
		if (eTarget == PhotonTargets.Others || (eTarget == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient))
			return;
		foreach (MonoBehaviour pBehaviour in GetComponents<MonoBehaviour>())
		{
			for (Type pType = pBehaviour.GetType(); pType != null; pType = pType.BaseType)
			{
				foreach (MethodInfo pMethod in pType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (pMethod.Name == sMethodName && pMethod.IsDefined(typeof(PunRPC), false) && pMethod.GetParameters().Length == pParameterArray.Length)
					{
						try
						{
							pMethod.Invoke(pBehaviour, pParameterArray);
						}
						catch (TargetInvocationException pException)
						{
							Debug.LogError("[Photon] RPC " + sMethodName + ": " + pException.InnerException.Message);
						}
						return;
					}
				}
			}
		}
		Debug.LogError("[Photon] RPC method '" + sMethodName + "' not found on " + name);
	}
}

public class PhotonTransformView : MonoBehaviour
{
}

/// <summary>
/// What the owner writes, the others read back in the same order.
/// </summary>
public class PhotonStream
{
	private readonly System.Collections.Generic.Queue<object> pValueQueue = new System.Collections.Generic.Queue<object>();

	public bool isWriting;

	public void SendNext(object pValue)
	{
		pValueQueue.Enqueue(pValue);
	}

	public object ReceiveNext()
	{
		return pValueQueue.Dequeue();
	}
}

public struct PhotonMessageInfo
{
}
