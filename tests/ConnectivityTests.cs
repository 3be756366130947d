/*
 * Tests SConnectivityCtrl against a loopback HTTP server started by Serve. The server's background
 * thread answers each request with the body "pong", with status 503 when bFailAnswer is set, or
 * not at all when bHoldAnswer is set. StartPolling builds the controller, sets its fields by
 * reflection and records each ConnectChanged call as "connected|changed|message". RunUntilReports
 * steps 1/60 s frames until enough reports arrive. Dispose closes the listener, which ends the
 * server's thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MBelvotecLibrary;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ConnectivityTests : EngineTest
	{
		private readonly HttpListener pListener = new HttpListener();
		private readonly List<string> pReportList = new List<string>();
		/// <summary>
		/// Written by the test thread and read by the listener thread on every request, hence
		/// volatile.
		/// </summary>
		private volatile bool bHoldAnswer;
		private volatile bool bFailAnswer;

		/// <summary>
		/// Binding port 0 lets the system pick an unused port, which is released again for the
		/// caller to use.
		/// </summary>
		private static int FreePort()
		{
			TcpListener pProbe = new TcpListener(IPAddress.Loopback, 0);
			pProbe.Start();
			int nPort = ((IPEndPoint)pProbe.LocalEndpoint).Port;
			pProbe.Stop();
			return nPort;
		}

		private string Serve()
		{
			string sUrl = "http://127.0.0.1:" + FreePort() + "/";
			pListener.Prefixes.Add(sUrl);
			pListener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext pContext = pListener.GetContext();
						// The request is left unanswered, so the client waits until the timeout
						// expected in the last test.
						if (bHoldAnswer)
							continue;
						if (bFailAnswer)
							pContext.Response.StatusCode = 503;
						byte[] pBody = Encoding.UTF8.GetBytes("pong");
						pContext.Response.OutputStream.Write(pBody, 0, pBody.Length);
						pContext.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			return sUrl;
		}

		private SConnectivityCtrl StartPolling(string sUrl, float fTimeoutTime = 30f)
		{
			SConnectivityCtrl pCtrl = new GameObject("SConnectivityCtrl").AddComponent<SConnectivityCtrl>();
			SetField(pCtrl, "sConnectionDomain", sUrl);
			SetField(pCtrl, "fConnDelay", 0.5f);
			SetField(pCtrl, "fTimeoutTime", fTimeoutTime);
			pCtrl.ConnectChanged = (bConnected, sMessage, bChanged) => pReportList.Add(bConnected + "|" + bChanged + "|" + sMessage);
			pCtrl.StartWebConnect();
			return pCtrl;
		}

		/// <summary>
		/// Frames of 1/60 s, each after a short real pause so that the request can answer; the
		/// long timeout leaves a slow answer the time it needs.
		/// </summary>
		private void RunUntilReports(int nCount, int nSleepMilliseconds)
		{
			// At most 6000 frames, 100 s of game time, stopping as soon as nCount reports are in.
			for (int i = 0; i < 6000 && pReportList.Count < nCount; i++)
			{
				Thread.Sleep(nSleepMilliseconds);
				EngineHost.Frame(1f / 60f);
			}
		}

		public override void Dispose()
		{
			pListener.Close();
			base.Dispose();
		}

		[Fact]
		public void Connectivity_ReportsConnectedWithTheBodyThenAnErrorAndTheStateChange()
		{
			SConnectivityCtrl pCtrl = StartPolling(Serve());
			RunUntilReports(1, 5);
			Assert.Equal("True|True|pong", pReportList[0]);
			Assert.True(pCtrl.LastConnect);

			bFailAnswer = true;
			RunUntilReports(2, 5);
			Assert.Equal("False|True|Connection Error:503 Service Unavailable.. [SConnectivityCtrl/tryWebConnect]", pReportList[1]);
			// A repeated failure reports again, this time with changed False.
			RunUntilReports(3, 5);
			Assert.StartsWith("False|False|Connection Error:503", pReportList[2]);

			pCtrl.StopWebConnect();
			// Three seconds of frames after stopping must bring no new report.
			for (int i = 0; i < 180; i++)
			{
				Thread.Sleep(5);
				EngineHost.Frame(1f / 60f);
			}
			Assert.Equal(3, pReportList.Count);
		}

		[Fact]
		public void Connectivity_ReportsAnErrorWhenNothingListens()
		{
			StartPolling("http://127.0.0.1:" + FreePort() + "/");
			RunUntilReports(1, 5);
			Assert.StartsWith("False|False|Connection Error:", pReportList[0]);
			Assert.DoesNotContain("Timeout", pReportList[0]);
		}

		[Fact]
		public void Connectivity_ReportsATimeoutWhenTheServerHoldsTheAnswer()
		{
			bHoldAnswer = true;
			StartPolling(Serve(), 2f);
			RunUntilReports(1, 0);
			Assert.Equal("False|False|Timeout.. 2 seconds.. [SConnectivityCtrl/tryNetworkConnection]", pReportList[0]);
			// With no real pause the frames run fast; realtimeSinceStartup, which only those
			// frames advance, must show that the report came just after 2 s.
			Assert.InRange(Time.realtimeSinceStartup, 2.2f, 2.4f);
			EngineHost.Run(1f);
			Assert.Single(pReportList);
		}
	}
}
