/*
 * Keeps the object holding this component alive across scene loads.
 */
using UnityEngine;

public class SDontDestroyOnLoad : MonoBehaviour {
	
	void Awake() {
		DontDestroyOnLoad(this);	
	}

}
