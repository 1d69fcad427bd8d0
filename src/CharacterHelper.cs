/*
 * Static helpers that set up and restyle character GameObjects: bone colliders, hair and skin
 * shader colours, equipment parts and socket items, prop-attached and emotion states, and tool
 * actions of the player character. Equipment flows from appearance data through ApplyOutfit, which
 * sends each socket to ChangeOutfit, ChangeHairAndHairColor or ChangeEmptyOutfit, and from there
 * to the character's ChangeParts or ChangeSocketItem. EquipItem and UnequipItem update the
 * appearance data first and then re-apply the whole outfit, so that order matters. Records come
 * from BlueprintStorage tables, and LoadEquip fills an EquipParts component from the same
 * appearance data.
 */
using System;
using System.Collections.Generic;

using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public static class CharacterHelper
{
    /// <summary>
    /// Makes a bone touchable by giving it a sphere collider and a kinematic, gravity-free
    /// Rigidbody, then moving it to the touchable layer. Existing components are reused rather than
    /// duplicated, so calling this again on the same bone only overwrites center and radius.
    /// </summary>
    public static void AddSphereCollider(Transform bone, Vector3 center, float radius)
    {
        SphereCollider sphereCollider = bone.gameObject.GetComponent<SphereCollider>();
        if (sphereCollider == null)
        {
            sphereCollider = bone.gameObject.AddComponent<SphereCollider>();
        }

        sphereCollider.center = center;
        sphereCollider.radius = radius;

        // A kinematic body is not moved by the physics simulation, so the collider keeps following
        // the animated bone transform.
        Rigidbody rigidbody = bone.gameObject.GetComponent<Rigidbody>();
        if (rigidbody == null)
        {
            rigidbody = bone.gameObject.AddComponent<Rigidbody>();
        }

        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;

        bone.gameObject.layer = LayerDef.touchable;
    }

    /// <summary>
    /// Same setup as AddSphereCollider but with a capsule. Direction is Unity's capsule axis index
    /// (0 = X, 1 = Y, 2 = Z). The capsule's center is not set here, so a reused collider keeps its
    /// previous center and a new one keeps Unity's default.
    /// </summary>
    public static void AddCapsuleCollider(Transform bone, float radius, float height, int direction)
    {
        CapsuleCollider capsuleCollider = bone.gameObject.GetComponent<CapsuleCollider>();
        if (capsuleCollider == null)
        {
            capsuleCollider = bone.gameObject.AddComponent<CapsuleCollider>();
        }

        capsuleCollider.radius = radius;
        capsuleCollider.height = height;
        capsuleCollider.direction = direction;

        Rigidbody rigidbody = bone.gameObject.GetComponent<Rigidbody>();
        if (rigidbody == null)
        {
            rigidbody = bone.gameObject.AddComponent<Rigidbody>();
        }

        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;

        bone.gameObject.layer = LayerDef.touchable;
    }

    /// <summary>
    /// Ensures the character has a direct child named "ACollider" that carries a small trigger
    /// capsule, a kinematic Rigidbody and a CharacterAvoidance component, on the
    /// "CharacterAvoidance" layer.
    /// </summary>
    public static void AddAvoidanceCollider(GameObject character)
    {
        // Transform.Find searches only by path under this transform, so an "ACollider" nested
        // deeper is not found and a new one is created.
        Transform trAvoidance = character.transform.Find("ACollider");
        if (trAvoidance == null)
        {
            // The child is created with the CapsuleCollider already attached, which lets the
            // GetComponent call below find it on a new object.
            GameObject goAvoidance = new GameObject("ACollider", typeof(CapsuleCollider));
            trAvoidance = goAvoidance.transform;
            trAvoidance.parent = character.transform;

            // Local position and rotation are zeroed after parenting so the avoidance capsule sits
            // at the character's own origin and facing.
            trAvoidance.localPosition = Vector3.zero;
            trAvoidance.localRotation = Quaternion.identity;
        }

        CapsuleCollider capsuleCollider = trAvoidance.GetComponent<CapsuleCollider>();
        // Shape values are applied every call, also to a reused child. With height 0.5, radius 0.2
        // and center y 0.5, the capsule spans from y 0.25 to y 0.75 above the character origin.
        capsuleCollider.isTrigger = true;
        capsuleCollider.height = 0.5f;
        capsuleCollider.radius = 0.2f;
        capsuleCollider.center = new Vector3(0.0f, 0.5f, 0.0f);

        Rigidbody rigidbody = trAvoidance.GetComponent<Rigidbody>();
        if (rigidbody == null)
        {
            rigidbody = trAvoidance.gameObject.AddComponent<Rigidbody>();
        }

        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;

        // The returned component is discarded; the call is made only for its effect on the
        // avoidance object.
        GOHelper.GetComponent<CharacterAvoidance>(trAvoidance.gameObject);

        trAvoidance.gameObject.layer = LayerMask.NameToLayer("CharacterAvoidance");
    }

    /// <summary>
    /// Writes three hair colours plus rim colour and power into the material of each Renderer
    /// reached through GOHelper.ForeachRecursively from the given part. A null part is ignored.
    /// </summary>
    public static void SetHairColor(GameObject part, Color color1, Color color2, Color color3, Color rimColor, float rimPower)
    {
        if (part == null)
        {
            return;
        }

        GOHelper.ForeachRecursively(part, (GameObject go) =>
        {
            Renderer rnd = go.GetComponent<Renderer>();
            if (rnd != null)
            {
                // Reading Renderer.material gives each renderer its own material instance, so
                // these colours affect only this part, not other objects sharing the same material
                // asset.
                rnd.material.SetColor("_Color", color1);
                rnd.material.SetColor("_SubColorG", color2);
                rnd.material.SetColor("_SubColorB", color3);

                rnd.material.SetColor("_RimColor", rimColor);
                rnd.material.SetFloat("_RimPower", rimPower);
            }
        });
    }

    /// <summary>
    /// Applies skin tint and rim settings to every Renderer under the part, including inactive
    /// children because of the true argument. A null part is ignored.
    /// </summary>
    public static void SetFaceSkinColor(GameObject part, Color skinTintColor, Color rimColor, float rimPower)
    {
        if (part == null)
        {
            return;
        }

        Renderer[] renderers = part.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)
        {
            renderer.material.SetColor("_SkinTint", skinTintColor);
            renderer.material.SetColor("_RimColor", rimColor);
            renderer.material.SetFloat("_RimPower", rimPower);
        }
    }

    /// <summary>
    /// Body variant of SetFaceSkinColor: the caller supplies tint and rim power, but the rim colour
    /// is the fixed value on the line below instead of a parameter.
    /// </summary>
    public static void SetBodySkinColor(GameObject part, Color skinTintColor, float rimPower)
    {
        if (part == null)
        {
            return;
        }

        Renderer[] renderers = part.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)
        {
            renderer.material.SetColor("_SkinTint", skinTintColor);
            renderer.material.SetColor("_RimColor", new Color32(0x41, 0x41, 0x3C, 0xFF));
            renderer.material.SetFloat("_RimPower", rimPower);
        }
    }

    /// <summary>
    /// Returns true for the plain movement and animation states, and otherwise falls back to
    /// IsPropAttachedFreeState. For example SIT_IDLE counts as walkable through that fallback,
    /// while SIT_START returns false from both checks.
    /// </summary>
    public static bool IsWalkableState(E_CHARACTER_STATE state)
    {
        switch (state)
        {
            case E_CHARACTER_STATE.IDLE:
            case E_CHARACTER_STATE.IDLE_FOR_EMOTION:
            case E_CHARACTER_STATE.WALK:
            case E_CHARACTER_STATE.RUN:
            case E_CHARACTER_STATE.TURN:
            case E_CHARACTER_STATE.PLAY_ANIM:
                return true;
            default:
                return IsPropAttachedFreeState(state);
        }
    }

    /// <summary>
    /// True for every state in which the character is tied to a prop: the start, idle and end
    /// phases of sit, lie and play, the NPLAY phases, and BEAUTY_WAIT.
    /// </summary>
    public static bool IsPropAttachedState(E_CHARACTER_STATE state)
    {
        switch (state)
        {
            case E_CHARACTER_STATE.SIT_IDLE:
            case E_CHARACTER_STATE.SIT_START:
            case E_CHARACTER_STATE.SIT_END:
            case E_CHARACTER_STATE.LIE_IDLE:
            case E_CHARACTER_STATE.LIE_START:
            case E_CHARACTER_STATE.LIE_END:
            case E_CHARACTER_STATE.PLAY_IDLE:
            case E_CHARACTER_STATE.PLAY_START:
            case E_CHARACTER_STATE.PLAY_END:
            case E_CHARACTER_STATE.NPLAY_READY:
            case E_CHARACTER_STATE.NPLAY_HOLD:
            case E_CHARACTER_STATE.NPLAY_IDLE:
            case E_CHARACTER_STATE.NPLAY_START:
            case E_CHARACTER_STATE.NPLAY_END:
            case E_CHARACTER_STATE.BEAUTY_WAIT:
                return true;
        }
        return false;
    }

    /// <summary>
    /// A subset of IsPropAttachedState: the prop-attached states from which IsWalkableState also
    /// allows walking. It includes the idle phases, NPLAY_HOLD, NPLAY_START and BEAUTY_WAIT, but no
    /// START or END phase of sit, lie or play.
    /// </summary>
    public static bool IsPropAttachedFreeState(E_CHARACTER_STATE state)
    {
        switch (state)
        {
            case E_CHARACTER_STATE.NPLAY_HOLD:
            case E_CHARACTER_STATE.NPLAY_IDLE:
            case E_CHARACTER_STATE.NPLAY_START:
            case E_CHARACTER_STATE.SIT_IDLE:
            case E_CHARACTER_STATE.LIE_IDLE:
            case E_CHARACTER_STATE.PLAY_IDLE:
            case E_CHARACTER_STATE.BEAUTY_WAIT:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Snaps a character onto a prop action point and puts it straight into the matching idle
    /// state. OccupyProp must succeed first; if it refuses, the character is left where it was.
    /// </summary>
    public static void SetPropAttached(CharacterBase character, TraitPropActionPoint traitActionPoint, Core.Action idleHandler = null)
    {
        // The socket transform gives position and yaw; FindActionSocket may return null, in which
        // case OccupyProp is given no front point.
        Transform trSocket = traitActionPoint.GetSocketPoint(null);
        ActionSocket socket = traitActionPoint.FindActionSocket(trSocket);

        if (character.OccupyProp(traitActionPoint, socket != null ? socket.frontPoint : null) == false)
        {
            return;
        }

        // Position is converted from physics to logic coordinates, but height is taken from the
        // action point's own transform, not the socket. ForceUpdatePhysics then pushes these
        // values out before the state changes.
        Vector2 logicPos = MathFunctions.GetLogicPosByPhysicPos(character.isOutdoor, trSocket.position);
        character.SetPosition(logicPos);
        character.SetHeight(traitActionPoint.transform.position.y);
        character.SetAngle(trSocket.eulerAngles.y);
        character.ForceUpdatePhysics();

        // The state is picked by the concrete action point type, checked in the order lie, sit,
        // play. An action point of none of these types, or a play point with neither FX actor
        // component, gets the new position but no state change.
        if (traitActionPoint is TraitPropActionPointLie)
        {
            character.ChangeState(new CharacterStateLieIdle(idleHandler, null), true);
        }
        else if (traitActionPoint is TraitPropActionPointSit)
        {
            character.ChangeState(new CharacterStateSitIdle((traitActionPoint as TraitPropActionPointSit).sitType, idleHandler, null), true);
        }
        else if (traitActionPoint is TraitPropActionPointPlay)
        {
            // The single-actor play component takes precedence: its idle animation starts before
            // the character enters PlayIdle. Only when it is absent is the N-actor component
            // tried, which starts at NPlayReady instead.
            TraitPropFXActorPlay traitComponent = traitActionPoint.GetComponent<TraitPropFXActorPlay>();
            if (traitComponent != null)
            {
                traitComponent.PlayIdle();
                character.ChangeState(new CharacterStatePlayIdle(traitComponent, idleHandler, null), true);
            }
            else
            {
                TraitPropFXNActorPlay traitNComponent = traitActionPoint.GetComponent<TraitPropFXNActorPlay>();
                if (traitNComponent != null)
                {
                    character.ChangeState(new CharacterStateNPlayReady(traitNComponent, idleHandler, null), true);
                }
            }
        }
    }

    /// <summary>
    /// Looks up a hair equipment record and passes its socket and anim set to ChangeParts with the
    /// four colours converted by ToUnityRGB. IDs of zero or below are ignored without a warning; a
    /// lookup that yields null logs a warning and returns.
    /// </summary>
    public static void ChangeHairAndHairColor(CharacterBase character, int equipmentRefID, QuavaRix.Color color1, QuavaRix.Color color2, QuavaRix.Color color3, QuavaRix.Color rimColor, float rimPower, bool playAnim = true)
    {
        if (equipmentRefID <= 0)
        {
            return;
        }

        Equipment itemRef = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
        if (itemRef == null)
        {
            DCon.LogWarning("Hair Item is null : itemRefID=" + equipmentRefID);
            return;
        }

        character.ChangeParts(
            socketType: itemRef.Socket,
            equipmentRef: itemRef,
            color1: color1.ToUnityRGB(),
            color2: color2.ToUnityRGB(),
            color3: color3.ToUnityRGB(),
            rimColor: rimColor.ToUnityRGB(),
            rimPower: rimPower,
            animSet: itemRef.AnimSet,
            playAnim: playAnim);
    }

    /// <summary>
    /// Applies one equipment record with skin colours. Accessory and hand sockets go to
    /// ChangeSocketItem, which takes no colours. All other sockets go to ChangeParts with the skin
    /// tint as color1 and fixed magenta for color2 and color3, values this path never reads from
    /// its inputs.
    /// </summary>
    public static void ChangeOutfit(CharacterBase character, int equipmentRefID, Color skinTintColor, Color rimColor, float rimPower, bool playAnim = true)
    {
        if (equipmentRefID <= 0)
        {
            return;
        }

        Equipment itemRef = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
        if (itemRef == null)
        {
            DCon.LogWarning("Equipment is null: equipmentRefID=" + equipmentRefID);
            return;
        }

        switch (itemRef.Socket)
        {
            case Socket.HeadAcc:
            case Socket.BodyAcc:
            case Socket.RightHand:
            case Socket.LeftHand:
                character.ChangeSocketItem(itemRef.Socket, itemRef, playAnim);
                break;
            default:
                character.ChangeParts(
                    socketType: itemRef.Socket,
                    equipmentRef: itemRef,
                    color1: skinTintColor,
                    color2: Color.magenta,
                    color3: Color.magenta,
                    rimColor: rimColor,
                    rimPower: rimPower,
                    animSet: itemRef.AnimSet,
                    playAnim: playAnim);
                break;
        }
    }

    /// <summary>
    /// Clears a socket by sending a null equipment record down the same route ChangeOutfit would
    /// use for that socket, with no animation, zero rim power and an empty anim set.
    /// </summary>
    private static void ChangeEmptyOutfit(CharacterBase character, Socket socket)
    {
        switch (socket)
        {
            case Socket.HeadAcc:
            case Socket.BodyAcc:
            case Socket.RightHand:
            case Socket.LeftHand:
                character.ChangeSocketItem(socket, null, false);
                break;
            default:
                character.ChangeParts(
                    socketType: socket,
                    equipmentRef: null,
                    color1: Color.magenta,
                    color2: Color.magenta,
                    color3: Color.magenta,
                    rimColor: Color.magenta,
                    rimPower: 0.0f,
                    animSet: string.Empty,
                    playAnim: false);
                break;
        }
    }

    /// <summary>
    /// Re-applies every socket of the appearance data onto a live character. Null entries and
    /// sockets flagged in Invisibles are cleared; hair is held back and applied once after the
    /// loop, so it always comes after every other socket regardless of dictionary order.
    /// </summary>
    public static void ApplyOutfit(CharacterAppearenceData appearenceData, CharacterBase character, Socket playAnimSocket = Socket.Undefined)
    {
        if (appearenceData.Outfit == null)
        {
            return;
        }

        if (character == null)
        {
            return;
        }

        Dictionary<Socket, bool> invisibles = appearenceData.Invisibles;
        // Both colour records are read before the loop. A null skin colour record makes the loop
        // skip every non-hair part silently, leaving those sockets as they were.
        HairColor hairColorRef = BlueprintStorage.Instance.Tables.HairColor[appearenceData.HairColorRefID];
        SkinColor skinColorRef = BlueprintStorage.Instance.Tables.SkinColor[appearenceData.SkinColorRefID];

        Equipment hairItemRef = null;

        foreach (KeyValuePair<Socket, Equipment> pair in appearenceData.Outfit)
        {
            if (pair.Value == null)
            {
                ChangeEmptyOutfit(character, pair.Key);
                continue;
            }

            // Invisibility is checked only for non-null entries, and both cases end in the same
            // clearing call.
            if (invisibles != null && invisibles[pair.Key] == true)
            {
                ChangeEmptyOutfit(character, pair.Key);
                continue;
            }

            if (pair.Key == Socket.Hair)
            {
                hairItemRef = pair.Value;
            }
            else
            {
                if (skinColorRef != null)
                {
                    // playAnim is true only for the entry whose socket equals playAnimSocket. For
                    // example, with Outfit {Body: shirt, HeadAcc: null, Hair: bob} and
                    // playAnimSocket Body, HeadAcc is cleared, the shirt animates, and the hair is
                    // applied afterward without animation.
                    ChangeOutfit(
                        character: character,
                        equipmentRefID: pair.Value.ID,
                        skinTintColor: skinColorRef.BaseColor.ToUnityRGB(),
                        rimColor: skinColorRef.RimColor.ToUnityRGB(),
                        rimPower: skinColorRef.RimPower,
                        playAnim: playAnimSocket == pair.Key);
                }
            }
        }

        // When the hair entry was null or invisible, hairItemRef stays null and the hair socket
        // was already cleared inside the loop.
        if (hairItemRef != null)
        {
            ChangeHairAndHairColor(
                character: character,
                equipmentRefID: hairItemRef.ID,
                color1: hairColorRef.ColorR,
                color2: hairColorRef.ColorG,
                color3: hairColorRef.ColorB,
                rimColor: hairColorRef.RimColor,
                rimPower: hairColorRef.RimPower,
                playAnim: playAnimSocket == hairItemRef.Socket);
        }
    }

    /// <summary>
    /// Puts a character into a state, walking there first if needed. Within 1.0 logic units and 30
    /// degrees of the target it stops and switches at once; otherwise it moves to the ground
    /// position found by raycast and hands the state to MoveTo.
    /// </summary>
    public static void ChangeStateSync(CharacterBase character, CharacterState state, Vector2 targetPos, float targetAngle)
    {
        // The angle difference is taken directly without wrapping, so 350 and 10 differ by 340 and
        // take the move branch.
        if ((Vector2.Distance(character.currentPosition, targetPos) < 1.0f) && (Mathf.Abs(character.currentAngle - targetAngle) < 30.0f))
        {
            character.StopMove(false);
            character.ChangeState(state, false);
        }
        else
        {
            // The target is given in logic coordinates, so it is converted to a physics position
            // on ground found with the ground-height layer mask.
            Vector3 physicsPos = MathFunctions.GetRayCastPhysicPosByLogicPos(character.isOutdoor, targetPos, LayerDef.maskForGroundHeight);
            character.MoveTo(physicsPos, 0.0f, state);
        }
    }

    /// <summary>
    /// Maps blueprint emotion values to the runtime enum, mostly one to one by name; Confuse,
    /// Twinkle and Follow map to CONFUSION, LIMPID and GO. Any unlisted value yields DEFAULT, which
    /// the ExpressEmotion overload below treats as doing nothing.
    /// </summary>
    public static E_EMOTION_STATE GetEmotionState(QuavaRix.Blueprint.EmotionState emotionState)
    {
        switch (emotionState)
        {
            case QuavaRix.Blueprint.EmotionState.Smile: return global::E_EMOTION_STATE.SMILE;
            case QuavaRix.Blueprint.EmotionState.Joy: return global::E_EMOTION_STATE.JOY;
            case QuavaRix.Blueprint.EmotionState.Angry: return global::E_EMOTION_STATE.ANGRY;
            case QuavaRix.Blueprint.EmotionState.Sad: return global::E_EMOTION_STATE.SAD;
            case QuavaRix.Blueprint.EmotionState.Confuse: return global::E_EMOTION_STATE.CONFUSION;
            case QuavaRix.Blueprint.EmotionState.Question: return global::E_EMOTION_STATE.QUESTION;
            case QuavaRix.Blueprint.EmotionState.Boring: return global::E_EMOTION_STATE.BORING;
            case QuavaRix.Blueprint.EmotionState.Pain: return global::E_EMOTION_STATE.PAIN;
            case QuavaRix.Blueprint.EmotionState.Lonely: return global::E_EMOTION_STATE.LONELINESS;
            case QuavaRix.Blueprint.EmotionState.Yes: return global::E_EMOTION_STATE.YES;
            case QuavaRix.Blueprint.EmotionState.No: return global::E_EMOTION_STATE.NO;
            case QuavaRix.Blueprint.EmotionState.Laugh: return global::E_EMOTION_STATE.LAUGHTER;
            case QuavaRix.Blueprint.EmotionState.Roll: return global::E_EMOTION_STATE.ROLLING;
            case QuavaRix.Blueprint.EmotionState.Kiss: return global::E_EMOTION_STATE.KISS;
            case QuavaRix.Blueprint.EmotionState.HandKiss: return global::E_EMOTION_STATE.HANDKISS;
            case QuavaRix.Blueprint.EmotionState.Pretty: return global::E_EMOTION_STATE.PRETTY;
            case QuavaRix.Blueprint.EmotionState.Greet: return global::E_EMOTION_STATE.GREETING;
            case QuavaRix.Blueprint.EmotionState.Bow: return global::E_EMOTION_STATE.BOW;
            case QuavaRix.Blueprint.EmotionState.Frustrate: return global::E_EMOTION_STATE.FRUSTRATION;
            case QuavaRix.Blueprint.EmotionState.Shy: return global::E_EMOTION_STATE.SHY;
            case QuavaRix.Blueprint.EmotionState.Think: return global::E_EMOTION_STATE.THINK;
            case QuavaRix.Blueprint.EmotionState.Tease: return global::E_EMOTION_STATE.TEASE;
            case QuavaRix.Blueprint.EmotionState.Scare: return global::E_EMOTION_STATE.SCARE;
            case QuavaRix.Blueprint.EmotionState.Surprise: return global::E_EMOTION_STATE.SURPRISE;
            case QuavaRix.Blueprint.EmotionState.Applaud: return global::E_EMOTION_STATE.APPLAUD;
            case QuavaRix.Blueprint.EmotionState.Apology: return global::E_EMOTION_STATE.APOLOGY;
            case QuavaRix.Blueprint.EmotionState.Love: return global::E_EMOTION_STATE.LOVE;
            case QuavaRix.Blueprint.EmotionState.Twinkle: return global::E_EMOTION_STATE.LIMPID;
            case QuavaRix.Blueprint.EmotionState.Serious: return global::E_EMOTION_STATE.SERIOUS;
            case QuavaRix.Blueprint.EmotionState.Follow: return global::E_EMOTION_STATE.GO;
            default: return E_EMOTION_STATE.DEFAULT;
        }
    }

    /// <summary>
    /// Finds an emotion record by name through a linear scan of the table, matching the record's
    /// State enum name case-insensitively, so "smile" and "Smile" both match Smile. Only the first
    /// match is used; no match does nothing.
    /// </summary>
    public static void ExpressEmotion(CharacterBase character, string emotion, bool lookAt = false)
    {
        foreach (KeyValuePair<int, QuavaRix.Blueprint.Emotion> kv in BlueprintStorage.Instance.Tables.Emotion.Records)
        {
            if (string.Compare(kv.Value.State.ToString(), emotion, true) == 0)
            {
                CharacterHelper.ExpressEmotion(character, kv.Value, lookAt);
                break;
            }
        }
    }

    /// <summary>
    /// Does nothing for DEFAULT. Otherwise path movement stops first, the character enters the
    /// emotion idle state, and only then is the emotion played, so the emotion is not cut off by a
    /// movement state.
    /// </summary>
    public static void ExpressEmotion(CharacterBase character, E_EMOTION_STATE emotionState, FacialExpressions facialExpr, bool lookAtCamera = false)
    {
        if (emotionState != global::E_EMOTION_STATE.DEFAULT)
        {
            character.StopPathMove(lookAtCamera);
            character.ChangeState(new CharacterStateIdleForEmotion(), false);
            character.ExpressEmotion(emotionState, facialExpr);
        }
    }

    /// <summary>
    /// Chooses the facial expression by gender: Male uses MaleFacialExpr and any other gender uses
    /// FemaleFacialExpr.
    /// </summary>
    public static void ExpressEmotion(CharacterBase character, QuavaRix.Blueprint.Emotion emotionRef, bool lookAtCamera = false)
    {
        E_EMOTION_STATE emotionState = CharacterHelper.GetEmotionState(emotionRef.State);
        CharacterHelper.ExpressEmotion(
            character: character,
            emotionState: emotionState,
            facialExpr: character.Gender == Gender.Male ? emotionRef.MaleFacialExpr : emotionRef.FemaleFacialExpr,
            lookAtCamera: lookAtCamera);
    }

    /// <summary>
    /// Player counterpart of the string overload of ExpressEmotion: same case-insensitive
    /// first-match scan, then the record overload with the given target.
    /// </summary>
    public static void ExpressPlayerEmotion(string emotion, GameObject emotionTarget, bool lookAtFront)
    {
        foreach (KeyValuePair<int, QuavaRix.Blueprint.Emotion> kv in BlueprintStorage.Instance.Tables.Emotion.Records)
        {
            if (string.Compare(kv.Value.State.ToString(), emotion, true) == 0)
            {
                ExpressPlayerEmotion(kv.Value, emotionTarget, lookAtFront);
                break;
            }
        }
    }

    /// <summary>
    /// The target is stored on the player character before the emotion is expressed, so it is
    /// already set when the emotion state starts.
    /// </summary>
    public static void ExpressPlayerEmotion(QuavaRix.Blueprint.Emotion emotionRef, GameObject emotionTarget, bool lookAtCamera = false)
    {
        PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        playerCharacter.emotionTarget = emotionTarget;
        ExpressEmotion(playerCharacter, emotionRef, lookAtCamera);
    }

    /// <summary>
    /// Records the item in the appearance data, then rebuilds the whole outfit; when playAnim is
    /// true only the item's own socket animates.
    /// </summary>
    public static void EquipItem(AvatarData avatarData, Equipment itemRef, bool playAnim)
    {
        avatarData.Appearence.SetEquipment(itemRef);
        ApplyOutfit(avatarData.Appearence, avatarData.Character, playAnim ? itemRef.Socket : Socket.Undefined);
    }

    /// <summary>
    /// Looks the record up by ID; the lookup result is passed on unchecked.
    /// </summary>
    public static void EquipItem(AvatarData avatarData, int equipmentRefID, bool playAnim)
    {
        EquipItem(avatarData, BlueprintStorage.Instance.Tables.Equipment[equipmentRefID], playAnim);
    }

    /// <summary>
    /// NPC counterpart of EquipItem, using the NPC's appearance data and character object.
    /// </summary>
    public static void EquipItem(NpcData npcData, Equipment equipmentRef, bool playAnim)
    {
        npcData.appearence.SetEquipment(equipmentRef);
        ApplyOutfit(npcData.appearence, npcData.npc, playAnim ? equipmentRef.Socket : Socket.Undefined);
    }

    /// <summary>
    /// The record is read only for its socket; that socket is unset and the whole outfit is
    /// re-applied, so the socket is cleared through ChangeEmptyOutfit.
    /// </summary>
    public static void UnequipItem(AvatarData avatarData, int equipmentRefID, bool playAnim)
    {
        var itemRef = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
        avatarData.Appearence.UnsetEquipment(itemRef.Socket);
        ApplyOutfit(avatarData.Appearence, avatarData.Character, playAnim ? itemRef.Socket : Socket.Undefined);
    }

    public static void UnequipItem(NpcData npcData, int equipmentRefID, bool playAnim)
    {
        var itemRef = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
        npcData.appearence.UnsetEquipment(itemRef.Socket);
        ApplyOutfit(npcData.appearence, npcData.npc, playAnim ? itemRef.Socket : Socket.Undefined);
    }

    /// <summary>
    /// Changes only the character's socket item; unlike EquipItem it does not touch appearance
    /// data.
    /// </summary>
    public static void EquipTool(CharacterBase character, Equipment equipmentRef, bool playAnim = true)
    {
        character.ChangeSocketItem(equipmentRef.Socket, equipmentRef, playAnim);
    }

    /// <summary>
    /// Clears the socket of the currently equipped tool, if any; with no tool equipped nothing
    /// happens.
    /// </summary>
    public static void UnequipTool(CharacterBase character, bool playAnim = true)
    {
        CharacterBase.EquipmentResource equippedTool = character.GetEquippedTool();
        if (equippedTool != null)
        {
            character.ChangeSocketItem(equippedTool.equipmentRef.Socket, null, playAnim);
        }
    }

    /// <summary>
    /// Equips a tool on the player only when no tool is held or the same tool is already held, then
    /// stops movement. A different tool already held, or an ID with no record, returns false
    /// without changes.
    /// </summary>
    public static bool PlayActionTryEquipTool(int equipmentRefID)
    {
        var itemRef = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
        if (itemRef != null)
        {
            var playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            var tool = playerCharacter.GetEquippedTool();
            if (tool == null || tool.equipmentRef.ID == equipmentRefID)
            {
                EquipTool(playerCharacter, itemRef, true);
                playerCharacter.StopMove(false);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Removes the player's tool without animation and resets the UI to its basic state; returns
    /// true whether or not a tool was held.
    /// </summary>
    public static bool PlayerActionTryUnequipTool()
    {
        var playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        UnequipTool(playerCharacter, false);
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        return true;
    }

    /// <summary>
    /// Stops the player and turns it in place toward a target. When the target is the player
    /// itself, the aim point is the player position plus a front direction derived from the player
    /// and main camera positions, shifted 0.5 along world right.
    /// </summary>
    public static void PlayerActionTurnToward(PlayerCharacter playerCharacter, GameObject target)
    {
        if (playerCharacter == null)
        {
            return;
        }

        playerCharacter.StopMove(false);

        Vector3 targetPos;

        if (playerCharacter.gameObject == target)
        {
            targetPos = playerCharacter.transform.position + MathFunctions.GetFrontDirByPhysicPos(playerCharacter.isOutdoor, playerCharacter.transform.position, GameManager.Scene.MainCamera.transform.position) + Vector3.right * 0.5f;
        }
        else
        {
            targetPos = target.transform.position;
        }

        // The turn angle is computed in logic coordinates, so the physics aim point is converted
        // first.
        var targetangle = MathFunctions.GetTargetAngle(playerCharacter, MathFunctions.GetLogicPosByPhysicPos(playerCharacter.isOutdoor, targetPos));
        playerCharacter.ChangeState(new CharacterStateTurn(targetangle), false);
    }

    /// <summary>
    /// Moves the character to the entrance's Warp position; an entrance without a Warp component is
    /// ignored.
    /// </summary>
    public static void PlayerActionEnter(CharacterBase character, GameObject enterance)
    {
        var warp = enterance.GetComponent<Warp>();
        if (warp != null)
        {
            character.MoveTo(warp.transform.position);
        }
    }

    /// <summary>
    /// Builds fresh appearance data for a mannequin: face, body, hair and colours come from the
    /// gender-specific mannequin defaults, then the three outfit IDs are set afterward.
    /// LoadEquipOnMannequin passes 0 for any of these sockets its list lacked.
    /// </summary>
    public static CharacterAppearenceData GetMannequinAppearence(TraitMannequin traitMannequin, Gender gender, int bodyRefID, int headAccRefID, int bodyAccRefID)
    {
        CharacterAppearenceData appearence = new CharacterAppearenceData();
        appearence.Initialize();

        if (gender == Gender.Male)
        {
            appearence.SetEquipment(traitMannequin.PartMaleFaceID);
            appearence.SetEquipment(traitMannequin.PartMaleBodyID);
            appearence.SetEquipment(traitMannequin.PartMaleHairID);
            appearence.SetHairColor(traitMannequin.PartMaleHairColorRefID);
            appearence.SetSkinColor(traitMannequin.PartMaleSkinColorRefID);
        }
        else
        {
            appearence.SetEquipment(traitMannequin.PartFemaleFaceID);
            appearence.SetEquipment(traitMannequin.PartFemaleBodyID);
            appearence.SetEquipment(traitMannequin.PartFemaleHairID);
            appearence.SetHairColor(traitMannequin.PartFemaleHairColorRefID);
            appearence.SetSkinColor(traitMannequin.PartFemaleSkinColorRefID);
        }

        appearence.SetEquipment(bodyRefID);
        appearence.SetEquipment(headAccRefID);
        appearence.SetEquipment(bodyAccRefID);

        return appearence;
    }

    /// <summary>
    /// Fills an EquipParts component from appearance data and loads it. Old parts are unloaded
    /// first, the bone prefab is always loaded, and each socket is loaded only when
    /// GetVisibleEquippment returns a record.
    /// </summary>
    public static void LoadEquip(EquipParts equipParts, CharacterAppearenceData appearenceData, bool useGradeFx = false)
    {
        equipParts.UnLoad();

        equipParts.prefabBone = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterAnimation, -1, "Bone_human");

        Equipment headAcc = appearenceData.GetVisibleEquippment(Socket.HeadAcc);
        if (headAcc != null)
        {
            equipParts.prefabHeadAcc = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, headAcc.BundleNumber, headAcc.Name);
            // The head accessory's linked hair type is stored here and also picks the hair prefab
            // variant below.
            equipParts.linkedHairType = headAcc.LinkedHairType;
        }

        Equipment hair = appearenceData.GetVisibleEquippment(Socket.Hair);
        if (hair != null)
        {
            // The hair prefab name ends with the linked type, or 0 without a head accessory. For
            // example hair "Hair01" under a head accessory with LinkedHairType 2 loads "Hair01_2".
            int linkedHairType = headAcc != null ? headAcc.LinkedHairType : 0;
            equipParts.prefabHair = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterHairParts, hair.BundleNumber, hair.Name + "_" + linkedHairType);
            HairColor color = BlueprintStorage.Instance.Tables.HairColor[appearenceData.HairColorRefID];
            if (color != null)
            {
                equipParts.colorHair1 = color.ColorR.ToUnityRGB();
                equipParts.colorHair2 = color.ColorG.ToUnityRGB();
                equipParts.colorHair3 = color.ColorB.ToUnityRGB();
                equipParts.colorHairRim = color.RimColor.ToUnityRGB();
                equipParts.hairRimPower = color.RimPower;
            }
        }

        // A skin colour ID of 0 skips the lookup, so the skin colour fields are not written in
        // this call.
        if (appearenceData.SkinColorRefID != 0)
        {
            SkinColor skinColor = BlueprintStorage.Instance.Tables.SkinColor[appearenceData.SkinColorRefID];
            if (skinColor != null)
            {
                equipParts.colorSkinTint = skinColor.BaseColor.ToUnityRGB();
                equipParts.colorSkinRim = skinColor.RimColor.ToUnityRGB();
                equipParts.skinRimPower = skinColor.RimPower;
            }
        }

        Equipment face = appearenceData.GetVisibleEquippment(Socket.Face);
        if (face != null)
        {
            equipParts.prefabFace = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterFaceParts, face.BundleNumber, face.Name);
            equipParts.faceBundleNumber = face.BundleNumber;
        }

        Equipment body = appearenceData.GetVisibleEquippment(Socket.Body);
        if (body != null)
        {
            equipParts.prefabCloth = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, body.BundleNumber, body.Name);
            // The cloth grade is recorded only when grade effects are requested; otherwise
            // clothGrade is not written here.
            if (useGradeFx)
            {
                equipParts.clothGrade = body.Grade;
            }
        }

        Equipment bodyAcc = appearenceData.GetVisibleEquippment(Socket.BodyAcc);
        if (bodyAcc != null)
        {
            equipParts.prefabBodyAcc = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterEquipment, bodyAcc.BundleNumber, bodyAcc.Name);
        }

        // loadOnStart is cleared before Load is called explicitly, so loading happens here rather
        // than through that flag.
        equipParts.loadOnStart = false;
        equipParts.Load();
    }

    /// <summary>
    /// Dresses an EquipParts component as a mannequin wearing the given outfit IDs. A null list
    /// does nothing. The mannequin prefab supplies the defaults and the local avatar's gender picks
    /// the male or female set.
    /// </summary>
    public static void LoadEquipOnMannequin(EquipParts equipParts, List<int> outfits, bool useGradeFx = false)
    {
        if (outfits == null)
        {
            return;
        }

        GameObject goMannequin = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.Furniture, 1, "FT_Mannequin01");
        TraitMannequin traitMannequin = goMannequin.GetComponent<TraitMannequin>();

        int bodyRefID = 0;
        int headAccRefID = 0;
        int bodyAccRefID = 0;

        // Only Body, HeadAcc and BodyAcc IDs are kept; IDs for other sockets or with no record are
        // ignored, and when several IDs share a socket the last one in the list wins.
        foreach (int outfit in outfits)
        {
            Equipment equipmentRef = BlueprintStorage.Instance.Tables.Equipment[outfit];
            if (equipmentRef != null)
            {
                switch (equipmentRef.Socket)
                {
                    case Socket.Body:
                        bodyRefID = outfit;
                        break;

                    case Socket.HeadAcc:
                        headAccRefID = outfit;
                        break;

                    case Socket.BodyAcc:
                        bodyAccRefID = outfit;
                        break;
                }
            }
        }

        Gender gender = ManagerBase<DataManager>.Instance.GetMyAvatar().Appearence.Gender;
        var appearence = CharacterHelper.GetMannequinAppearence(traitMannequin, gender, bodyRefID, headAccRefID, bodyAccRefID);
        CharacterHelper.LoadEquip(equipParts, appearence, useGradeFx);
    }

    /// <summary>
    /// Loads an animation-set prefab, keeps its Animation component, and sets the idle clip by
    /// gender: Female gets the female clip, every other gender the male clip.
    /// </summary>
    public static void SetupAnimation(SetupAnimation setupAnim, int bundleNumber, string animSetName, Gender gender)
    {
        setupAnim.animSet = (ResourceHelper.Load(E_BUNDLE_TYPE.CharacterAnimation, bundleNumber, animSetName, typeof(GameObject)) as GameObject).GetComponent<Animation>();

        if (gender == Gender.Female)
        {
            setupAnim.playClip = "w_idle01";
        }
        else
        {
            setupAnim.playClip = "m_idle01";
        }
    }
}
