/*
 * PatternExcution starts a timer that sets bIsExcutingPattern to false after fTimer seconds;
 * nothing here sets it to true. Overlapping calls run separate timers, and the first to finish
 * clears the flag.
 */
using UnityEngine;
using System.Collections;

using MBelvotecLibrary;

public class STitlePatternMng : HSingleton<STitlePatternMng> {

	public string[]	sPatternColorNameArray;
	public bool		bIsExcutingPattern;
	
	

	public void PatternExcution(float fTimer) {
		StartCoroutine(this.CorPatternExcution(fTimer));
	}



	private IEnumerator CorPatternExcution(float fTimer) {
		yield return new WaitForSeconds(fTimer);
		this.bIsExcutingPattern	= false;
	}

}
