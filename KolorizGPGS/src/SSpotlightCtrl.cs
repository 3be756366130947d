/*
 * Shows a colored warning marker next to a bullet when the bullet appears: the marker fades in,
 * stays, fades out and then hides itself, and a start particle can be spawned at the bullet. A
 * caller starts it with one of the two ExcuteSpotlighting overloads, which cancel any running fade
 * and choose a title-scene or game-scene coroutine by the loaded scene name. Each of the four
 * coroutines places the marker relative to the bullet, names its sprite from sNameBase plus the
 * bullet's color name, and runs the same pause-aware fade. For bullets nested under
 * division-bullet prefabs, two helpers add up ancestor offsets to place the particle.
 */
using UnityEngine;
using System.Collections;
using MBelvotecLibrary;

public class SSpotlightCtrl : MonoBehaviour
{
    [Header("Developer Variables")]
    public SBulletBase pBulletBase;
    public GameObject pGameObject;
    public UISprite pUISprite;
    public Transform pTransform;
    /// <summary> Pattern-Sprite Global Name-Base </summary>
    public string sNameBase;
    /// <summary>
    /// Marker position stored by the directional overload on its first run and reused afterwards; a
    /// zero value counts as not yet set.
    /// </summary>
    public Vector3 pOnlyVec3;

    [Header("Developer Variables -- Division Bullet --")]
    public Vector3 pAmendVector3;
    public Transform pAmendTransform;

    [Header("Designer Variables")]
    public bool bNoParticle;
    public bool bNoSpotlight;

    /// <summary>
    /// Fade durations are in seconds; a zero fade ends on the first unpaused frame without changing
    /// alpha.
    /// </summary>
    public float fFadeInTime;
    public E_S_EASING_MODE eFadeInMode;
    public float fStayTime;
    public float fFadeOutTime;
    public E_S_EASING_MODE eFadeOutMode;


    #region Custom Method
    /// <summary>
    /// Sums local positions going up two levels at a time. It starts with the bullet's grandparent
    /// and keeps adding the next grandparent while the current one's parent is tagged
    /// SDivisionBulletPrefab. Example: a grandparent at (100,50) whose parent is untagged gives
    /// (100,50), so a bullet at local (10,0) gets its particle at (110,50). Only positions are
    /// added; ancestor rotation and scale are not applied.
    /// </summary>
    private Vector3 GetDivisionPositionAmendVector3()
    {
        pAmendVector3 = Vector3.zero;
        pAmendVector3 += pBulletBase.pTransform.parent.parent.localPosition;
        pAmendTransform = pBulletBase.pTransform.parent.parent;
        while (pAmendTransform.parent.tag.Equals("SDivisionBulletPrefab"))
        {
            pAmendVector3 += pAmendTransform.parent.parent.localPosition;
            pAmendTransform = pAmendTransform.parent.parent;
        }
        return pAmendVector3;
    }

    /// <summary>
    /// Same walk as the position helper, adding local Euler angles instead; e.g. ancestors at 30
    /// and 45 degrees about z give 75.
    /// </summary>
    private Vector3 GetDivisionRotationAmendVector3()
    {
        pAmendVector3 = Vector3.zero;
        pAmendVector3 += pBulletBase.pTransform.parent.parent.localEulerAngles;
        pAmendTransform = pBulletBase.pTransform.parent.parent;
        while (pAmendTransform.parent.tag.Equals("SDivisionBulletPrefab"))
        {
            pAmendVector3 += pAmendTransform.parent.parent.localEulerAngles;
            pAmendTransform = pAmendTransform.parent.parent;
        }
        return pAmendVector3;
    }

    public void ExcuteSpotlighting()
    {
        // Stopping first makes a repeated call restart the fade from alpha 0 instead of running
        // two fades on one sprite.
        if (bNoSpotlight) return;

        StopAllCoroutines();
        // Activated before StartCoroutine, since Unity does not start coroutines on an inactive
        // object.
        pGameObject.SetActive(true);

        // The title scene takes its color names from STitlePatternMng instead of the game-scene
        // manager.
        if (Application.loadedLevelName.Equals("2_TitleScene"))
            StartCoroutine(CorExcuteSpotlightingOnTitle());
        else
            StartCoroutine(CorExcuteSpotlighting());
    }

