/*
 * Runs a set of HState objects as a stack-like state machine on a scene MonoBehaviour, reached
 * through a static instance that is looked up when first needed. CurrentList holds the active
 * states. Index 0 is the base state that ChangeState swaps out, and AddState stacks extra states
 * behind it, which SubState and AllSubState remove. Before a change that records history, a copy
 * of CurrentList goes into CurrentPrevList, and QueueSort caps that history at nCurrentPrevMax
 * entries. Update calls Execute on every active state once per frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MBelvotecLibrary
{
	public class MMultiplexSingletonScene<T> : MonoBehaviour
		where T : MonoBehaviour
	{
		private static T m_Instance = null;
		public static T I
		{
			get
			{
				if( null == m_Instance )
				{
					m_Instance = FindObjectOfType(typeof(T)) as T;

					if ( null == m_Instance )
					{
						Debug.Log("Fail to get Manager Instance" + typeof(T).ToString());
						return null;
					}
				}
				
				return m_Instance;
			}
		}
		
		[SerializeField]
		List<HState> CurrentList;
		[SerializeField]
		List<List<HState>> CurrentPrevList;
		int nCurrentPrev;
		public int nCurrentPrevMax = 3;

		public List<HState> StateList;
		protected Dictionary<string, HState> cStateList;

		bool bSameChking;

		/// <summary>
		/// Field initializers run before this body, so the capacity passed is nCurrentPrevMax's
		/// initial 3; capacity does not limit the history, QueueSort does.
		/// </summary>
		public MMultiplexSingletonScene()
		{
			CurrentList = new List<HState>();
			CurrentPrevList = new List<List<HState>>(nCurrentPrevMax);
		}

		public void Update()
		{
			// Iterating a snapshot lets an Execute call ChangeState, AddState or SubState without
			// altering the list being enumerated, which would throw.
			foreach (HState stateoutput in CurrentList.ToArray())
			{
				stateoutput.Execute();
			}
		}

		/// <summary>
		/// Nothing in this class fills cStateList, so it must be populated before this is called.
		/// With an empty CurrentList the state becomes the base; otherwise the current set is saved
		/// to history, the old base gets Exit, and the new state takes index 0 while stacked states
		/// stay. Passing true for _bSameState lets an already active state be entered again.
		/// </summary>
		public void ChangeState(string _sAddStateName, bool _bSameState = false, params object[] _oParams)
		{
			HState ChangedState = null;
			bSameChking = _bSameState;

			if( cStateList == null )
			{
				Debug.Log(_sAddStateName + "<--- cSceneList is NULL [ChangeScene()/HRootScene.cs]");
				return;
			}

			if(cStateList.ContainsKey(_sAddStateName))
			{
				ChangedState = cStateList[_sAddStateName];		
			}
			else
			{	
				Debug.Log(_sAddStateName + "==>NoScene");
				return;
			}
			if( ChangedState == null)
				return;  
			
			if(!bSameChking)
			{
				if(CurrentList.Contains(ChangedState))
				{
					return;
				}
			}
			
			// Only a change into an empty list adds an entry; every later change replaces index 0.
			if(CurrentList.Count < 1)
			{
				if(!CurrentList.Contains(ChangedState))
					CurrentList.Add(ChangedState);
			}
			else
			{
				// History keeps a copy, so later edits of the current set leave it as it was.
				CurrentPrevList.Add(new List<HState>(CurrentList));
				QueueSort();
				CurrentList[0].Exit();
				CurrentList[0] = ChangedState;
			}

			// Enter runs after the old base's Exit, so the new state starts only once the old one
			// has finished.
			CurrentList[0].Enter(_oParams);
		}

		/// <summary>
		/// Follows the same flow as the name overload, but picks the state by its position in
		/// StateList and leaves bSameChking untouched.
		/// </summary>
		public void ChangeState(int _nSceneNum, bool _bSameCheck = false, params object[] _oParams)
		{
			HState ChangedState = null; 

			if (StateList.Count <= _nSceneNum)
			{
				Debug.Log("NoScene");
				return;
			}
			else
				ChangedState = StateList[_nSceneNum];
		
			if (ChangedState == null)
			{
				Debug.Log("NoScene");
				return;
			}
			else if(!_bSameCheck)
			{
				if(CurrentList.Contains(ChangedState))
				{
					return;
				}
			}
			
			if (ChangedState != null)
			{
				if(CurrentList.Count < 1)
				{
					if(!CurrentList.Contains(ChangedState))
						CurrentList.Add(ChangedState);
				}
				else
				{
					CurrentPrevList.Add(new List<HState>(CurrentList));
					QueueSort();
					CurrentList[0].Exit();
					CurrentList[0] = ChangedState;
				}

				CurrentList[0].Enter(_oParams);
			}
		}

		/// <summary>
		/// Stacks a state behind the base and needs at least one active state. Unless _bSameState
		/// is true, the set as it was before the addition goes to history. With _bSameState true
		/// and the state already active, it is not added twice, but Enter runs on it again.
		/// </summary>
		public void AddState(string _sAddStateName, bool _bSameState = false, params object[] _oParams)
		{
			if(CurrentList.Count < 1)
			{
				Debug.Log("Not CurrentList < 1 !");
				return;
			}

			HState AddState = null;

			bSameChking = _bSameState;

			if( cStateList == null )
			{
				Debug.Log(_sAddStateName + "<--- cSceneList is NULL [ChangeScene()/HRootScene.cs]");
				return;
			}
			
			if(cStateList.ContainsKey(_sAddStateName))
			{
				AddState = cStateList[_sAddStateName];		
			}
			else
			{	
				Debug.Log(_sAddStateName + "==>NoScene");
				return;
			}
			
			if( AddState == null)
				return;  
			
			if(!bSameChking)
			{
				if(CurrentList.Contains(AddState))
				{
					return;
				}
			}

			if(CurrentPrevList.Count > 0)
			{
				if(!bSameChking)
				{
					CurrentPrevList.Add(new List<HState>(CurrentList));
					QueueSort();
					// nCurrentPrev counts the history entries, so this is the one just added.
					CurrentPrevList[nCurrentPrev - 1] = new List<HState>(CurrentList);
				}					   
			}
			else
			{
				if(!bSameChking)
				{
					CurrentPrevList.Add(new List<HState>(CurrentList));
					QueueSort();
				}
			}

			// This is skipped when an active state is re-entered, so the list gains no duplicates
			// here.
			if(!CurrentList.Contains(AddState))
			   	CurrentList.Add(AddState);

			CurrentList[CurrentList.IndexOf(AddState)].Enter(_oParams);

		}

		/// <summary>
		/// An unknown name throws KeyNotFoundException from the dictionary indexer; a known name
		/// that is not active does nothing.
		/// </summary>
		public void SubState(string _sSubSceneName)
		{
			if (CurrentList.Contains(cStateList[_sSubSceneName]))
			{
				CurrentList[CurrentList.IndexOf(cStateList[_sSubSceneName])].Exit();
				CurrentList.Remove(cStateList[_sSubSceneName]);
				// Drops the newest history entry with the counter, so the two stay in step.
				if(nCurrentPrev > 0)
					CurrentPrevList.RemoveAt(--nCurrentPrev);
			}
		}

		/// <summary>
		/// Exits every stacked state from index 1 onward and keeps only the base, dropping one
		/// history entry per removed state while any remain.
		/// </summary>
		public void AllSubState()
		{
			while (CurrentList.Count > 1)
			{
				CurrentList[1].Exit();
				CurrentList.Remove(CurrentList[1]);
				if(nCurrentPrev > 0)
					CurrentPrevList.RemoveAt(--nCurrentPrev);
			}
		}

		/// <summary>
		/// Runs right after each history Add to keep nCurrentPrev and the list size in step. With
		/// nCurrentPrevMax 3, a fourth Add makes four entries, the counter stays 3, and RemoveAt(0)
		/// brings the list back to three.
		/// </summary>
		void QueueSort()
		{  
			// Once the history is full, its oldest entry is dropped.
			if(nCurrentPrev >= nCurrentPrevMax)
			{
				CurrentPrevList.RemoveAt(0);
			}
			else
			{
				nCurrentPrev++;
			}		 
		}	

		/// <summary>
		/// Returns the live list rather than a copy, so a caller's edits change the active states
		/// directly.
		/// </summary>
		public List<HState> GetCurrentState()
		{
			return CurrentList;
		}

		/// <summary>
		/// Index 0 is the oldest saved set and the highest valid index is the newest; any index out
		/// of range gives null instead of throwing.
		/// </summary>
		public List<HState> GetPrevState(int _nPrevValue)
		{
			if(_nPrevValue >= 0 && _nPrevValue < nCurrentPrevMax && _nPrevValue < CurrentPrevList.Count)
				return CurrentPrevList[_nPrevValue];
			else
				return null;
		}

		/// <summary>
		/// If the name holds parentheses, the text inside them is used. When that text is Clone,
		/// the "(Clone)" part is cut out and the rest is parsed once more, and finally only the
		/// text after the last dot is kept. "Foo(Clone)" returns "Foo", "Root (Game.Menu)" returns
		/// "Menu", and null returns an empty string.
		/// </summary>
		public string GetClassName(string _sName)
		{
			if(_sName != null)
			{
				string sNameString = _sName;

				int nIndex = 0;
				int nIndex2 = 0;

				nIndex = _sName.IndexOf("(");
				nIndex2 = _sName.IndexOf(")");
				
				if (nIndex != -1 && nIndex2 != -1)
				{
					sNameString = _sName.Substring(nIndex + 1, nIndex2 - nIndex - 1);
				
					if (sNameString == "Clone")
					{	
						string sFirstPart = _sName.Substring(0, nIndex);
						// Adding 7 skips exactly the seven characters of "(Clone)".
						string sLastPart = _sName.Substring(nIndex + 7);
				
						string sRenameString = sFirstPart + sLastPart;
				
						nIndex = sRenameString.IndexOf("(");
						nIndex2 = sRenameString.IndexOf(")");
						
						sNameString = sRenameString;
						if (nIndex != -1 && nIndex2 != -1)
							sNameString = sRenameString.Substring(nIndex + 1, nIndex2 - nIndex - 1);
					}
				}	
				
				int nClassIndex = sNameString.LastIndexOf(".");
				if (nClassIndex != -1)
				{
					sNameString = sNameString.Substring(nClassIndex + 1);
				}
				
				return sNameString;
			}
			return string.Empty;
		}

		/// <summary>
		/// Clears and releases every collection so this component no longer references the state
		/// objects.
		/// </summary>
		void OnDestroy()
		{
			CurrentList.Clear();
			CurrentPrevList.Clear();
			StateList.Clear();
			cStateList.Clear();
			CurrentList = null;
			CurrentPrevList = null;
			StateList = null;
			cStateList = null;
		}
		
	}
}
