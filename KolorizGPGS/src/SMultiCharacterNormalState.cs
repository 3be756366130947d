/*
 * Drives a networked character while it is in its normal state. Enter starts three per-frame
 * coroutines: one reads input, one moves the character and one watches its health. Exit stops them
 * all. For the owning client, input sets either a joystick velocity or a follow target, and the
 * transform coroutine turns that into a clamped local position and an arrow angle. Remote copies
 * read no input; they extrapolate their position from the last velocity received through
 * SMultiCharacterStateMng's Photon stream. When health reaches zero or below, control passes to
 * SMultiCharacterDeadState.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

// #################### DIRECTIONS ########################
// Character         : (Parent) (Normal State, Character Mng) - Multi
// Normal State      : (Parent) (Character Mng) -> (SharedComponents)
// Character Mng     : (Parent) -> SharedComponents
// SharedComponents  : (Children)
// ########################################################

// #################### Character Controll ################
// Fixed Joystick    : Translate Transform
// Movable Joystick  : Translate Transform
// Touch Follow      : Move Towards
// ######################################################## 

public class SMultiCharacterNormalState : HState
{
    /// <summary>
    /// Looked up by name in Enter only when unassigned; used to turn mouse and touch screen
    /// positions into world positions.
    /// </summary>
    public Camera pMainCam;
    public SMultiCharacterStateMng pCharacterStateMng;
    public Transform pCharFollowTransform;
    /// <summary>
    /// Velocity in units per second. The owner writes it each frame in the joystick modes,
    /// SMultiCharacterStateMng sends and receives it, and remote copies extrapolate with it.
    /// </summary>
    public Vector3 pCharacterTranslatedVec3;
    /// <summary>
    /// Read by SMultiCharacterShowUpState.Exit as the local position to place the character at.
    /// </summary>
    public Vector3 pCharacterMultiCurPos;
    /// <summary>
    /// Candidate next local position, rebuilt each frame; it is used for the arrow angle, then
    /// clamped to the border and applied.
    /// </summary>
    private Vector3 pCharacterAmendVec3;
    private Vector3 pMovementVec3;
    public GameObject pCharArrowObj;
    public Transform pCharArrowTransform;
    private float fArrowZAngle;

    public override void Enter(params object[] oParams)
    {
        // An inspector-assigned camera is kept. Otherwise the named object must exist, since
        // GameObject.Find returns null when nothing matches and GetComponent would then be called
        // on null.
        if (pMainCam == null)
        {
            pMainCam = GameObject.Find("2D Camera_II").GetComponent<Camera>();
        }
        // Reset so a re-entered state does not jump or extrapolate with values left over from an
        // earlier stay.
        pCharacterAmendVec3 = new Vector3(0, 0, 0);
        pCharacterTranslatedVec3 = new Vector3(0, 0, 0);

        // Only the owning client's arrow is shown; remote characters hide theirs.
        if (!pCharacterStateMng.pPhotonView.isMine)
        {
            pCharArrowObj.SetActive(false);
        }

        // All per-frame work runs in these coroutines rather than in the empty Execute, so Exit's
        // StopAllCoroutines ends all three together.
        StartCoroutine(CharacterInput());
        StartCoroutine(CharacterTransformUpdate());
        StartCoroutine(CheckCharacterLife());
    }

    public override void Execute()
    {
    }
    public override void Exit()
    {
        StopAllCoroutines();
    }
    // For All Character Body Update
    private IEnumerator CharacterTransformUpdate()
    {
        while (true)
        {
            yield return null;
            // While paused, nothing moves or spins, but the loop keeps waiting so it resumes on
            // the next unpaused frame.
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) continue; 
            if (pCharacterStateMng.pPhotonView.isMine)
            {
                // The spin adds fCharacterRotationSpeed degrees every frame without any time
                // factor, so its pace follows the frame rate.
                pCharacterStateMng.pSpriteTransform.localEulerAngles += Vector3.forward * pCharacterStateMng.fCharacterRotationSpeed;
                
                if (pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK) || pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_STABLE_JOYSTICK))
                {
                    // Example: speed x 300, joystick x 0.5 and timeScale 1 give 150 units per
                    // second; with deltaTime 0.02 the step on the next line is 3 units.
                    pCharacterTranslatedVec3.x = pCharacterStateMng.pCharacterSpeedVec3.x * HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosX * Time.timeScale;
                    pCharacterTranslatedVec3.y = pCharacterStateMng.pCharacterSpeedVec3.y * HSingleton<SJoystickMng>.I.pJoystickCtrl.joyStickPosY * Time.timeScale;

                    pCharacterAmendVec3 = pCharacterStateMng.pTransform.localPosition + pCharacterTranslatedVec3 * Time.deltaTime;
                }
                else if (pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW))
                {
                    // MoveTowards moves at most speed.x * timeScale * deltaTime toward the follow
                    // target and never overshoots, so the character comes to rest on the target.
                    pCharacterAmendVec3 = Vector3.MoveTowards(pCharacterStateMng.pTransform.localPosition, pCharFollowTransform.localPosition, pCharacterStateMng.pCharacterSpeedVec3.x * Time.timeScale * Time.deltaTime);
                }
   
                // The angle is taken before clamping, so the arrow still shows the intended
                // direction while the character is pressed against a border.
                fArrowZAngle = GetZRotation(pCharacterStateMng.pTransform.localPosition, pCharacterAmendVec3);
                pCharArrowTransform.localEulerAngles = Vector3.forward * fArrowZAngle;

                // Check Border
                if (pCharacterAmendVec3.x > pCharacterStateMng.sCharacterBorder.fRight)
                {
                    pCharacterAmendVec3.x = pCharacterStateMng.sCharacterBorder.fRight;
                }
                if (pCharacterAmendVec3.x < pCharacterStateMng.sCharacterBorder.fLeft)
                {
                    pCharacterAmendVec3.x = pCharacterStateMng.sCharacterBorder.fLeft;
                }
                if (pCharacterAmendVec3.y > pCharacterStateMng.sCharacterBorder.fTop)
                {
                    pCharacterAmendVec3.y = pCharacterStateMng.sCharacterBorder.fTop;
                }
                if (pCharacterAmendVec3.y < pCharacterStateMng.sCharacterBorder.fBottom)
                {
                    pCharacterAmendVec3.y = pCharacterStateMng.sCharacterBorder.fBottom;
                }
                // Each axis is clamped separately into [fLeft, fRight] and [fBottom, fTop]; for
                // example, with fRight 346 a candidate x of 350 becomes 346 while y is kept.
                pCharacterStateMng.pTransform.localPosition = pCharacterAmendVec3;
            }
            else // When Is Not Mine
            {
                pCharacterStateMng.pSpriteTransform.localEulerAngles += Vector3.forward * pCharacterStateMng.fCharacterRotationSpeed;

                // Remote copies extrapolate from the last received velocity. OnPhotonSerializeView
                // also overwrites localPosition whenever an update arrives, replacing the
                // extrapolated value.
                pCharacterAmendVec3 = pCharacterStateMng.pTransform.localPosition + pCharacterTranslatedVec3 * Time.deltaTime;
                
                // Check Border
                if (pCharacterAmendVec3.x > pCharacterStateMng.sCharacterBorder.fRight)
                {
                    pCharacterAmendVec3.x = pCharacterStateMng.sCharacterBorder.fRight;
                }
                if (pCharacterAmendVec3.x < pCharacterStateMng.sCharacterBorder.fLeft)
                {
                    pCharacterAmendVec3.x = pCharacterStateMng.sCharacterBorder.fLeft;
                }
                if (pCharacterAmendVec3.y > pCharacterStateMng.sCharacterBorder.fTop)
                {
                    pCharacterAmendVec3.y = pCharacterStateMng.sCharacterBorder.fTop;
                }
                if (pCharacterAmendVec3.y < pCharacterStateMng.sCharacterBorder.fBottom)
                {
                    pCharacterAmendVec3.y = pCharacterStateMng.sCharacterBorder.fBottom;
                }
                pCharacterStateMng.pTransform.localPosition = pCharacterAmendVec3;
            }
        }
    }

    private IEnumerator CharacterInput()
    {
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) continue; 
            if (pCharacterStateMng.pPhotonView.isMine)
            {
                // The editor branch reads the mouse; the other branch reads touches.
                if(HSingleton<SGameSceneSingletonMng>.I.bUsingInEditor)
                {
                    // Only E_BY_JOYSTICK moves the joystick to the press point.
                    // E_BY_STABLE_JOYSTICK is read in the transform coroutine but is never
                    // repositioned here.
                    if (pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK))
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            HSingleton<SJoystickMng>.I.pTransform.position = pMainCam.ScreenToWorldPoint(Input.mousePosition);
                            // The box collider takes the pressed size while the button is held and
                            // the released size afterwards.
                            HSingleton<SJoystickMng>.I.pBoxCollider.size = HSingleton<SJoystickMng>.I.pPressedVec3;
                        }
                        if (Input.GetMouseButtonUp(0))
                        {
                            HSingleton<SJoystickMng>.I.pBoxCollider.size = HSingleton<SJoystickMng>.I.pReleasedVec3;
                        }
                    }
                    else if (pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW))
                    {
                        if (Input.GetMouseButton(0))
                        {
                            pCharFollowTransform.position = pMainCam.ScreenToWorldPoint(Input.mousePosition);
                        }
                        else if (Input.GetMouseButtonUp(0))
                        {
                            // On release the follow target is snapped onto the character, so
                            // MoveTowards has no distance left and movement stops.
                            pCharFollowTransform.localPosition = pCharacterStateMng.pTransform.localPosition;
                        }
                    }
                }
                else if(!HSingleton<SGameSceneSingletonMng>.I.bUsingInEditor)
                {
                    if (Input.touchCount >= 1)
                    {
                        // Any touch selects the normal speed. The two-touch check below runs
                        // afterwards and overrides it, so two fingers give the additional speed.
                        // With no touches the last speed is kept.
                        pCharacterStateMng.pCharacterSpeedVec3 = pCharacterStateMng.pCharacterNormalSpeedVec3;

                        if (pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_JOYSTICK))
                        {
                            // Only the first touch controls the joystick or the follow target.
                            if (Input.touches[0].phase == TouchPhase.Began)
                            {
                                HSingleton<SJoystickMng>.I.pTransform.position = pMainCam.ScreenToWorldPoint(Input.touches[0].position);
                                HSingleton<SJoystickMng>.I.pBoxCollider.size = HSingleton<SJoystickMng>.I.pPressedVec3;
                            }
                            if (Input.touches[0].phase == TouchPhase.Ended)
                            {
                                HSingleton<SJoystickMng>.I.pBoxCollider.size = HSingleton<SJoystickMng>.I.pReleasedVec3;
                            }
                        }
                        else if (pCharacterStateMng.eCharMoveType.Equals(E_S_CHAR_MOVE_TYPE.E_BY_TOUCH_FOLLOW))
                        {
                            // The target follows only while the finger moves, so a tap without a
                            // drag leaves it where it was.
                            if (Input.touches[0].phase == TouchPhase.Moved)
                            {
                                pCharFollowTransform.position = pMainCam.ScreenToWorldPoint(Input.touches[0].position);
                            }
                            else if (Input.touches[0].phase == TouchPhase.Ended)
                            {
                                pCharFollowTransform.localPosition = pCharacterStateMng.pTransform.localPosition;
                            }
                        }
                    }
                    if (Input.touchCount >= 2)
                    {
                        pCharacterStateMng.pCharacterSpeedVec3 = pCharacterStateMng.pCharacterAdditionalSpeedVec3;
                    }
                }
            }
        }
    }
    // 체력 셋팅 확인
    private IEnumerator CheckCharacterLife()
    {
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused) continue;
            // Both the owner and remote copies poll health every unpaused frame and leave the loop
            // once it is zero or below.
            if (pCharacterStateMng.nCharacterHealth <= 0)
            {
                break;
            }
        }
        pCharacterStateMng.ChangeState("SMultiCharacterDeadState", false);
    }

    /// <summary>
    /// Returns the Z rotation in degrees that turns +Y toward the move direction. Atan2(dx, dy)
    /// measures clockwise from +Y, and negating it gives Unity's counter-clockwise Z. Example: dx 1
    /// and dy 0 give 90, returned as -90. With no movement both deltas are 0 and the result is 0.
    /// </summary>
    private float GetZRotation(Vector3 pFromVec3, Vector3 pToVec3)
    {
        float dx = pToVec3.x - pFromVec3.x;
        float dy = pToVec3.y - pFromVec3.y;
        float rotation_radians = Mathf.Atan2(dx, dy);
        return (rotation_radians * Mathf.Rad2Deg * -1);
    }
    void OnDestroy()
    {
        pCharacterStateMng = null;
        pMainCam = null;
    }
}
