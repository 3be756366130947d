/*
 * Plays Animation clips forward or backward from coroutines, advancing clip time by real elapsed
 * seconds so playback goes on while Time.timeScale is zero. Callers start the returned iterators
 * with their own StartCoroutine, so StopAnimations ends only coroutines started on this component.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SAnimationExtension : HSingleton<SAnimationExtension>
{
	#region[Value]
	#endregion
	#region[Function]
	/// <summary>
	/// In the real-time branch, 0.5 s of progress on a 2 s clip sets normalizedTime to 0.25. A Loop
	/// clip restarts from zero, and any other wrap mode ends once progress reaches the clip length.
	/// With useTimeScale true the clip runs on the normal clock and the coroutine ends at once.
	/// </summary>
	public IEnumerator Play(Animation animation, string clipName, bool useTimeScale)
	{
		if(!useTimeScale)
		{
			AnimationState	_currState			=	animation[clipName];
			bool			isPlaying			=	true;
			float			_startTime			=	0f;
			float			_progressTime		=	0f;
			float			_timeAtLastFrame	=	0f;
			float			_timeAtCurrentFrame	=	0f;
			float			deltaTime			=	0f;

			animation.Play(clipName);
			_timeAtLastFrame					=	Time.realtimeSinceStartup;
		
			while(isPlaying)
			{
				yield return null;
			
				_timeAtCurrentFrame				=	Time.realtimeSinceStartup;
				deltaTime						=	_timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame				=	_timeAtCurrentFrame;
				_progressTime					+=	deltaTime;
				_currState.normalizedTime		=	_progressTime / _currState.length;
				animation.Sample();
				
				if(_progressTime>=_currState.length)
				{
					if(_currState.wrapMode != WrapMode.Loop)	isPlaying = false;
					else										_progressTime = 0f;
				}
			}
		}

		else
		{
			animation.Play(clipName);
		}
	}

	/// <summary>
	/// Rewinds from the clip's end to its start in real time, so 0.25 s into a 1 s clip poses
	/// normalizedTime 0.75. Play and Stop bracket each Sample so that only this computed time sets
	/// the pose. If onComplete is set, it runs after one more frame.
	/// </summary>
	public IEnumerator ReverseNonTimeScale(Animation animation, AnimationClip _clip, System.Action onComplete)
	{
		AnimationState _currState	=	animation[_clip.name];
		bool			isPlaying	=	true;
		float			_progressTime	=	0f;
		float			_timeAtLastFrame	=	0f;
		float			_timeAtCurrentFrame	=	0f;
		float			deltaTime	=	0f;

		animation.clip	=	_clip;

		Debug.Log(animation.clip.name);
		_timeAtLastFrame	=	Time.realtimeSinceStartup;

		while(isPlaying)
		{
			_timeAtCurrentFrame				=	Time.realtimeSinceStartup;
			deltaTime						=	_timeAtCurrentFrame - _timeAtLastFrame;
			_timeAtLastFrame				=	_timeAtCurrentFrame;
			_progressTime					+=	deltaTime;
			animation.Play();
			_currState.normalizedTime		=	1f - (_progressTime / _currState.length);
			
			animation.Sample();

			animation.Stop();

			#region[Complete]
			if(_progressTime >= _clip.length)
			{
				_currState.normalizedTime		=	0f;
				isPlaying						=	false;
			}
			#endregion

			yield return new WaitForEndOfFrame();
		}

		yield return null;
		if(onComplete	!=	null)	onComplete();
	}

	public void StopAnimations()
	{
		StopAllCoroutines();
	}

	void OnDestoy()
	{
	}
	#endregion
}
