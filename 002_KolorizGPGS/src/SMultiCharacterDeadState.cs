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

    /// <summary>
    /// Queues game over, then hides and disables the local character and its indicators.
    /// </summary>
    private void EnterInCharacterDeadState()
    {
        SGameStateMng.I.AddState("SGameOverState", false);

        SCharacterStateMng.I.pUISprite.enabled = false;
        SCharacterStateMng.I.pCollider.enabled = false;

        for(int i = 0; i < SCharacterStateMng.I.pArrowUISpriteArray.Length; i++)
        {
            SCharacterStateMng.I.pArrowUISpriteArray[i].enabled = false;
        }

        SCharacterHPMng.I.ForceEraseHPIndicator();

        SCharacterStateMng.I.pCharacterRaderParticlePrefab.StopParticle();
    }

    private void OnDestroy()
    {

    }
}
