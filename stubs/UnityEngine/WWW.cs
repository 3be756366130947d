// Stand-in for the Unity engine's web request (UnityEngine.WWW), not the engine itself: a real
// HTTP GET on a background task; a coroutine that yields it resumes once it is done.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient pClient = new HttpClient(new HttpClientHandler { UseProxy = false });
		private readonly CancellationTokenSource pCancel = new CancellationTokenSource();
		private volatile bool bDone;
		private volatile string sError;
		private volatile string sText = string.Empty;

		public WWW(string sUrl)
		{
			Task.Run(() => Get(sUrl));
		}

		private async Task Get(string sUrl)
		{
			try
			{
				using (HttpResponseMessage pResponse = await pClient.GetAsync(sUrl, pCancel.Token))
				{
					string sBody = await pResponse.Content.ReadAsStringAsync(pCancel.Token);
					if (pResponse.IsSuccessStatusCode)
						sText = sBody;
					else
						sError = (int)pResponse.StatusCode + " " + pResponse.ReasonPhrase;
				}
			}
			catch (Exception pException)
			{
				sError = pException.Message;
			}
			bDone = true;
		}

		public bool isDone { get { return bDone; } }
		public string error { get { return bDone ? sError : null; } }
		public string text { get { return bDone ? sText : string.Empty; } }

		/// <summary>
		/// Aborts the request; it counts as done from then on.
		/// </summary>
		public void Dispose()
		{
			pCancel.Cancel();
			sError = "Aborted";
			bDone = true;
		}
	}
}
