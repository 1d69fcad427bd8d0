/*
 * Models a character's look as gender, two color reference IDs and seven socket slots, each
 * holding an Equipment blueprint or null plus a hidden flag. The constructor leaves both
 * dictionaries empty, so Initialize, directly or through CopyFrom, must run before SetEquipment,
 * UnsetEquipment or the lookups, whose indexers would throw for a missing key. Equipping writes
 * the slot and hides the sockets named by the item's ClearParts bitmask, and removing reveals them
 * again. GetAvatarOutfit converts the state back to the server AvatarOutfit form that the second
 * CopyFrom reads.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class CharacterAppearenceData
{
    public CharacterAppearenceData()
    {
        Outfit = new Dictionary<Socket, Equipment>();
        Invisibles = new Dictionary<Socket, bool>();
    }

    public Gender Gender { get; set; }
    public Dictionary<Socket, Equipment> Outfit { get; set; }
    public Dictionary<Socket, bool> Invisibles { get; set; } // true : 장착 하지만 보이지 않음
    public int HairColorRefID { get; set; }
    public int SkinColorRefID { get; set; }

    /// <summary>
    /// Resets to the seven empty slots, then copies entries by indexer, so any extra socket keys in
    /// the source are added too; the Equipment objects are shared, not cloned.
    /// </summary>
    public void CopyFrom(CharacterAppearenceData appearenceData)
    {
        Initialize();

        Gender = appearenceData.Gender;

        foreach (KeyValuePair<Socket, Equipment> eq in appearenceData.Outfit)
        {
            Outfit[eq.Key] = eq.Value;
        }

        foreach (KeyValuePair<Socket, bool> invisibleSocket in appearenceData.Invisibles)
        {
            Invisibles[invisibleSocket.Key] = invisibleSocket.Value;
        }

        HairColorRefID = appearenceData.HairColorRefID;
        SkinColorRefID = appearenceData.SkinColorRefID;
    }

    /// <summary>
    /// Equips each ID in order; IDs of zero or less are skipped, so those slots stay null, and
    /// hands are never set from this source. Each item lands in the socket named by its own
    /// blueprint, and a later item's ClearParts can hide a socket filled earlier.
    /// </summary>
    public void CopyFrom(Gender gender, AvatarOutfit outfitData)
    {
        Initialize();

        Gender = gender;
        HairColorRefID = outfitData.HairColorRef;
        SkinColorRefID = outfitData.SkinColorRef;

        SetEquipment(outfitData.HairRef);
        SetEquipment(outfitData.FaceRef);
        SetEquipment(outfitData.BodyRef);
        SetEquipment(outfitData.HeadAccRef);
        SetEquipment(outfitData.BodyAccRef);
    }

    /// <summary>
    /// Each of the seven sockets gets an explicit entry because the other methods read Outfit and
    /// Invisibles by indexer without checking for the key.
    /// </summary>
    public void Initialize()
    {
        Outfit.Clear();
        Outfit.Add(Socket.Hair, null);
        Outfit.Add(Socket.Face, null);
        Outfit.Add(Socket.Body, null);
        Outfit.Add(Socket.HeadAcc, null);
        Outfit.Add(Socket.BodyAcc, null);
        Outfit.Add(Socket.RightHand, null);
        Outfit.Add(Socket.LeftHand, null);

        Invisibles.Clear();
        Invisibles.Add(Socket.Hair, false);
        Invisibles.Add(Socket.Face, false);
        Invisibles.Add(Socket.Body, false);
        Invisibles.Add(Socket.HeadAcc, false);
        Invisibles.Add(Socket.BodyAcc, false);
        Invisibles.Add(Socket.RightHand, false);
        Invisibles.Add(Socket.LeftHand, false);
    }

    public void SetHairColor(int hairColorRefID)
    {
        HairColorRefID = hairColorRefID;
    }

    public void SetSkinColor(int skinColorRefID)
    {
        SkinColorRefID = skinColorRefID;
    }

    public void SetEquipment(int equipmentRefID)
    {
        // Zero or negative IDs mean no item, so the slot is left as it was.
        if (equipmentRefID <= 0)
            return;

        SetEquipment(BlueprintStorage.Instance.Tables.Equipment[equipmentRefID]);
    }

    public void SetEquipment(Equipment equipmentRef)
    {
        if (equipmentRef == null)
            return;

        // The slot comes from the item's blueprint, not from the caller.
        Socket socket = equipmentRef.Socket;

        // The old item's hidden sockets are revealed before the new item's are hidden, so sockets
        // covered by both stay hidden. Example: old ClearParts Hair|HeadAcc and new ClearParts
        // Hair leave Hair hidden and HeadAcc visible.
        Equipment preEquipment = Outfit[socket];
        if (preEquipment != null)
        {
            SetVisible((Socket)preEquipment.ClearParts, true);
        }

        Outfit[socket] = equipmentRef;

        SetVisible((Socket)equipmentRef.ClearParts, false);
    }

    public void UnsetEquipment(Socket socket)
    {
        // Emptying a slot that is already null changes nothing.
        Equipment preEquipment = Outfit[socket];
        if (preEquipment != null)
        {
            SetVisible((Socket)preEquipment.ClearParts, true);
            Outfit[socket] = null;
        }
    }

    /// <summary>
    /// Treats sockets as a bitmask and sets the hidden flag on each of the seven sockets whose bit
    /// is present; other sockets keep their flag. Example: Hair|Face with visible false marks both
    /// hidden.
    /// </summary>
    private void SetVisible(Socket sockets, bool visible)
    {
        bool invisible = !visible;

        if ((sockets & Socket.Hair) == Socket.Hair)
        {
            Invisibles[Socket.Hair] = invisible;
        }
        if ((sockets & Socket.Face) == Socket.Face)
        {
            Invisibles[Socket.Face] = invisible;
        }
        if ((sockets & Socket.Body) == Socket.Body)
        {
            Invisibles[Socket.Body] = invisible;
        }
        if ((sockets & Socket.HeadAcc) == Socket.HeadAcc)
        {
            Invisibles[Socket.HeadAcc] = invisible;
        }
        if ((sockets & Socket.BodyAcc) == Socket.BodyAcc)
        {
            Invisibles[Socket.BodyAcc] = invisible;
        }
        if ((sockets & Socket.LeftHand) == Socket.LeftHand)
        {
            Invisibles[Socket.LeftHand] = invisible;
        }
        if ((sockets & Socket.RightHand) == Socket.RightHand)
        {
            Invisibles[Socket.RightHand] = invisible;
        }
    }

    public Equipment GetVisibleEquippment(Socket socket)
    {
        // Returns null both for an empty slot and for an item that is worn but hidden by another
        // item.
        Equipment equipped = Outfit[socket];
        if (equipped != null && !Invisibles[socket])
            return equipped;

        return null;
    }

    /// <summary>
    /// An item can be worn only if its own socket is not hidden and none of the sockets its
    /// ClearParts would hide is currently hidden.
    /// </summary>
    public bool CanEquippable(Equipment equipmentRef)
    {
        if (Invisibles[equipmentRef.Socket])
            return false;

        Socket targetSocket = (Socket)equipmentRef.ClearParts;
        foreach (Socket socket in Enum.GetValues(typeof(Socket)))
        {
            // Initialize never adds Undefined to Invisibles, so looking it up would throw.
            if (socket == Socket.Undefined)
                continue;

            if ((targetSocket & socket) != socket)
                continue;

            if (Invisibles[socket])
                return false;
        }
        
        return true;
    }

    /// <summary>
    /// Exports only the five appearance slots and both colors; hand slots are not written, and
    /// empty slots leave the AvatarOutfit fields at their defaults.
    /// </summary>
    public AvatarOutfit GetAvatarOutfit()
    {
        AvatarOutfit avatarOutfit = new AvatarOutfit();
        
        if (Outfit[Socket.Hair] != null)
            avatarOutfit.HairRef = Outfit[Socket.Hair].ID;

        if (Outfit[Socket.Face] != null)
            avatarOutfit.FaceRef = Outfit[Socket.Face].ID;

        if (Outfit[Socket.Body] != null)
            avatarOutfit.BodyRef = Outfit[Socket.Body].ID;

        if (Outfit[Socket.HeadAcc] != null)
            avatarOutfit.HeadAccRef = Outfit[Socket.HeadAcc].ID;

        if (Outfit[Socket.BodyAcc] != null)
            avatarOutfit.BodyAccRef = Outfit[Socket.BodyAcc].ID;


        avatarOutfit.HairColorRef = HairColorRefID;
        avatarOutfit.SkinColorRef = SkinColorRefID;

        return avatarOutfit;
    }

     public bool IsEquipped(int equipmentRefID)
     {
        // Searches every slot, hands included, whether the item is hidden or not.
        foreach(KeyValuePair<Socket, Equipment> kv in Outfit)
        {
            if (kv.Value != null && kv.Value.ID == equipmentRefID)
                return true;
        }

        return false;
     }
}
