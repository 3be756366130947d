/*
 * Character death state. On entry it queues the game-over state, hides the character's sprite and
 * arrow sprites, disables its collider, erases the HP indicator and stops the radar particle;
 * Execute and Exit do nothing.
 */
using UnityEngine;

using MBelvotecLibrary;

public class SMultiCharacterDeadState : HState
{
    public SMultiCharacterStateMng pCharacterStateMng;

    public override void Enter(params object[] oParams)
    {
        EnterInCharacterDeadState();

        SCharacterHPMng.I.ForceEraseHPIndicator();
    }

    public override void Execute() 
    {
        
    }

    public override void Exit()
    {
        
    }

    private void EnterInCharacterDeadState()
    {
        SGameStateMng.I.AddState("SGameOverState", false);

        pCharacterStateMng.pUISprite.enabled = false;
        // With the collider off, the dead character no longer takes part in collisions.
        pCharacterStateMng.pCollider.enabled = false;

        for(int i = 0; i < pCharacterStateMng.pArrowUISpriteArray.Length; i++)
        {
            pCharacterStateMng.pArrowUISpriteArray[i].enabled = false;
        }

        SCharacterHPMng.I.ForceEraseHPIndicator();

        pCharacterStateMng.pCharacterRaderParticlePrefab.StopParticle();
    }

    private void OnDestroy()
    {

    }
}
