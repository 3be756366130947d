using UnityEngine;

namespace MBelvotecLibrary
{
	[System.Serializable]
	public abstract class HState : MonoBehaviour
	{
		public HState PreScene = null;
		
		
		public abstract void Enter(params object[] oParams);//구현, (상속받은 놈) 구현 oParams 파라미터로 어떤값이든 받겠다/구문
		public abstract void Execute();//상동.
		public abstract void Exit();//상동.

		protected HState() {

		}
	}
}
