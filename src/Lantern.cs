/*
 * Keeps a lantern following the player character with smoothing and shows or hides it from a glow
 * value. Awake gathers the VFXGlow components and the light mesh colliders. Start and OnEnable
 * snap the lantern to the character's offset point. Once the town is configured, Update eases
 * position and yaw toward that point, fetching the character again through ResetPosition while
 * none is known.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lantern : MonoBehaviour
{
    private List<VFXGlow> glows = new List<VFXGlow>();

    public Transform lightMesh;
    public float lowAngle;
    public float highAngle;
    public float risingSpeed;
    public float sinkingSpeed;

    private bool riseAngle = false;
    private bool safeColliderInAir = false;

    private BoxCollider lightCollider;
    private BoxCollider safeCollider;

    private PlayerCharacter character;
    /// <summary>
    /// Local offset, turned into world space with TransformPoint so it rotates with the character.
    /// </summary>
    private Vector3 offset = new Vector3(0.6f, 0.7f, 0.5f);

    /// <summary>
    /// Velocities that SmoothDamp carries between frames; ResetPosition zeroes them so a snap
    /// carries no old motion.
    /// </summary>
    private Vector3 currentVelocity;
    private float currentAngleVelocity;

    /// <summary>
    /// Larger smooth times make the lantern lag further behind.
    /// </summary>
    private const float PositionSmoothTime = 0.4f;
    private const float AngleSmoothTime = 0.3f;

    void Awake()
    {
        GetComponents(glows);

        lightCollider = lightMesh.GetComponent<BoxCollider>();
        // Expects a child named SafeCollider under the light mesh.
        safeCollider = lightMesh.transform.Find("SafeCollider").GetComponent<BoxCollider>();
    }

    void Start()
    {
        ResetPosition();
    }

    void OnEnable()
    {
        ResetPosition();
    }

    void Update()
    {
        if (!GameManager.IsTownConfigured())
        {
            return;
        }

        // Keeps asking the avatar manager for the character each frame until one exists.
        if (character == null)
        {
            ResetPosition();
            return;
        }

        Vector3 targetPosition = character.transform.TransformPoint(offset);
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref currentVelocity, PositionSmoothTime);
        // Only yaw follows the character; pitch and roll stay zero.
        transform.rotation = Quaternion.Euler(
            0, 
            Mathf.SmoothDampAngle(transform.eulerAngles.y, character.transform.eulerAngles.y, ref currentAngleVelocity, AngleSmoothTime),
            0);
    }

    public void ResetPosition()
    {
        currentVelocity = Vector3.zero;
        currentAngleVelocity = 0f;

        character = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        if (character == null)
        {
            return;
        }
        transform.position = character.transform.TransformPoint(offset);
        transform.eulerAngles = character.transform.eulerAngles;
    }

    /// <summary>
    /// Every glow receives glowValue; exactly zero hides the whole object, and any other value
    /// shows it.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        for (int i = 0; i < glows.Count; i++)
        {
            glows[i].UpdateRatio(glowValue);
        }

        if (glowValue == 0f)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
