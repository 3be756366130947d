/*
 * Checks the masked stores HUserInts and HUserFloats, together with their SendResponseMessage
 * broadcast. Values are stored XORed with the key given to the constructor unless the second
 * argument is true, and reads undo the mask. SetValue writes only to indexes that already exist.
 * The float store keeps each value in an int list as 16.16 fixed point before masking it, and the
 * broadcast test checks which components receive a named message.
 */
using System.Collections.Generic;
using TalsaRa;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TalsaRaTests : EngineTest
	{
		[Fact]
		public void MaskedIntStore_ReadsBackMaskedValuesAndRefusesOutOfRange()
		{
			HUserInts pStore = new HUserInts(36882, false);
			pStore.AddValue(5);
			pStore.AddValue(-7);
			Assert.True(pStore.SetValue(1, 42));

			Assert.Equal(5, pStore.GetValue(0));
			Assert.Equal(42, pStore.GetValue(1));
			// The stored field holds the value XORed with the key, not the value itself.
			Assert.Equal(5 ^ 36882, pStore.HSInfo[0].tValue);

			// Index 2 is one past the end and -1 is below the start; both return false and leave
			// the list and its values unchanged.
			Assert.False(pStore.SetValue(2, 9));
			Assert.False(pStore.SetValue(-1, 9));
			Assert.Equal(2, pStore.HSInfo.Count);
			Assert.Equal(42, pStore.GetValue(1));

			// With the second argument set to true, the value is stored unmasked.
			HUserInts pDebugStore = new HUserInts(36882, true);
			pDebugStore.AddValue(5);
			Assert.Equal(5, pDebugStore.HSInfo[0].tValue);
			Assert.Equal(5, pDebugStore.GetValue(0));
		}

		[Fact]
		public void MaskedFloatStore_KeepsSixteenDotSixteenFixedPointMasked()
		{
			HUserFloats pStore = new HUserFloats(1234, false);
			pStore.AddValue(1.5f);
			pStore.AddValue(0f);
			Assert.True(pStore.SetValue(1, -2.25f));
			Assert.False(pStore.SetValue(2, 1f));

			List<HUserSecurity<int>> pInfoList = GetField<List<HUserSecurity<int>>>(pStore, "HSInfo");
			Assert.Equal(2, pInfoList.Count);
			// 1.5 times 65536 is 98304 and -2.25 times 65536 is -147456, the 16.16 forms before
			// masking.
			Assert.Equal(98304, pInfoList[0].tValue ^ 1234);
			Assert.Equal(-147456, pInfoList[1].tValue ^ 1234);

			// An added value's check holds the value, as the one SetValue builds for it.
			int nAddedCompare = pInfoList[0].tCompare;
			Assert.True(pStore.SetValue(0, 1.5f));
			Assert.Equal(nAddedCompare, pInfoList[0].tCompare);
		}

		private class Receiver : MonoBehaviour
		{
			public readonly List<object> pReceivedList = new List<object>();
			/// <summary>
			/// This method is private and takes one object, so the broadcast has to reach
			/// non-public methods; a two-argument send arrives as one object array.
			/// </summary>
			private void Ping(object pValue) { pReceivedList.Add(pValue); }
		}

		private class OtherReceiver : MonoBehaviour
		{
			public int nCount;
			public void Ping() { nCount++; }
		}

		[Fact]
		public void SendResponseMessage_ReachesEveryScriptOfEveryActiveObjectOnly()
		{
			GameObject pFirst = new GameObject("First");
			Receiver pFirstReceiver = pFirst.AddComponent<Receiver>();
			OtherReceiver pOther = pFirst.AddComponent<OtherReceiver>();
			Receiver pSecond = new GameObject("Second").AddComponent<Receiver>();
			GameObject pHidden = new GameObject("Hidden");
			Receiver pHiddenReceiver = pHidden.AddComponent<Receiver>();
			pHidden.SetActive(false);
			// A component without a Ping method must not cause an error or exception in the log.
			new GameObject("Silent").AddComponent<MonoBehaviourWithoutPing>();

			HUserInts pSender = new HUserInts(1);
			pSender.SendResponseMessage("Ping", 7);
			pSender.SendResponseMessage("Ping", 1, 2);

			Assert.Equal(new object[] { 7, new object[] { 1, 2 } }, pFirstReceiver.pReceivedList);
			Assert.Equal(2, pSecond.pReceivedList.Count);
			Assert.Equal(2, pOther.nCount);
			// The script on the inactive object receives nothing.
			Assert.Empty(pHiddenReceiver.pReceivedList);
			Assert.DoesNotContain(EngineHost.pLogList, sLine => sLine.StartsWith("[Error]") || sLine.StartsWith("[Exception]"));
		}

		private class MonoBehaviourWithoutPing : MonoBehaviour
		{
		}
	}
}
