using UnityEngine;
using MBelvotecLibrary;

// #################### DIRECTIONS ########################
// Character     : (Parent) (Normal State, Character Mng) - Multi
// Show Up State : (Parent) (Character Mng)
// Character Mng : (Parent)
// ########################################################

public class SMultiCharacterShowUpState : HState
{
    public SMultiCharacterStateMng pCharacterStateMng;

    public override void Enter(params object[] oParams)
    {
        pCharacterStateMng.pCharacterRaderParticlePrefab.ExcuteParticle();
        pCharacterStateMng.ChangeState("SMultiCharacterNormalState");
    }
    public override void Execute()
    {
    }
    public override void Exit()
    {
        pCharacterStateMng.pTransform.localPosition = pCharacterStateMng.pMultiNormalState.pCharacterMultiCurPos;
    }
    void OnDestroy()
    {
        pCharacterStateMng = null;
    }
}
