/*
 * Holds the shared data of one networked character and runs its states. Awake builds the state
 * table, loads the starting health, picks the control type from saved preferences and adjusts the
 * border. Start then enters SMultiCharacterShowUpState. The Photon stream carries the normal
 * state's velocity and the local position. Colour changes, damage and cures each have a local form
 * and an int form; the int form sends an RPC to all clients so every copy applies the change. Hits
 * clear the combo, cures raise it, and colour changes start a timed invincibility with a fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MBelvotecLibrary;
using TalsaRa;

// Character Management Class (Multi)

public class SMultiCharacterStateMng : MMultiplexSingletonScene<SMultiCharacterStateMng>
{
    //  Developer Variables -- Multi
    [Header("Developer Variables -- Multi --")]
    public PhotonView pPhotonView;
    public PhotonTransformView pPhotonTransformView;
    /// <summary>
    /// Its pCharacterTranslatedVec3 is the velocity the Photon stream sends and fills.
    /// </summary>
    public SMultiCharacterNormalState pMultiNormalState;

    //  Developer Variables -- Default
    [Header("Developer Variables --Default--")]
    private List<E_S_GAME_OBJECT_COLOR_KIND> eCharacterColorList;
    public E_S_GAME_OBJECT_COLOR_KIND eCharacterColor;
    /// <summary>
    /// Chosen in Awake; the normal state branches on it for input and movement.
    /// </summary>
    public E_S_CHAR_MOVE_TYPE eCharMoveType;
    public Transform pTransform;
    public Transform pSpriteTransform;
    public UISprite pUISprite;
    public Color pArrowColor;
    public UISprite[] pArrowUISpriteArray;
    public Collider2D pCollider;
    public SCharacterHPMng pCharacterHPMng;

    //  Developer Variables -- Security
    private HUserInts pSecurityInt;
    //  Character Health
    public int nCharacterHealth
    {
        // Health lives in slot 0 of pSecurityInt, which Awake must create before any read or
        // write.
        get { return pSecurityInt.GetValue(0); }
        set { pSecurityInt.SetValue(0, value); }
    }

    //  Developer Variables -- Particle
    [Header("Developer Variables -- Particle --")]
    public SCharacterRaderParticlePrefab pCharacterRaderParticlePrefab;
    public SCharacterChangeParticlePrefabMng pCharacterChangeParticlePrefabMng;

    //  Developer Variables -- Combo
    [Header("Developer Variables -- Combo --")]
    public int nCombo;
    /// <summary>
    /// Number of the next combo sound, cycled from 1 to 7 by AddCombo.
    /// </summary>
    public int nAchieveSoundTrack;

    //  Designer Variables
    [Header("Designer Variables")]	
    public int nCharacterMaxHealth;
    /// <summary>
    /// Degrees the normal state adds to the sprite's Z angle each frame.
    /// </summary>
    public float fCharacterRotationSpeed;
    /// <summary>
    /// Set to 0 by both damage paths.
    /// </summary>
    public float fRelayTime;
    public bool bRelayCheck;
    /// <summary>
    /// True while MakeCharacterInvincible runs; colour changes are ignored in the meantime.
    /// </summary>
    public bool bIsInvincible;
    public SCharacterMovementBorder sCharacterBorder;
    /// <summary>
    /// Current speed used by the normal state; the touch count switches it between the normal and
    /// additional values below.
    /// </summary>
    public Vector3 pCharacterSpeedVec3;
    public Vector3 pCharacterNormalSpeedVec3;
    public Vector3 pCharacterAdditionalSpeedVec3;

	protected SMultiCharacterStateMng() { }

    private void Awake()
    {
        eCharacterColorList = new System.Collections.Generic.List<E_S_GAME_OBJECT_COLOR_KIND>();

        // States are keyed by GetClassName of each entry, so names passed to ChangeState must
        // match class names. Two entries with the same name make Dictionary.Add throw.
        cStateList = new Dictionary<string, HState>();
        for (int i = 0; i < StateList.Count; i++)
        {
            cStateList.Add(GetClassName(StateList[i].ToString()), StateList[i]);
        }
        // AddValue creates slot 0 before SetValue writes the starting health into it.
        pSecurityInt = new HUserInts(4660, false);
        pSecurityInt.AddValue(0);
        pSecurityInt.SetValue(0, SStaticData.Character.CharacterHealth);

        // Control Type : the selected one
        for (int i = 0; i < SStaticData.ControllerStringArray.Length; i++)
        {
            // Each preference equal to 1 selects its index as the move type, so the array order
            // must follow E_S_CHAR_MOVE_TYPE. If several are 1 the last one wins; if none is, the
            // inspector value stays.
            if (SSecurityPrefsMng.GetInt(SStaticData.ControllerStringArray[i]).Equals(1))
            {
                eCharMoveType = (E_S_CHAR_MOVE_TYPE)i;
            }
        }

        // isTutorialScene
        if (Application.loadedLevelName.Equals("7_TutorialScene"))
        {
            // The tutorial scene always uses the joystick, overriding the saved choice.
            eCharMoveType = E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK;
        }

        if (AspectRatios.GetAspectRatio().Equals(AspectRatio.Aspect16by10))
        {
            // On 16:10 screens the horizontal border is set to ±346; other aspect ratios keep the
            // inspector values.
            sCharacterBorder.fLeft = -346.0f;
            sCharacterBorder.fRight = 346.0f;
        }
    }
    void Start()
    {
        // The show-up state plays the radar particle and changes straight to the normal state.
        ChangeState("SMultiCharacterShowUpState");
    }
    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// PUN Synchronization.
    ///  - Send or Receive Data
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="info"></param>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Write and read order must match: velocity first, then position. Receivers take both, so
        // they extrapolate with the owner's latest velocity and jump to the sent position.
        if (stream.isWriting)
        {
            stream.SendNext(pMultiNormalState.pCharacterTranslatedVec3);
            stream.SendNext(pTransform.localPosition);
        }
        else
        {
            pMultiNormalState.pCharacterTranslatedVec3 = (Vector3)stream.ReceiveNext();
            pTransform.localPosition = (Vector3)stream.ReceiveNext();
        }
    }

    public void ChangeCharacterColorOnTitle()
    {
        // Picks uniformly among the five colours other than the current one, so the colour always
        // changes; for example, current 2 gives the list [0,1,3,4] and Random.Range(0, 4) returns
        // an index from 0 to 3. Only the value changes; no sprite, joystick or effect is updated.
        eCharacterColorList.Clear();
        for (int i = 0; i < 5; i++)
        {
            if (eCharacterColor != (E_S_GAME_OBJECT_COLOR_KIND)i)
            {
                eCharacterColorList.Add((E_S_GAME_OBJECT_COLOR_KIND)i);
            }
        }
        eCharacterColor = eCharacterColorList[UnityEngine.Random.Range(0, eCharacterColorList.Count)];
    }
    /// <summary>
    /// Change Character Color
    /// </summary>
    public void ChangeCharacterColor(bool bIsFirst = false)
    { 
        // No colour change happens while invincible, which also keeps this path from starting a
        // second invincibility.
        if (bIsInvincible) return;

        eCharacterColorList.Clear();
        for (int i = 0; i < 5; i++)
        {
            if (eCharacterColor != (E_S_GAME_OBJECT_COLOR_KIND)i)
            {
                eCharacterColorList.Add((E_S_GAME_OBJECT_COLOR_KIND)i);
            }
        }
        eCharacterColor = eCharacterColorList[UnityEngine.Random.Range(0, eCharacterColorList.Count)];

        if (pUISprite.enabled)
        {
            // The sprite is renamed only if it is enabled; the joystick and arrows are recoloured
            // either way.
            pUISprite.spriteName = "Character_" + HSingleton<SGameSceneSingletonMng>.I.sColorNameArray[(int)eCharacterColor];
        }
        HSingleton<SJoystickMng>.I.SetJoystickColor(eCharacterColor);
        // Colour table entries are 0 to 255 per channel; for example, (255, 128, 0) becomes (1,
        // about 0.502, 0).
        pArrowColor.r = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eCharacterColor].x / 255.0f;
        pArrowColor.g = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eCharacterColor].y / 255.0f;
        pArrowColor.b = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eCharacterColor].z / 255.0f;
        pArrowColor.a = 1.0f;
        for (int i = 0; i < pArrowUISpriteArray.Length; i++)
        {
            pArrowUISpriteArray[i].color = pArrowColor;
        }

        // Except First Color Changing
        if (!bIsFirst && nCharacterHealth > 0)
        {
            // The first colour set and a dead character get no sound, particle or invincibility.
            // Otherwise invincibility runs a 0.25 s fade out, a 2 s hold and a 0.25 s fade in,
            // about 2.5 s of unpaused time.
            HSingleton<SAudioControlMng>.I.PlayFX("ColorChange", false);
            pCharacterChangeParticlePrefabMng.ExcuteParticle();

            StartCoroutine( MakeCharacterInvincible( 2.0f, 0.25f, 0.35f ) );
        }
    }
    /// <summary>
    /// Change Character Color (Multi)
    /// </summary>
    public void ChangeCharacterColor(int eColor)
    {
        // Sent to all clients including the sender, so every copy applies the same colour.
        pPhotonView.RPC("RPCChangeCharacterColor", PhotonTargets.All, eColor);
    }
    [PunRPC]
    public void RPCChangeCharacterColor(int eColor)
    {
        if (bIsInvincible) return;
        // Out-of-range indices are ignored, so both table lookups below stay within their arrays.
        if (eColor < 0
            || eColor >= HSingleton<SGameSceneSingletonMng>.I.sColorNameArray.Length
            || eColor >= HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray.Length)
        {
            return;
        }

        eCharacterColor = (E_S_GAME_OBJECT_COLOR_KIND)eColor;

        if (pUISprite.enabled)
        {
            pUISprite.spriteName = "Character_" + HSingleton<SGameSceneSingletonMng>.I.sColorNameArray[(int)eCharacterColor];
        }
        HSingleton<SJoystickMng>.I.SetJoystickColor(eCharacterColor);
        pArrowColor.r = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eCharacterColor].x / 255.0f;
        pArrowColor.g = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eCharacterColor].y / 255.0f;
        pArrowColor.b = HSingleton<SGameSceneSingletonMng>.I.pGameObjectColorArray[(int)eCharacterColor].z / 255.0f;
        pArrowColor.a = 1.0f;
        for (int i = 0; i < pArrowUISpriteArray.Length; i++)
        {
            pArrowUISpriteArray[i].color = pArrowColor;
        }

        // Except First Color Changing
        if (nCharacterHealth > 0)
        {
            // There is no first-change flag here: any accepted change on a living character plays
            // the effects and starts invincibility on every client.
            HSingleton<SAudioControlMng>.I.PlayFX("ColorChange", false);
            pCharacterChangeParticlePrefabMng.ExcuteParticleOnMulti();

            StartCoroutine(MakeCharacterInvincible(2.0f, 0.25f, 0.35f));
        }
    }

    public void CallMakeCharacterInvincible(float fTimer, float fFadeTime, float fFadeValue = 0.35f)
    {
        StartCoroutine( MakeCharacterInvincible(fTimer, fFadeTime, fFadeValue) );
    }

    /// <summary>
    /// Only unpaused frames advance the timer. InverseLerp clamps to 0..1, so the last fade step
    /// lands exactly on the target alpha. A zero fFadeTime skips both fades and leaves alpha
    /// unchanged.
    /// </summary>
    private IEnumerator MakeCharacterInvincible(float fTimer, float fFadeTime, float fFadeValue = 0.35f)
    {
        bIsInvincible = true;
        float fElapsedTime = 0.0f;

        if (pPhotonView.isMine)
        {
            // Only the owning client's collider is disabled here and re-enabled at the end.
            pCollider.enabled = false;    
        }
        // Fade Out Effect
        while(fElapsedTime < fFadeTime)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) continue;

            fElapsedTime += Time.deltaTime;
            pUISprite.alpha = Mathf.Lerp(1.0f, fFadeValue, Mathf.InverseLerp(0, fFadeTime, fElapsedTime));
            for (int i = 0; i < pArrowUISpriteArray.Length; i++)
            {
                pArrowUISpriteArray[i].alpha = Mathf.Lerp(1.0f, fFadeValue, Mathf.InverseLerp(0, fFadeTime, fElapsedTime));
            }
        }

        // Invincible Timer
        fElapsedTime = 0.0f;
        while (fElapsedTime < fTimer)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) continue;

            fElapsedTime += Time.deltaTime;
        }

        // Fade In Effect
        fElapsedTime = 0.0f;
        while (fElapsedTime < fFadeTime)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) continue;

            fElapsedTime += Time.deltaTime;
            pUISprite.alpha = Mathf.Lerp(fFadeValue, 1.0f, Mathf.InverseLerp(0, fFadeTime, fElapsedTime));
            for (int i = 0; i < pArrowUISpriteArray.Length; i++)
            {
                pArrowUISpriteArray[i].alpha = Mathf.Lerp(fFadeValue, 1.0f, Mathf.InverseLerp(0, fFadeTime, fElapsedTime));
            }
        }

        if (pPhotonView.isMine)
        {
            pCollider.enabled = true;
        }

        bIsInvincible = false;
    }

    /// <summary>
    /// Damage Character
    /// </summary>
    /// <param name="nDamage"></param>
    /// <param name="eColor"></param>
    public void DamageCharacter(int nDamage, Vector3 pHitVec3, E_S_GAME_OBJECT_COLOR_KIND eColor)
    {
        fRelayTime = 0.0f;

        HSingleton<SAudioControlMng>.I.PlayFX("Crash", false);
        HSingleton<SGameCenterMng>.I.PlayGameCenterAnimation("Game_HitAnimation", true);
        HSingleton<SHitEffectMng>.I.ExcuteHitEffect();

        // Health is not clamped at zero; for example, 10 health and 15 damage give -5. The normal
        // state's health watch switches to the dead state at zero or below.
        nCharacterHealth -= nDamage;
        pCharacterHPMng.OpenHPIndicator();
        pCharacterHPMng.UpdateLabel(nCharacterHealth);
        pCharacterHPMng.EnlightSquare();

        HSingleton<SLabelETCMng>.I.HPDecreaseLabel(pTransform.localPosition, nDamage);
        // Any hit resets both the combo and the sound sequence.
        EndCombo();
    }
    public void DamageCharacter(int nDamage, Vector3 pHitVec3, int eColor)
    {
        // Sent to all clients; each one subtracts the damage from its own copy.
        pPhotonView.RPC("DamageCharacterOnMulti", PhotonTargets.All, nDamage, pHitVec3, eColor);
    }
    [PunRPC]
    public void DamageCharacterOnMulti(int nDamage, Vector3 pHitVec3, int eColor)
    {
        fRelayTime = 0.0f;

        // The sound, screen animation and hit effect play only for the owner. The damage particle
        // and the health change happen on every copy.
        if (pPhotonView.isMine)
        {
            HSingleton<SAudioControlMng>.I.PlayFX("Crash", false);
            HSingleton<SGameCenterMng>.I.PlayGameCenterAnimation("Game_HitAnimation", true);
            HSingleton<SHitEffectMng>.I.ExcuteHitEffect();
        }

        HSingleton<SCharacterDamageParticleMng>.I.CreateDamageParticle(pHitVec3, 0.0f, (E_S_GAME_OBJECT_COLOR_KIND)eColor, this);

        nCharacterHealth -= nDamage;
        pCharacterHPMng.OpenHPIndicator();
        pCharacterHPMng.UpdateLabel(nCharacterHealth);
        pCharacterHPMng.EnlightSquare();

        HSingleton<SLabelETCMng>.I.HPDecreaseLabel(pTransform.localPosition, nDamage);
        EndCombo();
    }
    /// <summary>
    /// Cure Character
    /// </summary>
    /// <param name="nCure"></param>
    /// <param name="eColor"></param>
    public void CureCharacter(int nCure, Vector3 pHitVec3, E_S_GAME_OBJECT_COLOR_KIND eColor)
    {
        // Each cure adds nGameScorePerHit to the score and clamps health to the maximum; for
        // example, 90 + 20 with a maximum of 100 gives 100, while the label still shows 20.
        HSingleton<SGameSceneSingletonMng>.I.nGameScore += HSingleton<SGameSceneSingletonMng>.I.nGameScorePerHit;

        nCharacterHealth += nCure;
        if (nCharacterHealth > nCharacterMaxHealth)
        {
            nCharacterHealth = nCharacterMaxHealth;
        }
        pCharacterHPMng.OpenHPIndicator();
        pCharacterHPMng.UpdateLabel(nCharacterHealth);

        HSingleton<SLabelETCMng>.I.HPIncreaseLabel(pTransform.localPosition, nCure);
        AddCombo();
    }
    public void CureCharacter(int nCure, Vector3 pHitVec3, int eColor)
    {
        pPhotonView.RPC("CureCharacterOnMulti", PhotonTargets.All, nCure, pHitVec3, eColor);
    }
    [PunRPC]
    public void CureCharacterOnMulti(int nCure, Vector3 pHitVec3, int eColor)
    {
        // Every client that runs this RPC adds the score on its own scene manager.
        HSingleton<SGameSceneSingletonMng>.I.nGameScore += HSingleton<SGameSceneSingletonMng>.I.nGameScorePerHit;
        HSingleton<SCharacterDamageParticleMng>.I.CreateDamageParticle(pHitVec3, 0.0f, (E_S_GAME_OBJECT_COLOR_KIND)eColor, this);

        nCharacterHealth += nCure;
        if (nCharacterHealth > nCharacterMaxHealth)
        {
            nCharacterHealth = nCharacterMaxHealth;
        }
        pCharacterHPMng.OpenHPIndicator();
        pCharacterHPMng.UpdateLabel(nCharacterHealth);

        HSingleton<SLabelETCMng>.I.HPIncreaseLabel(pTransform.localPosition, nCure);
        AddCombo();
    }
    /// <summary>
    /// 강제 회복
    /// </summary>
    public void CureCharacter(int nCure)
    {
        // A forced cure clamps like the others but adds no score and no combo.
        nCharacterHealth += nCure;
        if (nCharacterHealth > nCharacterMaxHealth)
        {
            nCharacterHealth = nCharacterMaxHealth;
        }
        pCharacterHPMng.OpenHPIndicator();
        pCharacterHPMng.UpdateLabel(nCharacterHealth);

        HSingleton<SLabelETCMng>.I.HPIncreaseLabel(pTransform.localPosition, nCure);
    }
    /// <summary>
    /// 강제 데미지
    /// </summary>
    public void ForceDamageCharacter(int nDamage)
    {
        // Unlike DamageCharacter, this plays no crash sound, keeps the combo and leaves fRelayTime
        // as it is.
        HSingleton<SGameCenterMng>.I.PlayGameCenterAnimation("Game_HitAnimation", true);
        HSingleton<SHitEffectMng>.I.ExcuteHitEffect();

        nCharacterHealth -= nDamage;
        pCharacterHPMng.OpenHPIndicator();
        pCharacterHPMng.UpdateLabel(nCharacterHealth);
        pCharacterHPMng.EnlightSquare();

        HSingleton<SLabelETCMng>.I.HPDecreaseLabel(pTransform.localPosition, nDamage);
    }
    
    // Combo
    public void AddCombo()
    {
        // Plays the current track and then advances it, wrapping from 7 back to 1, so the order is
        // 1, 2, …, 7, 1.
        HSingleton<SAudioControlMng>.I.PlayFX("Achieve" + nAchieveSoundTrack.ToString(), false);
        nAchieveSoundTrack++;
        if (nAchieveSoundTrack > 7)
        {
            nAchieveSoundTrack = 1;
        }
        nCombo++;

        // Only the owner runs the combo check.
        if (pPhotonView.isMine)
        {
            HSingleton<SGameComboMng>.I.CheckExcuteCombo(this);
        }
    }
    public void EndCombo()
    {
        nCombo = 0;
        nAchieveSoundTrack = 1;
    }

    void OnDestroy()
    {
        pPhotonView = null;
        pCharacterChangeParticlePrefabMng = null;
        pSpriteTransform = null;
        pCharacterHPMng = null;
        pCharacterRaderParticlePrefab = null;
        pCollider = null;
        pTransform = null;
        pUISprite = null;
    }
}
