using UnityEngine;
using MBelvotecLibrary;

public class STitleSceneMng : MMultiplexSingletonScene<STitleSceneMng>
{
	#region[Value]
	public bool				bIsPopupOnTitle;
	#endregion
	#region[Function]
	void Awake()
	{
		// State keys come from each state's class name, so ChangeState strings must match class
		// names; a duplicate class throws on Add.
		cStateList				=	new System.Collections.Generic.Dictionary<string, HState>();
		for(int i = 0; i < StateList.Count; i++)
			cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
	}

	void Start()
	{
		HSingleton<SGooglePlayGameServiceMng>.I.ClearAchievements("ACHIEVEMENT_ID_PLACEHOLDER");
		HSingleton<SAdMobMng>.I.ShowTitleBanner(true);

		// 타이틀로 올 때, 프리팹매니저가 소유한 프리팹을 모두 제거한다.
		HSingleton<HPrefabMng>.I.DestroyPrefabs();

		ChangeState("STitleScene");
	}
	#endregion
}
