/*
 * Exposes a world scene record to behavior tree blackboards as a complex variable. Property reads
 * are answered by a switch on the property name, and method calls are dispatched by name, with
 * unknown names passed to the base class. The two position searches probe the physics scene around
 * a character. They return the first suitable logic position as an "x,y" string, or Const.Null
 * when none is found.
 */
using System;
using System.Globalization;
using UnityEngine;
using BehaviorTree;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public partial class WorldSceneVariable : BlackboardVariableBase
{
    /// <summary>
    /// The parameterless form fetches the scene from DataManager once, here, instead of on each
    /// property read.
    /// </summary>
    public WorldSceneVariable() : base(BComplexType.WorldScene)
    {
        worldSceneData = ManagerBase<DataManager>.Instance.GetWorldScene();
    }

    public WorldSceneVariable(WorldSceneData worldSceneData) : base(BComplexType.WorldScene)
    {
        this.worldSceneData = worldSceneData;
    }

    /// <summary>
    /// Boolean properties come back as the shared Const.True or Const.False values rather than new
    /// objects.
    /// </summary>
    public override IBValue GetProperty(string property)
    {
        switch (property)
        {
            case "TownID":
            {
                return new LongValue(worldSceneData.TownID);
            }
            case "InteriorID":
            {
                return new LongValue(worldSceneData.InteriorID.id);
            }
            case "BuildingID":
            {
                return new LongValue(worldSceneData.BuildingID.id);
            }
            case "BuildingRefID":
            {
                return new IntValue(worldSceneData.BuildingRefID);
            }
            case "IsOutdoor":
            {
                return worldSceneData.IsOutdoor() ? Const.True : Const.False;
            }
            case "IsMyTown":
            {
                // A scene counts as the player's town only when its TownID equals the HomeTownID
                // of the player's own avatar.
                return worldSceneData.TownID == ManagerBase<DataManager>.Instance.GetMyAvatar().HomeTownID ? Const.True : Const.False;
            }
            case "IsInHouse":
            {
                // IsInHouse and IsInBuilding test different identifier types, so an interior of
                // any other type makes both false.
                return worldSceneData.InteriorID.idType == IdentifierType.HouseInterior ? Const.True : Const.False;
            }
            case "IsInBuilding":
            {
                return worldSceneData.InteriorID.idType == IdentifierType.ShopInterior ? Const.True : Const.False;
            }
        }
        return base.GetProperty(property);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        // House interiors are read from DataManager, while shop interiors come from their live
        // controller in InteriorManager. Any other interior type yields Const.Null, and that case
        // still reports success.
        if (method == "GetInterior")
        {
            if (worldSceneData.InteriorID.idType == IdentifierType.HouseInterior)
            {
                HouseInteriorData houseInteriorData = ManagerBase<DataManager>.Instance.GetInterior<HouseInteriorData>(worldSceneData.InteriorID);
                returnVal = new InteriorDataVariable(houseInteriorData);
            }
            else if(worldSceneData.InteriorID.idType == IdentifierType.ShopInterior)
            {
                var controller = ManagerBase<InteriorManager>.Instance.FindController(worldSceneData.InteriorID) as ShopInteriorController;
                returnVal = new InteriorDataVariable(controller.GetInteriorData());
            }
            else
            {
                returnVal = Const.Null;
            }

            return MethodResult.Successful;
        }
        else if(method == "FindAdjacentMovablePosition")
        {
            return OnMethodFindAdjacentMovablePosition(ref returnVal, parameters);
        }
        else if (method == "FindAdjacentWaterPosition")
        {
            return OnMethodFindAdjacentWaterPosition(ref returnVal, parameters);
        }
        return base.CallMethod(blackboard, method, ref returnVal, parameters);
    }

    /// <summary>
    /// Needs exactly two parameters: a character reference and a game object reference. Up to five
    /// random directions are tried, and the first that is clear wins. If all five are blocked,
    /// Const.Null is returned with a successful result.
    /// </summary>
    MethodResult OnMethodFindAdjacentMovablePosition(ref IBValue returnVal, params IBValue[] parameters)
    {
        if (parameters.Length != 2)
        {
            returnVal = Const.Null;
            return MethodResult.ParametersMismatch;
        }

        // Params
        var characterVariable = parameters[0].GetReference() as CharacterVariable;
        var character = characterVariable.Character;
        var targetVariable = parameters[1].GetReference() as GameObjectVariable;

        var isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();

        // The origin is raised 1.2 units, matching the 1.2 height offset used for charPosTemp, so
        // the cast runs roughly level above the ground.
        var charPos = character.transform.position + character.transform.up * 1.2f;        
        returnVal = Const.Null;
        // The random directions are built relative to the target's facing rather than the
        // character's.
        var targetRot = Quaternion.LookRotation(targetVariable.GameObject.transform.forward);
        for (int k = 0; k < 5; ++k)
        {                      
            // The side is picked by Random.Range(0, 2), which returns 0 or 1. Blending forward
            // toward that side by t in [0, 0.5] turns the direction up to 45 degrees; for example,
            // t = 0.5 gives (±0.5, 0, 0.5) before rotation.
            var axisDirection = Vector3.Lerp(Vector3.forward, UnityEngine.Random.Range(0, 2) > 0 ? Vector3.right : -Vector3.right, UnityEngine.Random.Range(0f, 0.5f));
            // The direction is normalized in logic space, so the probe point is one logic unit
            // from the character's current logic position.
            var randomDir = (MathFunctions.GetLogicPosByPhysicPos(isOutdoor, charPos + targetRot * axisDirection) - character.currentPosition).normalized;
            var randomDirNormalized = randomDir;
            RaycastHit hitInfo;
            var charPosTemp = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, character.currentPosition + randomDirNormalized, character.currentHeight + 1.2f);
            var dir = (charPosTemp - charPos).normalized;

            // A sphere of radius 0.5 is swept 1.5 units along the move-collision mask, and the
            // direction is accepted only when nothing is hit.
            if (!Physics.SphereCast(charPos, 0.5f, dir, out hitInfo, 1.5f, LayerDef.maskForMoveCollision))
            {
                var randomMovePos = MathFunctions.GetLogicPosByPhysicPos(isOutdoor, charPos + dir * 1.5f);
                // The result is returned as an "x,y" string of logic coordinates, using the
                // invariant culture's number format.
                returnVal = new StringValue(string.Format(CultureInfo.InvariantCulture, "{0},{1}", randomMovePos.x, randomMovePos.y));
                break;
            }
        }
        return MethodResult.Successful;
    }

    /// <summary>
    /// Needs exactly one character parameter. Directions are tried in the enum's declared order,
    /// and the first water cell found is the one returned.
    /// </summary>
    MethodResult OnMethodFindAdjacentWaterPosition(ref IBValue returnVal, params IBValue[] parameters)
    {
        if (parameters.Length != 1)
        {
            returnVal = Const.Null;
            return MethodResult.ParametersMismatch;
        }

        // Params
        var characterVariable = parameters[0].GetReference() as CharacterVariable;
        var character = characterVariable.Character;
        var gridPos = character.CurrentGridPos;
        var isOutdoor = ManagerBase<DataManager>.Instance.IsOutdoor();

        returnVal = Const.Null;

        foreach (Direction dir in Enum.GetValues(typeof(Direction)))
        {
            if (dir == Direction.Undefined)
            {
                continue;
            }
            // The offset is doubled, so cells two steps away are tested; for example, an offset of
            // (1, 0) moves gridX by 2.
            var offset = MathFunctions.GetGridOffsetFromDirection(dir) * 2;
            var gridPosTemp = new GridPos(gridPos.gridX + (int)offset.x, gridPos.gridY + (int)offset.y);
            var logicPos = MathFunctions.GetLogicPosByGridPos(gridPosTemp);
            var physicPos = MathFunctions.GetWorldPhysicPosByLogicPos(isOutdoor, logicPos, 0f);

            RaycastHit hitInfo;
            // The ray starts 39 units above the cell and travels 40, reaching 1 unit below it.
            // Because ground is in the mask too, ground lying above water blocks a match.
            if (Physics.Raycast(physicPos + Vector3.up * 39, -Vector3.up, out hitInfo, 40, LayerDef.maskForGround | LayerDef.maskForWater))
            {
                if (hitInfo.transform != null && hitInfo.transform.gameObject.layer == LayerDef.water)
                {
                    returnVal = new StringValue(string.Format(CultureInfo.InvariantCulture, "{0},{1}", logicPos.x, logicPos.y));
                    break;
                }
            }
        }
        return MethodResult.Successful;
    }
}
