/*
 * Equips the equipment entry with ID 22001 unless it is already in hand. While the UI shows a
 * dialog it keeps the talk animation going and faces the camera each frame, and it returns to Idle
 * once the dialog closes. Leave unequips the tool.
 */
using UnityEngine;

public class CharacterStatePhoneAnswer : CharacterState
{
    bool notifyAnswer = false;

    public CharacterStatePhoneAnswer(int questId) : base(E_CHARACTER_STATE.PHONE_ANSWER)
    {
    }

    public override void Enter()
    {
        var tool = character.GetEquippedTool();

        const int phoneId = 22001;
        if(tool == null || tool.equipmentRef.ID != phoneId)
        {
            CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[phoneId], false);
        }
    }
    
    public override void Update()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Dialog)
        {
            character.ChangeCharacterAnimation("talk01", true, false);
        }
        else
        {
            manager.ChangeState(new CharacterStateIdle(), false);
        }
        // The camera's physical position is converted into logic space so that the facing angle
        // uses the same coordinates as the character.
        Vector3 physicalCameraPos = GameManager.Scene.CameraController.currentPosition;
        Vector2 logicCameraPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), physicalCameraPos);
        character.targetAngle = MathFunctions.GetTargetAngle(character, logicCameraPos);
    }

    public override void Leave()
    {
        CharacterHelper.UnequipTool(character, true);
    }
}
