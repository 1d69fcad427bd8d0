/*
 * A trigger volume that takes the player out of an interior. On Awake it becomes a touchable,
 * Warp-tagged trigger with a Warp identity, and OnWarp leaves a house or building when Floor is 0.
 * It acts when the player walks in after it has been enabled for over a second, and OnTouch starts
 * a player action aimed at it.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class Warp : MonoBehaviour {
    public int Floor = 0;
    /// <summary>
    /// Seconds since the warp was last enabled: Update adds frame time and OnEnable resets it to
    /// zero.
    /// </summary>
    private float readyToWarp = 0;

    void Awake()
    {
		GOHelper.GetComponent<Identity>(gameObject).instanceID = new InstanceID(IdentifierType.Warp, 0);
		GOHelper.GetComponent<TraitTouchable>(gameObject);
        Collider c = gameObject.GetComponent<Collider>();
        if (c == null)
        	c = gameObject.AddComponent<BoxCollider>();

        c.isTrigger = true;

        gameObject.layer = LayerDef.touchable;
        gameObject.tag = "Warp";
		readyToWarp = 0;
    }

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        readyToWarp += Time.deltaTime;
	}

	public void OnWarp()
	{
		// Warps with any other Floor value do nothing here.
		if (Floor == 0)
		{
			switch(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType)
			{
                case IdentifierType.HouseInterior:
                    // A house is left only when the avatar has no WarpCtx.
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().WarpCtx == null)
                    {
                        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Door-Open", 0.8f, false, this.gameObject);
                        SceneHelper.LeaveHouse();
                    }
                    break;
				case IdentifierType.ShopInterior:
                case IdentifierType.AquariumInterior:
                case IdentifierType.BeautyShopInterior:
                    ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Door-Open", 0.8f, false, this.gameObject);
                    SceneHelper.LeaveBuilding();
					break;
				default:
					DCon.LogWarning("Undefined Interior Type.");
					break;
			}
		}
	}

	void OnDrawGizmos()
	{
		if (Floor == 0)
        {
            Gizmos.color = new Color(0, 1, 0, 0.5f);
        }
        else
        {
            Gizmos.color = new Color(1, 0, 0, 0.5f);
        }

        Gizmos.DrawCube(transform.position, transform.localScale);
	}

    void OnTriggerEnter(Collider other)
    {
        // A player who is already inside the volume when it is enabled is not warped during the
        // first second.
        if (readyToWarp > 1.0f)
        {
            // Contacts from objects under a Lantern are ignored.
            Lantern lt = NGUITools.FindInParents<Lantern>(other.gameObject);
            if (lt != null)
            {
                return;
            }

            // The collider is resolved to its touchable object, and only a Player-tagged one
            // triggers the warp.
            GameObject go = GOHelper.FindTouchableObject(other.gameObject);
            if (go != null && go.CompareTag("Player"))
            {
                OnWarp();
            }
        }
    }

	void OnEnable()
	{
		readyToWarp = 0.0f;
	}

    public Vector3 GetPhysicPos()
    {
        // Returns a point ahead along forward by 0.5 plus half the z scale: a z scale of 2 gives
        // 0.5 + 1 = 1.5 units.
        return transform.position + transform.forward * (0.5f + transform.localScale.z / 2.0f);
    }

	void OnTouch()
	{
		if (ManagerBase<UIManager>.Instance.IsAllowAvatarMove())
		{
			PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
			// No action is started while the player's current state has a prop attached.
			if (CharacterHelper.IsPropAttachedState(playerCharacter.GetCurrentCharacterState()))
				return;
			
			CharacterHelper.PlayerActionEnter(playerCharacter, this.gameObject);
		}
    }
}
