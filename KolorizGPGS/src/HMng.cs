/*
 * Keeps one manager object alive across scene loads and, on first launch, writes default settings
 * through SSecurityPrefsMng. Awake picks the surviving instance, then Start marks it persistent
 * and seeds the defaults.
 */
using UnityEngine;
using MBelvotecLibrary;

public class HMng : HSingleton<HMng> {

	protected HMng () { }


	// Use this for initialization
	void Awake () {
        // The first instance becomes shared; any later copy destroys its whole game object, so
        // only one survives.
        if (m_Instance == null) { m_Instance = this; }
        else { Destroy (this.gameObject); }
    }

    void Start() {

        DontDestroyOnLoad(this);

        // A missing DataSet key reads as -1, which marks a first run.
        if (SSecurityPrefsMng.GetInt(SStaticData.ETC.DataSet, -1).Equals(-1))
        {
            // Each group is stored one-hot: every option key is zeroed, then the default option is
            // set to 1.
            for (int i = 0; i < SStaticData.ControllerStringArray.Length; i++)
                SSecurityPrefsMng.SetInt(SStaticData.ControllerStringArray[i], 0);
            SSecurityPrefsMng.SetInt(SStaticData.Controller.FlexibleJoystick, 1); // default : 유동식 조이스틱

            for (int i = 0; i < SStaticData.JoystickSensitivityStringArray.Length; i++)
                SSecurityPrefsMng.SetInt(SStaticData.JoystickSensitivityStringArray[i], 0);
            SSecurityPrefsMng.SetInt(SStaticData.JoystickSensitivity.NormalSensitivity, 1); // default : 보통 감도
            
            for (int i = 0; i < SStaticData.BGMStringArray.Length; i++)
                SSecurityPrefsMng.SetInt(SStaticData.BGMStringArray[i], 0);
            SSecurityPrefsMng.SetInt(SStaticData.BGM.BGMon, 1); // default : 배경음악 켜짐
            for (int i = 0; i < SStaticData.ShockWaveStringArray.Length; i++)
                SSecurityPrefsMng.SetInt(SStaticData.ShockWaveStringArray[i], 0);
            SSecurityPrefsMng.SetInt(SStaticData.Quality.ShockWaveOn, 1); // default : 전기 충격파 시각효과 켜짐
            for (int i = 0; i < SStaticData.QualityStringArray.Length; i++)
                SSecurityPrefsMng.SetInt(SStaticData.QualityStringArray[i], 0);
            SSecurityPrefsMng.SetInt(SStaticData.Quality.QualityHighest, 1); // default : 최상 그래픽 품질
            // DataSet is written last, so an interrupted run leaves it at -1 and the defaults are
            // rewritten next start.
            SSecurityPrefsMng.SetInt(SStaticData.ETC.DataSet, 1);
        }
    }

    void OnDestroy () {
        Debug.Log("OnDestroy()/HMng.cs");
    }
}
