using UnityEngine;
public enum E_S_GAME_STATE
{
    E_GAME_ENTER_STATE,
    E_GAME_READY_STATE, //래디 상태
    E_GAME_START_STATE,
    E_GAME_NORMAL_STATE,
    E_GAME_PAUSE_STATE, //대기 상태
    E_GAME_OVER_STATE,
    E_GAME_EXIT_STATE,
};
public enum E_S_PANEL_SIDE
{
    E_PANEL_CENTER,
    E_PANEL_LEFT,
    E_PANEL_RIGHT 
};
public enum E_S_LABEL_PLACE
{
    E_1_LABEL,
    E_10_LABEL,
    E_100_LABEL,
    E_1000_LABEL,
    E_10000_LABEL,
    E_100000_LABEL,
    /// <summary>
    /// E_MAX stays last so it equals the number of places, 6 here; adding a place before it raises
    /// the count.
    /// </summary>
    E_MAX
};
public enum E_S_SPRITE_ANCHOR
{
    E_BOTTOM_CENTER,
    E_BOTTOM_LEFT,
    E_BOTTOM_RIGHT
};

public enum E_S_SCORE_SINT
{
    E_SCORE,
    E_MAX
};

public enum E_S_SETTING_CATEGORY
{
    E_CONTROLLER,
    E_LANGUAGE,
    E_SPEAKER,
    E_JOYSTICK_SENSITIVITY,
    E_SHOCK_WAVE,
    E_QUALITY,
};

public enum E_S_GC_ACHIEVEMENTS
{
    E_WELCOME,
    E_FIRSTPLAY,
    E_REACH1,
    E_REACH2,
    E_REACH3,
    E_REACH4,
};

/// <summary>
/// The five colours in the order of SGameSceneSingletonMng.sColorNameArray; E_COLOR_NONE is no
/// colour yet.
/// </summary>
public enum E_S_GAME_OBJECT_COLOR_KIND
{
    E_COLOR_BLUE,
    E_COLOR_GREEN,
    E_COLOR_ORANGE,
    E_COLOR_PURPLE,
    E_COLOR_RED,
    E_COLOR_NONE
};

/// <summary>
/// The number is how much is cut: each effect is hidden from its level on. The values index
/// SStaticData.QualityStringArray; DEVELOPER lies past every setting.
/// </summary>
public enum E_S_GAME_QUALITY
{
    E_0_HIGHEST,
    E_1_LOW,
    E_2_MEDIUM,
    E_3_VERY_HIGH,
    DEVELOPER,
    LOW = E_1_LOW
};

/// <summary>
/// In the order of SStaticData.ControllerStringArray; E_BY_JOYSTICK is the flexible joystick.
/// </summary>
public enum E_S_CHAR_MOVE_TYPE
{
    E_BY_JOYSTICK,
    E_BY_STABLE_JOYSTICK,
    E_BY_TOUCH_FOLLOW
};

/// <summary>
/// Each names a Resources folder (the name less "E_") whose prefabs lie in its 1_Prefabs subfolder.
/// </summary>
public enum E_H_RESOURCELOAD
{
    E_0_Common,
    E_4_GameScene,
    E_5_MultiLobbyScene
};

public enum E_S_ERROR_TYPE
{
    E_ERROR,
    E_NOTICE
};

public enum E_S_EASING_MODE
{
    E_NONE,
    E_EASE_IN_CUBIC,
    E_EASE_OUT_CUBIC
};

public enum E_S_GAME_OBJECT_LAYER
{
    DEFAULT = 0,
    EFFECT = 8
};

public enum E_H_MULTILANGUAGE_KIND
{
};

public enum E_S_DUPLICATION_DEPTH_OPTION
{
};

/// <summary>
/// Unity saves these as their integer values, so inserting or reordering members shifts kinds
/// already set in the inspector.
/// </summary>
public enum E_S_MOVEMENT_KIND
{
    E_NOTHING,
    E_BY_SPEED,
    E_BY_SPEED_SLOW_TO_FAST,
    E_BY_SPEED_FAST_TO_SLOW,
    E_BY_TIME,
    E_BY_TIME_SLOW_TO_FAST,
    E_BY_TIME_FAST_TO_SLOW,
};
[System.Serializable]
public struct SCharacterMovementBorder
{
    public float fTop;
    public float fBottom;
    public float fRight;
    public float fLeft;
};

/// <summary>
/// Structs are copied by value, so setting bIsPlayed on a local copy leaves the stored element
/// unchanged.
/// </summary>
[System.Serializable]
public struct SStageSpriteCheck
{
    public float fStartTime;
    public string sSpriteName;
    public string sAchievementName;
    public bool bIsPlayed;
};

[System.Serializable]
public struct SBGMSoundCheck
{
    public float fStartTime;
    public string sSoundName;
    public bool bIsPlayed;
};

[System.Serializable]
public struct SBulletMovementInformation
{
    [Header("---- Base Variables ----")]
    public float fStartWaitingTime;
    public float fEndWaitingTime;
    public bool bSkipRotationChange;

    [Header("---- Straight Move Variables ----")]
    public E_S_MOVEMENT_KIND eMovementKind;
    public Vector3 pFromVec3;
    public Vector3 pToVec3;

    [Header("---- Straight Move By Speed ----")]
    public float fExcutionSpeed;

    [Header("---- Straight Move By Time ----")]
    public float fExcutionTime;
};
