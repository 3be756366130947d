/*
 * Shows a popup for entering a network nickname on the title screen, marking the title manager as
 * showing a popup before a staged intro. OK stores the label text as the nickname, starts the
 * server connection and fades to the lobby scene. Cancel reverses the tweens, clears the flag and
 * destroys the popup. Both handlers first disable the input and both button colliders, so only one
 * press is handled.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SNickNameSetPopupPrefab : MonoBehaviour
{
	#region[Value]
	[Header("Tween")]
	public TweenAlpha					pFadeTAlpha;
	public TweenAlpha					pBackTAlpha;
	public TweenAlpha					pTitleTAlpha;
	public TweenAlpha					pCursorTAlpha;
	public TweenAlpha					pLineTAlpha;
	public TweenAlpha					pTextTAlpha;
	public TweenAlpha					pOkTAlpha;
	public TweenAlpha					pCancelTAlpha;

	[Header("Animation")]
	public Animation					pBackAnimation;
	public Animation					pUnderLineAnimation;
	public Animation					pTitleAnimation;
	public Animation					pCursorAnimation;

	[Header("ETC")]
	public BoxCollider					pOkCol;
	public BoxCollider					pCancelCol;
	public BoxCollider					pInputCol;
	public UIInput						pInput;
	public UILabel						pLabel;
	#endregion
	#region[Function]
	void Start()
	{
		MMultiplexSingletonScene<STitleSceneMng>.I.bIsPopupOnTitle	=	true;
		StartCoroutine(OpenNickNameSetPopupPrefab());
	}

	/// <summary>
	/// Steps are cumulative: the fade starts on the next frame, the back at 0.4 s and the underline
	/// at 0.8 s. Title, cursor and text follow at 1.15 s, OK and Cancel at 1.45 s, input at 1.55 s
	/// and the button colliders at 1.85 s.
	/// </summary>
	IEnumerator OpenNickNameSetPopupPrefab()
	{
		yield return null;
		pFadeTAlpha.PlayForward();

		yield return new WaitForSeconds(0.4f);
		pBackAnimation.Play();

		yield return new WaitForSeconds(0.4f);
		pUnderLineAnimation.Play();

		yield return new WaitForSeconds(0.35f);
		pTitleTAlpha.PlayForward();

		pCursorTAlpha.PlayForward();
		pTextTAlpha.PlayForward();

		yield return new WaitForSeconds(0.3f);
		pOkTAlpha.PlayForward();
		pCancelTAlpha.PlayForward();

		yield return new WaitForSeconds(0.1f);
		pInput.enabled			=	true;
		pInputCol.enabled		=	true;
		pTitleAnimation.Play();
		pCursorAnimation.Play();

		// 버튼 영역은 최종 위치까지 늘어난 이후에 나타나도록 한다.
		yield return new WaitForSeconds(0.3f);

		pOkCol.enabled			=	true;
		pCancelCol.enabled		=	true;
	}

	public void OnOkReleaseEvent()
	{
		pInput.enabled			=	false;
		pInputCol.enabled		=	false;
		pOkCol.enabled			=	false;
		pCancelCol.enabled		=	false;

		SNetworkPlayInfoMng.I.sNetworkNickName	=	pLabel.text;
		SNetworkPlayInfoMng.I.ConnectPhotonServer();
		StartCoroutine(CorOnOkReleaseEvent());
	}

	IEnumerator CorOnOkReleaseEvent()
	{
		// The screen fade and the music fade both take 0.7 s, matching the wait before the lobby
		// scene loads.
		HSingleton<SFadePrefabMng>.I.FadeOut(0.7f, true, true, 0f, 1f);
		HSingleton<SAudioControlMng>.I.LerpBGMVolume(1f, 0f, 0.7f);
		yield return new WaitForSeconds(0.7f);
		HSingleton<HEtcMng>.I.LoadLevelAsync("5_MultiLobbyScene");
	}

	public void OnCancelReleaseEvent()
	{
		pInput.enabled			=	false;
		pInputCol.enabled		=	false;
		pOkCol.enabled			=	false;
		pCancelCol.enabled		=	false;

		StartCoroutine(CorOnCancelReleaseEvent());
	}

	IEnumerator CorOnCancelReleaseEvent()
	{
		yield return null;
		pFadeTAlpha.PlayReverse();
		pBackTAlpha.PlayReverse();
		pTitleTAlpha.PlayReverse();
		pLineTAlpha.PlayReverse();
		pCursorTAlpha.PlayReverse();
		pTextTAlpha.PlayReverse();
		pOkTAlpha.PlayReverse();
		pCancelTAlpha.PlayReverse();

		// The 0.65 s wait lets the reversed tweens play out before the flag is cleared and the
		// object is destroyed.
		yield return new WaitForSeconds(0.65f);
		MMultiplexSingletonScene<STitleSceneMng>.I.bIsPopupOnTitle	=	false;
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		pFadeTAlpha			=	null;
		pBackTAlpha			=	null;
		pTitleTAlpha		=	null;
		pCursorTAlpha		=	null;
		pLineTAlpha			=	null;
		pTextTAlpha			=	null;
		pOkTAlpha			=	null;
		pCancelTAlpha		=	null;

		pBackAnimation		=	null;
		pUnderLineAnimation	=	null;
		pTitleAnimation		=	null;
		pCursorAnimation	=	null;

		pOkCol				=	null;
		pCancelCol			=	null;
		pInputCol			=	null;

		pInput				=	null;
		pLabel				=	null;
	}
	#endregion
}
