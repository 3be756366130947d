/*
 * Runs the logo scene as a state. Enter reads the shock-wave setting and starts a timed sequence:
 * it fades one logo in and out, plays a full-screen movie, shows and hides a second logo, then
 * loads the title scene. Execute spawns a shock wave at each press while that setting is on. Two
 * windows, flagged by bIsSkippableCI and bIsSkippable, let SkipCI or SkipSupport stop the sequence
 * and start a shorter coroutine that resumes at the next fade-out.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class SLogoScene : HState {

	public TweenAlpha	pSupportTAlpha;
	public TweenAlpha 	pDallaliaTAlpha;
	public bool 		bIsSkippable;
	public bool 		bIsSkippableCI;
	public bool			bShockWaveStatus;

	
	public override void Enter (params object[] oParams){
		// The setting is stored as an int, and any non-zero value turns the effect on.
		this.bShockWaveStatus	= System.Convert.ToBoolean(SSecurityPrefsMng.GetInt(SStaticData.Quality.ShockWaveOn));

		StartCoroutine(CorToTitleScene());
	}

	public override void Execute (){
		if(Input.GetMouseButtonDown(0) && this.bShockWaveStatus) {
			ShockWave.Get().StartIt(Input.mousePosition, true, 0.2f, 8.0f, 0.15f);
		}		
	}

	public override void Exit (){

	}

	

	private IEnumerator CorToTitleScene() {
		yield return new WaitForSeconds(0.4f);
		this.pDallaliaTAlpha.PlayForward();

		yield return new WaitForSeconds(0.8f);
		// The first skip window opens 0.4 + 0.8 = 1.2 s after Enter and lasts 3 s.
		this.bIsSkippableCI	= true;
		yield return new WaitForSeconds(3.0f);

		this.bIsSkippableCI	= false;
		this.pDallaliaTAlpha.PlayReverse();
		yield return new WaitForSeconds(1.1f);
		Handheld.PlayFullScreenMovie("Logo_Video.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
		yield return new WaitForSeconds(0.8f);
		this.pSupportTAlpha.PlayForward();

		yield return new WaitForSeconds(0.8f);
		// The second skip window opens 0.8 + 0.8 = 1.6 s after the movie call and also lasts 3 s.
		this.bIsSkippable	= true;
		yield return new WaitForSeconds(3.0f);

		this.bIsSkippable			= false;
		// The fade-out is shortened to 0.6 s before reversing, and the 1.1 s wait leaves it time
		// to finish.
		this.pSupportTAlpha.duration= 0.6f;
		this.pSupportTAlpha.PlayReverse();
		yield return new WaitForSeconds(1.1f);

		HSingleton<HEtcMng>.I.LoadLevelAsync("2_TitleScene");
	}



	private IEnumerator CorToTitleSceneSkippedCI() {
		this.pDallaliaTAlpha.PlayReverse();
		yield return new WaitForSeconds(1.1f);
		Handheld.PlayFullScreenMovie("Logo_Video.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
		yield return new WaitForSeconds(0.8f);
		this.pSupportTAlpha.PlayForward();

		yield return new WaitForSeconds(0.8f);
		this.bIsSkippable	= true;
		yield return new WaitForSeconds(3.0f);
		
		this.bIsSkippable			= false;
		this.pSupportTAlpha.duration= 0.6f;
		this.pSupportTAlpha.PlayReverse();
		yield return new WaitForSeconds(1.1f);
		
		HSingleton<HEtcMng>.I.LoadLevelAsync("2_TitleScene");
	}



	public void SkipCI() {
		if(!this.bIsSkippableCI)
			return;

		this.bIsSkippableCI	= false;
		// Stopping the main sequence keeps it from also fading and loading; the skipped version
		// repeats its later steps from the first fade-out.
		this.StopAllCoroutines();
		StartCoroutine(this.CorToTitleSceneSkippedCI());
	}



	public void SkipSupport() {
		if(!this.bIsSkippable)
			return;
	
		this.bIsSkippable	= false;
		this.StopAllCoroutines();
		StartCoroutine(this.corSkipSupport());
	}



	private IEnumerator corSkipSupport() {
		this.pSupportTAlpha.duration= 0.6f;
		this.pSupportTAlpha.PlayReverse();
		yield return new WaitForSeconds(1.1f);
		
		HSingleton<HEtcMng>.I.LoadLevelAsync("2_TitleScene");		
	}
}
