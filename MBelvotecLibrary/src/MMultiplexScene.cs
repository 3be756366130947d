using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MBelvotecLibrary
{
    /// <summary>
    /// 멀티플렉스 씬 관리 클래스.
    /// </summary>
    public class MMultiplexScene : MonoBehaviour
    {
        #region GÖR.
        /// MULTI-SCENE
        ///==================================================================================
        //- MULTI SCENE
        [SerializeField]
        private List<HState> CurrentList = null;
		[SerializeField]
		private List<List<HState>> CurrentPrevList = null;
		private int nCurrentPrev = 0;
		public int nCurrentPrevMax = 3;
		public List<HState> StateList = null;
        protected Dictionary<string, HState> cStateList = null;

        private bool bSameChking = false;
		public MMultiplexScene()
		{
			CurrentList = new List<HState>();
			CurrentPrevList = new List<List<HState>>(nCurrentPrevMax);
		}

		///CurrentState 실행 --- UnityEngine.Monobehaviour 을 상시 탑재한다.
		public void Update()
		{
            //Update문에서 실행.
            //for문으로 실행.
            //CurrentState.
            HState[] StateArr = CurrentList.ToArray();
            foreach (HState State in StateArr)
                State.Execute();
        }

		/// <summary>
		/// 현재 스크립트를 교체한다.
		/// - _sAddStateName 대입시 string_• 자동형변환
		/// - _bSameState --> 현재 화면 중복 호출 방지
		/// </summary>
		public void ChangeState(string _sAddStateName, bool _bSameState = false, params object[] _oParams)
        {

            HState NewState = null;
            bSameChking = _bSameState;

            if (null == cStateList)
            {
                Debug.Log(_sAddStateName + "<--- cSceneList is NULL [ChangeScene()/HRootScene.cs]");
                return;
            }

            if (cStateList.ContainsKey(_sAddStateName))
            {
                NewState = cStateList[_sAddStateName];
            }
            else
            {
                Debug.Log(_sAddStateName + "==>NoScene");
                return;
            }
            //해당 스테이트 없으면 null

            if (NewState == null)
                return;

            //[input] : bSameChking => 중복씬 체크
            if (!bSameChking && CurrentList.Contains(NewState))
                return;

            if (CurrentList.Count < 1 && !CurrentList.Contains(NewState))
            {
                CurrentList.Add(NewState);
            }
            else
            {
                //PrevScene Queue 실행.
                CurrentPrevList.Add(new List<HState>(this.CurrentList));
                QueueSort();

                CurrentList[0].Exit();
                CurrentList[0] = NewState;
            }

            CurrentList[0].Enter(_oParams);
        }

        /// <summary>
        /// StateList는 등록순으로 번호 지정.
        /// - int jug[] = {0, 1, 2, 3, 4, 5, 6, 7};
        ///    5	"수학"
        ///    6	"국어"
        ///    3	"컴퓨터"
        ///    4	"전자"
        ///    2	"자동조절"
        ///    0	"한글"
        ///    1	"ppt"
        /// - input : StateList에 순위 먼저 등록.(ex.수학 등록시 숫자 5에서 위로 생성. 지금 들어가는 수학에 5는 6+ 임.)
		/// - _bsameState --> 현재 화면 중복 표출 방지
        /// </summary>
        public void ChangeState(int _nSceneNum, bool _bSameCheck = false, params object[] _oParams)
        {
            HState NewState = null;
            if (StateList.Count <= _nSceneNum)
            {
                Debug.Log("NoScene");
                return;
            }

            NewState = StateList[_nSceneNum];

            if (NewState == null)
            {
                Debug.Log("NoScene");
                return;
            }

            //[input] : bSameChking => 중복씬 체크
            if (!_bSameCheck && CurrentList.Contains(NewState))
                return;

            if (NewState != null)
            {

                if (CurrentList.Count < 1 && !CurrentList.Contains(NewState))
                {
                    CurrentList.Add(NewState);
                }
                else
                {
                    //PrevScene Queue 실행.
                    CurrentPrevList.Add(new List<HState>(CurrentList));
                    QueueSort();

                    CurrentList[0].Exit();
                    CurrentList[0] = NewState;
                }

                CurrentList[0].Enter(_oParams);
            }
        }



        /// <summary>
        /// 추가, 동시에 호출된 List 순서로 번호 지정.
        /// - int jug[] = {0, 1, 2, 3, 4, 5, 6, 7};
        ///    5	"수학"
        ///    6	"국어"
        ///    3	"컴퓨터"
        ///    4	"전자"
        ///    2	"자동조절"
        ///    0	"한글" ---(Add 우선 호출)
        ///    1	"ppt" ---(Add 2번 호출)
        ///    🙄컴퓨터 씬 추가(AddState("컴퓨터"))시 0,1,컴퓨터.
        /// --- Input ---
        /// - CurrentList 0번에 현재 Scene이 등록된 상태에서 호출.
        /// - _bsameState --> 현재 화면 중복 표출 방지
        /// </summary>
        public void AddState(string _sAddStateName, bool _bSameState = false, params object[] _oParams)
		{
            if (CurrentList.Count < 1)
            {
                Debug.Log("Not CurrentList < 1 !");
                return;
            }
            

			HState NewState = null;
            bSameChking = _bSameState;
            if (null == cStateList)
            {
                Debug.Log(_sAddStateName + "<--- cSceneList is NULL [ChangeScene()/HRootScene.cs]");
                return;
            }

            if (cStateList.ContainsKey(_sAddStateName))
            {
                NewState = cStateList[_sAddStateName];
            }
            else
            {
                Debug.Log(_sAddStateName + "==>NoScene");
                return;
            }

            if (NewState == null)
				return;

			//[input] : bSameChking => 중복씬 체크
			if (!bSameChking && CurrentList.Contains(NewState))
                return; 

			if (CurrentPrevList.Count > 0)
			{
                if(!bSameChking)
                {
                    //PrevScene Queue 실행.
                    this.CurrentPrevList.Add(new List<HState>(this.CurrentList));
				    QueueSort();
				    CurrentPrevList[nCurrentPrev - 1] = new List<HState>(CurrentList);
                }
			}
            else
            {
                if (!bSameChking)
                {
                    this.CurrentPrevList.Add(new List<HState>(this.CurrentList));
                    QueueSort();
                }
            }

            //밀림 방지.
            if(!CurrentList.Contains(NewState))
                CurrentList.Add(NewState);

            CurrentList[CurrentList.IndexOf(NewState)].Enter(_oParams);
		}


        /// <summary>
        /// State Clear
        /// </summary>
        public void SubState(string _sSubSceneName)
        {
            if (CurrentList.Contains(cStateList[_sSubSceneName]))
            {
                CurrentList[CurrentList.IndexOf(cStateList[_sSubSceneName])].Exit();
                CurrentList.Remove(cStateList[_sSubSceneName]);
                if (nCurrentPrev > 0)
                    CurrentPrevList.RemoveAt(--nCurrentPrev);
            }
        }

        public void AllSubState()
        {
            while (CurrentList.Count > 1)
            {
                CurrentList[1].Exit();
                CurrentList.Remove(CurrentList[1]);
                if (nCurrentPrev > 0)
                    CurrentPrevList.RemoveAt(--nCurrentPrev);
            }
        }

        /// <summary>
        /// 현재 씬 최대 = 3개, 배열 삭제 기준 제작.
        /// </summary>
        private void QueueSort()
		{
			if(nCurrentPrev >= nCurrentPrevMax)
			{
				CurrentPrevList.RemoveAt(0);
				return;
			}

			++nCurrentPrev;
		}
		/// <summary>
		/// 현재 핸들의 State 를 돌려준다.
		/// </summary>
		public List<HState> GetCurrentState()
		{
			return CurrentList;
		}
		/// <summary>
		/// 이전 핸들의 State 를 돌려준다.
		/// 최대 3개.
		/// </summary>
		public List<HState> GetPrevState(int _nPrevValue)
		{
			if (_nPrevValue >= 0 && _nPrevValue < CurrentPrevList.Count)
				return CurrentPrevList[_nPrevValue];

			return null;
		}

		public string GetClassName(string _sName)
		{
			if(null != _sName)
			{
				string sReturnName = _sName;
				int nScriptStartIndex = _sName.IndexOf("(");
				int nScriptEndIndex = _sName.IndexOf(")");

				if ( nScriptStartIndex != -1 &&
					 nScriptEndIndex != -1   )
				{
					sReturnName = _sName.Substring( nScriptStartIndex + 1, nScriptEndIndex - nScriptStartIndex - 1);

					if(sReturnName == "Clone")
					{
						string sPrefabStateName = _sName.Substring(0, nScriptStartIndex);
						string sPrefabScriyptName = _sName.Substring(nScriptStartIndex + 7);
						string sName = sPrefabStateName + sPrefabScriyptName ;

						nScriptStartIndex = sName.IndexOf("(");
						nScriptEndIndex = sName.IndexOf(")");
						sReturnName = sName;
						if (nScriptStartIndex != -1 && nScriptEndIndex != -1)
							sReturnName = sName.Substring( nScriptStartIndex + 1, nScriptEndIndex - nScriptStartIndex - 1) ;
					}
				}

				//네임스페이스는 제외.[StateName.MSceneName]
				int nNameSpaceStartIndex = sReturnName.LastIndexOf(".");
				if(nNameSpaceStartIndex != -1)
				{
					sReturnName = sReturnName.Substring(nNameSpaceStartIndex + 1);
				}

				return sReturnName;
			}

			return string.Empty;
		}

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
        #endregion

        #region MAIN
        //====================
        //- MAIN
        //====================
        #endregion
    }
}
