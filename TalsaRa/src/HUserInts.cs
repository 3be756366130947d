/*
 * Keeps a list of int values, each stored XOR-masked with the constructor's key unless the debug
 * flag is set, together with a check word computed from the pinned address of the stored field,
 * the plain value and the key. AddValue appends, SetValue overwrites an existing index in place,
 * and GetValue removes the mask again, so a value read back equals the value last written.
 * OnDestroy clears and drops the list, and SendResponseMessage sends a Unity message to each
 * GameObject carrying an active MonoBehaviour.
 */
using System;

namespace TalsaRa
{
    using UnityEngine;
    using System.Collections.Generic;

    public class HUserInts : MonoBehaviour
    {
        /// <summary>
        /// Public, so entries can be read directly; their tValue is still masked unless debug is
        /// on.
        /// </summary>
        public List<HUserSecurity<int>> HSInfo;
        private int nConvertValue;
        private bool bDetect;
        bool bDebugFlag;

        public HUserInts(int nValue, bool bDebug = false)
        {
            HSInfo = new List<HUserSecurity<int>>();

            bDebugFlag = bDebug;

            SetConvertValue(nValue);
        }

        private void SetConvertValue(int nValue)
        {
            nConvertValue = nValue;
        }

        public void AddValue(int nValue)
        {
            HUserSecurity<int> hsBuffer = new HUserSecurity<int>();

            hsBuffer.nIndex = HSInfo.Count;

            if (bDebugFlag)
            {
                hsBuffer.tValue = nValue;
            }
            else
            {
                // Example: key 12 and value 7 store 7 ^ 12 = 11; GetValue later computes 11 ^ 12 =
                // 7.
                hsBuffer.tValue = nValue ^ nConvertValue;
            }

            unsafe
            {
                fixed (int* pBuffer = &hsBuffer.tValue)
                {
                    int nPintLocation = (int)pBuffer;
                    int nConvertBuffer = 0;

                    if (bDebugFlag)
                    {
                        nConvertBuffer = hsBuffer.tValue;
                    }
                    else
                    {
                        // Undoes the mask, so nConvertBuffer holds the plain value in both
                        // branches.
                        nConvertBuffer = hsBuffer.tValue ^ nConvertValue;
                    }


                    // Check word is address ^ plain value ^ key; with address A, value 7 and key
                    // 12 it is A ^ 7 ^ 12 = A ^ 11.
                    hsBuffer.tCompare = (nPintLocation ^ nConvertBuffer) ^ nConvertValue;
                }
            }
            HSInfo.Add(hsBuffer);
        }

        public bool SetValue(int nIndex, int nValue)
        {
            // Out-of-range indexes return false without touching any entry.
            if (nIndex < 0 || nIndex >= HSInfo.Count)
            {
                return false;
            }

            if (bDebugFlag)
            {
                HSInfo[nIndex].tValue = nValue;
            }
            else
            {
                HSInfo[nIndex].tValue = nValue ^ nConvertValue;
            }

            unsafe
            {
                fixed (int* pBuffer = &HSInfo[nIndex].tValue)
                {
                    int nPintLocation = (int)pBuffer;
                    int nConvertBuffer = 0;

                    if (bDebugFlag)
                    {
                        nConvertBuffer = HSInfo[nIndex].tValue;
                    }
                    else
                    {
                        nConvertBuffer = HSInfo[nIndex].tValue ^ nConvertValue;
                    }

                    HSInfo[nIndex].tCompare = (nPintLocation ^ nConvertBuffer) ^ nConvertValue;
                }
            }

            return true;
        }

        public int GetValue(int nIndex)
        {
            // No bounds check here: an invalid index throws from the List indexer.
            if (bDebugFlag)
            {
                return HSInfo[nIndex].tValue;
            }

            // XOR is its own inverse, so applying the key again restores the plain value.
            return HSInfo[nIndex].tValue ^ nConvertValue;
        }

        private void OnDestroy()
        {
            // Leaves HSInfo null; later calls to the value methods throw NullReferenceException.
            HSInfo.Clear();
            HSInfo = null;
        }

        public void SendResponseMessage(string methodString, params object[] parameters)
        {
            System.Collections.Generic.HashSet<GameObject> hashObjs = new System.Collections.Generic.HashSet<GameObject>();
            // FindObjectsOfType returns only active objects, and the HashSet keeps each GameObject
            // once.
            foreach (Component comp in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                hashObjs.Add(comp.gameObject);
            }

            foreach (GameObject oj in hashObjs)
            {
                if (parameters != null && parameters.Length == 1)
                {
                    oj.SendMessage(methodString, parameters[0], SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    oj.SendMessage(methodString, parameters, SendMessageOptions.DontRequireReceiver);
                }
            }

            hashObjs.Clear();
            hashObjs = null;
        }
    }
}
