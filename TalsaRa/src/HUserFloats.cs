/*
 * Stores float values as 16.16 fixed-point integers in a list of HUserSecurity<int> entries, each
 * XOR-masked with the constructor's key unless the debug flag is set. Next to each stored value it
 * keeps a check word built from the pinned address of the value field, the plain fixed-point value
 * and the key. AddValue appends entries and SetValue rewrites one in place, both going through
 * FToFix; FixToF is the inverse scaling. OnDestroy drops the list, and SendResponseMessage
 * broadcasts a Unity message to every GameObject that carries an active MonoBehaviour.
 */
using System;

namespace TalsaRa
{
    using UnityEngine;
    using System.Collections.Generic;


    public class HUserFloats : MonoBehaviour
    {
        /// <summary>
        /// Entries in insertion order; each entry's nIndex equals its position in this list.
        /// </summary>
        private List<HUserSecurity<int>> HSInfo;
        /// <summary>
        /// XOR key applied to stored values and folded into every check word.
        /// </summary>
        private int nConvertValue;
        private bool bDetect;
        /// <summary>
        /// When true, values are stored unmasked, but the check word still includes the key.
        /// </summary>
        private bool bDebugFlag;

        public HUserFloats(int nValue, bool bDebug = false)
        {
            HSInfo = new List<HUserSecurity<int>>();

            SetConvertValue(nValue);

            bDebugFlag = bDebug;
        }

        private void SetConvertValue(int nValue)
        {
            nConvertValue = nValue;
        }

        public void AddValue(float fValue)
        {
            HUserSecurity<int> hsBuffer = new HUserSecurity<int>();

            // Read before the Add below, so the first entry gets 0 and each later one its list
            // position.
            hsBuffer.nIndex = HSInfo.Count;
            if (bDebugFlag)
            {
                hsBuffer.tValue = FToFix(fValue);
            }
            else
            {
                // Example: with key 5, AddValue(1.5f) stores 98304 ^ 5 = 98309 in tValue.
                hsBuffer.tValue = FToFix(fValue) ^ nConvertValue;
            }

            unsafe
            {
                fixed (int* pBuffer = &hsBuffer.tValue)
                {
                    // The pointer to tValue, cast to int, becomes part of the check word, so
                    // tCompare depends on where the entry object sat when it was pinned.
                    int nPintLocation = (int)pBuffer;
                    int nConvertBuffer = 0;

                    if (bDebugFlag)
                    {
                        nConvertBuffer = hsBuffer.tValue;
                    }
                    else
                    {
                        nConvertBuffer = hsBuffer.tValue ^ nConvertValue;
                    }

                    // In both branches nConvertBuffer ends up as the plain fixed-point value.
                    hsBuffer.tCompare = (nPintLocation ^ nConvertBuffer) ^ nConvertValue;
                }
            }

            HSInfo.Add(hsBuffer);
        }

        public bool SetValue(int nIndex, float fValue)
        {
            // Out-of-range indexes return false and change nothing.
            if (nIndex < 0 || nIndex >= HSInfo.Count)
            {
                return false;
            }

            if (bDebugFlag)
            {
                // HUserSecurity is a class, so this writes into the stored entry itself rather
                // than a copy.
                HSInfo[nIndex].tValue = FToFix(fValue);
            }
            else
            {
                HSInfo[nIndex].tValue = FToFix(fValue) ^ nConvertValue;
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

        private int FToFix(float fValue)
        {
            // Scales by 2^16 and truncates toward zero: 1.5f gives 98304, -1.5f gives -98304, and
            // any value smaller in size than 1/65536 gives 0.
            return (int)(fValue * 65536.0f);
        }

        private float FixToF(int nValue)
        {
            // Inverse of FToFix: 98304 gives 1.5f.
            return nValue / 65536.0f;
        }

        private void OnDestroy()
        {
            // After this HSInfo is null, so any later AddValue or SetValue call throws
            // NullReferenceException.
            HSInfo.Clear();
            HSInfo = null;
        }

        private void SendResponseMessage(string methodString, params object[] parameters)
        {
            // The set keeps each GameObject once, even when it carries several MonoBehaviours, so
            // each object receives one message.
            System.Collections.Generic.HashSet<GameObject> hashObjs = new System.Collections.Generic.HashSet<GameObject>();
            foreach (Component comp in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                hashObjs.Add(comp.gameObject);
            }

            foreach (GameObject oj in hashObjs)
            {
                if (parameters != null && parameters.Length == 1)
                {
                    // A single argument is passed unwrapped; any other count, including none or a
                    // null array, is sent as the array itself, and DontRequireReceiver lets
                    // objects without a matching method be skipped without an error.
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
