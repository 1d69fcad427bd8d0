/*
 * Builds the model for one equipment part under this object, either synchronously or through an
 * async operation, and releases it on request. Load chooses the model name and the loading path.
 * SetupModelObject then stores the model, moves this object onto the character layer and notifies
 * the parent character. For body parts on characters other than NPCs, it also attaches a grade
 * effect. OnFreeResource destroys the model and cancels any pending load.
 */
using Core;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterPartProxy : MonoBehaviour
{
    public QuavaRix.Blueprint.Equipment equipmentRef;
    private GameObject modelObject;
    private string modelName;
    private bool modelAsyncLoad;
    private long asyncOpID;
    private int hairType;

    public GameObject GetModelObject() { return modelObject; }
    public int GetHairType() { return hairType; }

    public void Load(QuavaRix.Blueprint.Equipment equipmentRef, bool asyncLoad = false)
    {
        this.equipmentRef = equipmentRef;
        modelAsyncLoad = asyncLoad;
        modelName = equipmentRef.Name;
        if (equipmentRef.Socket == QuavaRix.Blueprint.Socket.Hair)
        {
            // A hair part without a parent character returns here, before any model is created.
            var character = GOHelper.GetComponentInParent<CharacterBase>(gameObject, true);
            if (character == null) return; 
			hairType = character.GetLinkedHairType();
            // The hair type is appended to the name, so Name "Cap" with hair type 2 loads "Cap_2".
            modelName = equipmentRef.Name + "_" + hairType;
        }

        if (GameConfig.IsSupportedAsyncLoading() && modelAsyncLoad)
        {
            asyncOpID = ResourceHelper.CreateCharacterPartAsync(equipmentRef, modelName, transform, GOAction<GameObject>.New(gameObject).OnLive((GameObject a) =>
            {
                // The operation ID is cleared on completion so OnFreeResource does not cancel a
                // finished load.
                asyncOpID = 0;
                SetupModelObject(a);
            }));
        }
        else {
            SetupModelObject(ResourceHelper.CreateCharacterPart(equipmentRef, modelName, transform));
        }
    }

    void SetupModelObject(GameObject go)
    {
        modelObject = go;
        var character = GOHelper.GetComponentInParent<CharacterBase>(this.gameObject, true);
        if (character != null)
        {
            GOHelper.SetLayerRecursively(gameObject, LayerDef.character);
            character.OnSetupPartResource(equipmentRef.Socket);
            if (!(character is NPC) && equipmentRef.Socket == QuavaRix.Blueprint.Socket.Body)
            {
                GameObject obj = null;
                // Grades S, A and B each get an effect; any other grade passes null to SetBoostFX.
                switch (equipmentRef.Grade)
                {
                    case EquipmentGrade.S:
                        obj = GameObject.Instantiate(ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.FX, 0, "FX_BuffA01_S"));
                        break;
                    case EquipmentGrade.A:
                        obj = GameObject.Instantiate(ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.FX, 0, "FX_BuffA01_A"));
                        break;
                    case EquipmentGrade.B:
                        obj = GameObject.Instantiate(ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.FX, 0, "FX_BuffA01_B"));
                        break;
                }
                character.SetBoostFX(obj);
            }
        }
    }

    public void OnFreeResource()
    {
        if (modelObject != null)
        {
            ResourceHelper.DestroyCharacterPart(modelName, modelObject);
        }
        if (asyncOpID != 0)
        {
            ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);
        }
    }
}
