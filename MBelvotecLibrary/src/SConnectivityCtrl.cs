/*
 * Polls a web address in a repeating coroutine to track whether the connection is up. Each result
 * goes to ConnectChanged as a flag, a message or response body, and whether the state differs from
 * the previous report. tryWebConnect waits half of fConnDelay, then requests sConnectionDomain
 * while WebConnectionTimeout watches the same request. It then reports, waits the other half and
 * starts itself again. The two coroutines share bDisposeCheck, so a timed-out request is reported
 * once.
 */
using UnityEngine;
using System;
using System.Collections;


namespace MBelvotecLibrary
{
	public class SConnectivityCtrl : MonoBehaviour 
	{

		
		[SerializeField]
		private 	float fConnDelay = 4.0F;
		[SerializeField]
		private 	float fTimeoutTime = 2.0F;
			

				[SerializeField]
		private		string	sConnectionDomain			="";
		
		[HideInInspector]
		public 		bool	bLastConnect				= false;
		[HideInInspector]
		public 		bool	bBeforeConnect				= false;	
		/// <summary>
		/// The setter shifts the old value into bBeforeConnect, so StateChanged compares the last
		/// two reports; true followed by false makes it return true.
		/// </summary>
		public		bool	LastConnect
		{
			set {
				bBeforeConnect	= bLastConnect;
				bLastConnect 	= value;
			}
			get {
				return bLastConnect;
			}
		}	

		public bool StateChanged()
		{
			return ((bLastConnect == bBeforeConnect) ? false : true);
		}

		[HideInInspector]
		public Action<bool,string,bool> ConnectChanged;   
		
		
		[HideInInspector]
		public bool bDisposeCheck   = false;


		void OnDisable()
		{
			StopWebConnect();
		}



		/// <summary>
		/// Each call starts another polling loop; StopWebConnect, also run from OnDisable, stops
		/// all of them along with any pending timeout.
		/// </summary>
		public void StartWebConnect()
		{
			StartCoroutine(tryWebConnect());
		}
		
		public void StopWebConnect()
		{
			StopAllCoroutines();
		}

		
		IEnumerator tryWebConnect()
		{
			yield return new WaitForSeconds( (fConnDelay / 2.0f) );

			WWW WebConnection= new WWW(sConnectionDomain);
			StartCoroutine(WebConnectionTimeout( WebConnection , fTimeoutTime ));
			yield return WebConnection;
			
			StopCoroutine("WebConnectionTimeout");

			// bDisposeCheck is set by the timeout coroutine; when true the timeout has already
			// reported and the request is disposed, so nothing is reported here.
			if(!bDisposeCheck)
			{
				if (!string.IsNullOrEmpty(WebConnection.error))
				{
					//Error
					LastConnect   = false;
					if(ConnectChanged != null)
						ConnectChanged(false , string.Concat("Connection Error:",WebConnection.error,".. [SConnectivityCtrl/tryWebConnect]") ,  StateChanged() );

				}
				else{
					if(WebConnection.isDone)
					{
						LastConnect   = true;
						
						if(ConnectChanged != null)
							ConnectChanged(true , WebConnection.text , StateChanged());
						
					}
					else{
						//Error
						LastConnect = false;
						if(ConnectChanged != null)
							ConnectChanged(false , "Missing error.. [SConnectivityCtrl/tryWebConnect]",  StateChanged());
					}
				}
			}
			
			yield return new WaitForSeconds( (fConnDelay / 2.0f) );
			
			if(!bDisposeCheck)
				WebConnection.Dispose();
			// Restarting the coroutine keeps polling going until it is stopped; one cycle takes
			// fConnDelay plus the request time.
			StartCoroutine(tryWebConnect());
		}
		
		
		// Network connection timeout
		IEnumerator WebConnectionTimeout(WWW WebConnection , float _fTimeoutTime)
		{
			if(WebConnection != null)
			{
				// Real time since startup ignores Time.timeScale, so the timeout still elapses
				// while the game is paused.
				float fStartTime = Time.realtimeSinceStartup;
				bDisposeCheck	 = false;
				
				while(!WebConnection.isDone)
				{
					if(fStartTime + _fTimeoutTime < Time.realtimeSinceStartup)
					{
						WebConnection.Dispose();
						Debug.Log("Dispose");
						bDisposeCheck = true;
						
						LastConnect   = false;
						if(ConnectChanged != null)
							ConnectChanged(false , string.Concat("Timeout.. ", fTimeoutTime," seconds.. [SConnectivityCtrl/tryNetworkConnection]") , StateChanged());
						
						yield break;
					}		
					yield return null;
				}
				
			}
		}//~WebConnectionTimeout
		
		
		
		/// <summary>
		/// Lets outside code push a connection result through the same setter and callback the poll
		/// uses, so StateChanged stays accurate.
		/// </summary>
		public void RefreshConnectState(bool bConnected , string sMessage)
		{
			LastConnect = bConnected;	
			if(ConnectChanged != null)
				ConnectChanged(bConnected , sMessage ,  StateChanged());
		}
		
		
		/// <summary>
		/// Reachability only tells whether a network route exists, not whether the host answers;
		/// any value but NotReachable counts as connected.
		/// </summary>
		public void CheckConnectState()
		{
			LastConnect = ((Application.internetReachability == NetworkReachability.NotReachable) ? false : true);
			if(ConnectChanged != null)
			{
				ConnectChanged(bLastConnect , "Forced connect state by CheckConnectState..", StateChanged());
			}	
		}

	}
}
