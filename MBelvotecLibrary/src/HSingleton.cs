/*
 * Finds the scene's component of type T on first access, caches it in a static field, and logs and
 * returns null while none exists.
 */
using UnityEngine;

namespace MBelvotecLibrary
{
	public class HSingleton<T> : MonoBehaviour where T : MonoBehaviour {

		protected static T m_Instance = default(T);
		public static T I {
			get {
				if (null == m_Instance) {
					m_Instance = FindObjectOfType(typeof(T)) as T;
					if (null == m_Instance)
					{
						Debug.Log("Fail to get Manager Instance" + typeof(T).ToString());
						return default(T);
					}
				}
				return m_Instance;
			}
		}
	}
}