    /// <summary>
    /// Directional form: the marker is offset along pDirVec3 instead of the bullet's up axis, and
    /// its position is stored in pOnlyVec3.
    /// </summary>
    public void ExcuteSpotlighting(Vector3 pDirVec3)
    {
        if (bNoSpotlight) return;

        StopAllCoroutines();
        pGameObject.SetActive(true);

        if (Application.loadedLevelName.Equals("2_TitleScene"))
            StartCoroutine(CorExcuteSpotlightingOnTitle(pDirVec3));
        else
            StartCoroutine(CorExcuteSpotlighting(pDirVec3));
    }

    private IEnumerator CorExcuteSpotlighting()
    {
        float fTime = 0.0f;
        pUISprite.MakePixelPerfect();
        // Starts invisible; the fade-in loop below raises alpha.
        pUISprite.alpha = 0.0f;

        // The bullet's color enum value indexes the color-name array, so a sprite must exist under
        // sNameBase plus that name.
        pUISprite.spriteName = sNameBase + HSingleton<SGameSceneSingletonMng>.I.sColorNameArray[(int)pBulletBase.eEnemyColor];

        // Parenting to the bullet first makes the 160-unit offset follow the bullet's rotation.
        // Moving the marker back under the bullet's parent keeps that world position but stops it
        // from following the bullet afterwards.
        pTransform.parent = pBulletBase.pTransform;
        // A marker tagged SCircleBounceBulletPrefab keeps its current position and angle here.
        if (!pGameObject.tag.Equals("SCircleBounceBulletPrefab"))
        {
            pTransform.localPosition = Vector3.up * 160.0f;
        }
        pTransform.parent = pBulletBase.pTransform.parent;
        if (!pGameObject.tag.Equals("SCircleBounceBulletPrefab"))
        {
            pTransform.localEulerAngles = pBulletBase.pTransform.localEulerAngles;
        }

        if(!bNoParticle)
        {
            // Under a division-bullet prefab, the bullet's local position and angles are extended
            // by its ancestors' through the amend helpers; otherwise they are used as they are.
            if(pBulletBase.pTransform.parent.tag.Equals("SDivisionBulletPrefab"))
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition + GetDivisionPositionAmendVector3(), 
                    pBulletBase.pTransform.localEulerAngles + GetDivisionRotationAmendVector3(), pBulletBase.eEnemyColor);
            }
            else
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition, pBulletBase.pTransform.localEulerAngles, pBulletBase.eEnemyColor);
            }
        }
        
        // Fade In
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            // The limit is checked before time is added, so the last step can pass fFadeInTime;
            // InverseLerp and the ease helpers cap the ratio at 1 there. Example: with fFadeInTime
            // 0.5 at fTime 0.25, linear gives alpha 0.5, ease-in 0.125 and ease-out 0.875.
            if (fTime >= fFadeInTime) break;
            fTime += Time.deltaTime;

            switch (eFadeInMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeInTime, fTime));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseInCubic(fTime / fFadeInTime));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseOutCubic(fTime / fFadeInTime));
                    break;
            }
        }

        // Spotlight Stay
        yield return new WaitForSeconds(fStayTime);
        // The stay counts scaled time and does not read bIsGamePaused; the timer is then reset for
        // the fade-out.
        fTime = 0.0f;

        // Fade Out
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            // Fade-out is 1 minus the same curves, so it runs from full alpha down to 0.
            if (fTime >= fFadeOutTime) break;
            fTime += Time.deltaTime;

            switch (eFadeOutMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = 1.0f - (Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeOutTime, fTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseInCubic(fTime / fFadeOutTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseOutCubic(fTime / fFadeOutTime)));
                    break;
            }
        }

        // Ends by hiding the marker; ExcuteSpotlighting activates it again on the next call.
        pGameObject.SetActive(false);
    }

    /// <summary>
    /// Title-scene copy of the plain coroutine; only the source of color names differs, and pause
    /// is still read from SGameSceneSingletonMng.
    /// </summary>
    private IEnumerator CorExcuteSpotlightingOnTitle()
    {
        float fTime = 0.0f;
        pUISprite.MakePixelPerfect();
        pUISprite.alpha = 0.0f;

        pUISprite.spriteName = sNameBase + HSingleton<STitlePatternMng>.I.sPatternColorNameArray[(int)pBulletBase.eEnemyColor];

        pTransform.parent = pBulletBase.pTransform;
        if (!pGameObject.tag.Equals("SCircleBounceBulletPrefab"))
        {
            pTransform.localPosition = Vector3.up * 160.0f;
        }
        pTransform.parent = pBulletBase.pTransform.parent;
        if (!pGameObject.tag.Equals("SCircleBounceBulletPrefab"))
        {
            pTransform.localEulerAngles = pBulletBase.pTransform.localEulerAngles;
        }

        if (!bNoParticle)
        {
            if (pBulletBase.pTransform.parent.tag.Equals("SDivisionBulletPrefab"))
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition + GetDivisionPositionAmendVector3(),
                    pBulletBase.pTransform.localEulerAngles + GetDivisionRotationAmendVector3(), pBulletBase.eEnemyColor);
            }
            else
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition, pBulletBase.pTransform.localEulerAngles, pBulletBase.eEnemyColor);
            }
        }

        // Fade In
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            if (fTime >= fFadeInTime) break;
            fTime += Time.deltaTime;

            switch (eFadeInMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeInTime, fTime));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseInCubic(fTime / fFadeInTime));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseOutCubic(fTime / fFadeInTime));
                    break;
            }
        }

        // Spotlight Stay
        yield return new WaitForSeconds(fStayTime);
        fTime = 0.0f;

        // Fade Out
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            if (fTime >= fFadeOutTime) break;
            fTime += Time.deltaTime;

            switch (eFadeOutMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = 1.0f - (Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeOutTime, fTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseInCubic(fTime / fFadeOutTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseOutCubic(fTime / fFadeOutTime)));
                    break;
            }
        }

        pGameObject.SetActive(false);
    }
    
    /// <summary>
    /// Places the marker 160 units along pDirVec3 in the bullet's local space; here the tag check
    /// guards only the angle copy, so a tagged marker keeps an angle set beforehand, as
    /// SCircleBounceBullet sets it before calling.
    /// </summary>
    private IEnumerator CorExcuteSpotlighting(Vector3 pDirVec3)
    {
        float fTime = 0.0f;
        pUISprite.MakePixelPerfect();
        pUISprite.alpha = 0.0f;

        pUISprite.spriteName = sNameBase + HSingleton<SGameSceneSingletonMng>.I.sColorNameArray[(int)pBulletBase.eEnemyColor];

        pTransform.parent = pBulletBase.pTransform;
        pTransform.localPosition = pDirVec3 * 160.0f;
        pTransform.parent = pBulletBase.pTransform.parent;
        if (!pGameObject.tag.Equals("SCircleBounceBulletPrefab"))
        {
            pTransform.localEulerAngles = pBulletBase.pTransform.localEulerAngles;
        }

        if (!bNoParticle)
        {
            if (pBulletBase.pTransform.parent.tag.Equals("SDivisionBulletPrefab"))
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition + GetDivisionPositionAmendVector3(),
                    pBulletBase.pTransform.localEulerAngles + GetDivisionRotationAmendVector3(), pBulletBase.eEnemyColor);
            }
            else
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition, pBulletBase.pTransform.localEulerAngles, pBulletBase.eEnemyColor);
            }
        }

        // The first run stores the computed position, and later runs on this controller put the
        // marker back there, so a new pDirVec3 does not move it. A computed zero counts as unset
        // and is computed again next time.
        if (pOnlyVec3.Equals(Vector3.zero))
            pOnlyVec3 = pTransform.localPosition;
        else
            pTransform.localPosition = pOnlyVec3;
        
        // Fade In
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            if (fTime >= fFadeInTime) break;
            fTime += Time.deltaTime;

            switch (eFadeInMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeInTime, fTime));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseInCubic(fTime / fFadeInTime));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseOutCubic(fTime / fFadeInTime));
                    break;
            }
        }

        // Spotlight Stay
        yield return new WaitForSeconds(fStayTime);
        fTime = 0.0f;

        // Fade Out
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            if (fTime >= fFadeOutTime) break;
            fTime += Time.deltaTime;

            switch (eFadeOutMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = 1.0f - (Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeOutTime, fTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseInCubic(fTime / fFadeOutTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseOutCubic(fTime / fFadeOutTime)));
                    break;
            }
        }

        pGameObject.SetActive(false);
    }

    /// <summary>
    /// Title-scene copy of the directional coroutine, with a 40-unit offset instead of 160.
    /// </summary>
    private IEnumerator CorExcuteSpotlightingOnTitle(Vector3 pDirVec3)
    {
        float fTime = 0.0f;
        pUISprite.MakePixelPerfect();
        pUISprite.alpha = 0.0f;

        pUISprite.spriteName = sNameBase + HSingleton<STitlePatternMng>.I.sPatternColorNameArray[(int)pBulletBase.eEnemyColor];

        pTransform.parent = pBulletBase.pTransform;
        pTransform.localPosition = pDirVec3 * 40.0f;
        pTransform.parent = pBulletBase.pTransform.parent;
        if (!pGameObject.tag.Equals("SCircleBounceBulletPrefab"))
        {
            pTransform.localEulerAngles = pBulletBase.pTransform.localEulerAngles;
        }

        if (!bNoParticle)
        {
            if (pBulletBase.pTransform.parent.tag.Equals("SDivisionBulletPrefab"))
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition + GetDivisionPositionAmendVector3(),
                    pBulletBase.pTransform.localEulerAngles + GetDivisionRotationAmendVector3(), pBulletBase.eEnemyColor);
            }
            else
            {
                HSingleton<SBulletStartParticleMng>.I.CreateStartParticle(pBulletBase.pTransform.localPosition, pBulletBase.pTransform.localEulerAngles, pBulletBase.eEnemyColor);
            }
        }

        // Same stored-position rule as the game-scene directional coroutine.
        if (pOnlyVec3.Equals(Vector3.zero))
            pOnlyVec3 = pTransform.localPosition;
        else
            pTransform.localPosition = pOnlyVec3;


        // Fade In
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            if (fTime >= fFadeInTime) break;
            fTime += Time.deltaTime;

            switch (eFadeInMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeInTime, fTime));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseInCubic(fTime / fFadeInTime));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 0.0f + (1.0f * EaseOutCubic(fTime / fFadeInTime));
                    break;
            }
        }

        // Spotlight Stay
        yield return new WaitForSeconds(fStayTime);
        fTime = 0.0f;

        // Fade Out
        while (true)
        {
            yield return null;
            if (HSingleton<SGameSceneSingletonMng>.I.bIsGamePaused == true) continue;

            if (fTime >= fFadeOutTime) break ;
            fTime += Time.deltaTime;

            switch (eFadeOutMode)
            {
                case E_S_EASING_MODE.E_NONE:
                    pUISprite.alpha = 1.0f - (Mathf.Lerp(0.0f, 1.0f, Mathf.InverseLerp(0.0f, fFadeOutTime, fTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_IN_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseInCubic(fTime / fFadeOutTime)));
                    break;
                case E_S_EASING_MODE.E_EASE_OUT_CUBIC:
                    pUISprite.alpha = 1.0f - (0.0f + (1.0f * EaseOutCubic(fTime / fFadeOutTime)));
                    break;
            }
        }

        pGameObject.SetActive(false);
    }

    /// <summary>
    /// Cubic ease-in t*t*t with t capped at 1; e.g. t 0.5 gives 0.125. Negative t is not raised,
    /// and fTime here is never below 0.
    /// </summary>
    private float EaseInCubic(float fDividedTime)
    {
        if (fDividedTime >= 1.0f) fDividedTime = 1.0f;

        return fDividedTime * fDividedTime * fDividedTime;
    }

    /// <summary>
    /// Cubic ease-out (t-1)^3+1 with t capped at 1: 0 maps to 0, 0.5 to 0.875 and 1 to 1.
    /// </summary>
    private float EaseOutCubic(float fDividedTime)
    {
        if (fDividedTime >= 1.0f) fDividedTime = 1.0f;

        fDividedTime -= 1.0f;

        return fDividedTime * fDividedTime * fDividedTime + 1.0f;
    }

    private void OnDestroy()
    {
        // Releases cached references when the object is destroyed.
        pAmendTransform = null;
        pBulletBase = null;
        pUISprite = null;
    }
    #endregion
}
