/// <summary>
/// Preference keys and design values. Each string array is one group of exclusive settings, in the
/// order of its enum.
/// </summary>
public static class SStaticData
{
	/// <summary>
	/// Each constant's text is the key itself, so changing the text, not the field name, changes
	/// which entry is read.
	/// </summary>
	public static class ETC
	{
		public const string DataSet = "ETC_DataSet";
		public const string FirstExcution = "ETC_FirstExcution";
	}

	/// <summary>
	/// Three exclusive controller choices; ControllerStringArray lists them in E_S_CHAR_MOVE_TYPE
	/// order, so FlexibleJoystick pairs with E_BY_JOYSTICK.
	/// </summary>
	public static class Controller
	{
		public const string FlexibleJoystick = "Controller_FlexibleJoystick";
		public const string StableJoystick = "Controller_StableJoystick";
		public const string TouchFollow = "Controller_TouchFollow";
	}

	public static class JoystickSensitivity
	{
		public const string LowSensitivity = "JoystickSensitivity_Low";
		public const string NormalSensitivity = "JoystickSensitivity_Normal";
		public const string HighSensitivity = "JoystickSensitivity_High";
	}

	public static class BGM
	{
		public const string BGMon = "BGM_On";
		public const string BGMoff = "BGM_Off";
	}

	public static class Quality
	{
		public const string ShockWaveOn = "Quality_ShockWaveOn";
		public const string ShockWaveOff = "Quality_ShockWaveOff";
		public const string QualityHighest = "Quality_Highest";
		public const string QualityHigh = "Quality_High";
		public const string QualityMedium = "Quality_Medium";
		public const string QualityLow = "Quality_Low";
	}

	public static class AnalysticsData
	{
		/// <summary>
		/// Unlike the other groups, these texts carry no group prefix.
		/// </summary>
		public const string AppExcute = "AppExcute";
		public const string AppExcuteCount = "AppExcuteCount";
		public const string PlayCount = "PlayCount";
		public const string PlayCountPerAll = "PlayCountPerAll";
		public const string PlayCountPerExcution = "PlayCountPerExcution";
		public const string InGameData = "InGameData";
		public const string Stage1Reached = "Stage1Reached";
		public const string Stage2Reached = "Stage2Reached";
		public const string Stage3Reached = "Stage3Reached";
		public const string Stage4Reached = "Stage4Reached";
		public const string StagePlayTimeSeconds = "StagePlayTimeSeconds";
		public const string FocusModeUsedTime = "FocusModeUsedTime";
		public const string ReviveUsed = "ReviveUsed";
	}

	public static class Character
	{
		/// <summary>
		/// Full health; SCharacterNormalState switches to the dead state once nCharacterHealth is 0
		/// or below.
		/// </summary>
		public const int CharacterHealth = 100;
	}

	public static class EnemyValue
	{
		/// <summary>
		/// Set against a CharacterHealth of 100, 20 is a fifth and 25 a quarter of full health.
		/// </summary>
		public const int Cure = 5;
		public const int CircleDamage = 20;
		public const int CircleBounceDamage = 25;
	}

	// In the order of E_S_CHAR_MOVE_TYPE.
	public static readonly string[] ControllerStringArray = { Controller.FlexibleJoystick, Controller.StableJoystick, Controller.TouchFollow };
	/// <summary>
	/// Index 0 is low, 1 normal and 2 high sensitivity.
	/// </summary>
	public static readonly string[] JoystickSensitivityStringArray = { JoystickSensitivity.LowSensitivity, JoystickSensitivity.NormalSensitivity, JoystickSensitivity.HighSensitivity };
	/// <summary>
	/// Index 0 is on and 1 is off, the same order as ShockWaveStringArray.
	/// </summary>
	public static readonly string[] BGMStringArray = { BGM.BGMon, BGM.BGMoff };
	public static readonly string[] ShockWaveStringArray = { Quality.ShockWaveOn, Quality.ShockWaveOff };
	// In the order of E_S_GAME_QUALITY.
	public static readonly string[] QualityStringArray = { Quality.QualityHighest, Quality.QualityHigh, Quality.QualityMedium, Quality.QualityLow };
}
