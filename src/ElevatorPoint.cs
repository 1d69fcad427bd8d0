/*
 * Drives the parent's Animation "open" and "close" clips from a trigger volume. Player entry or
 * exit only sets a request flag, and Update plays the matching clip once no clip is running. Start
 * and OnEnable both reset to the closed clip with no pending requests.
 */
using UnityEngine;

public class ElevatorPoint : MonoBehaviour {
    Animation elevatorAnim;

    bool isOpened;
    bool doOpen = false;
    bool doClose = false;

    void Awake()
    {
        elevatorAnim = transform.parent.GetComponent<Animation>();
        // Awake guarantees a trigger collider on this object so the enter and exit events fire.
        Collider c = gameObject.GetComponent<Collider>();
        if (c == null)
            c = gameObject.AddComponent<BoxCollider>();

        c.isTrigger = true;
    }

    void Start() {
        Init();
    }

    void Init()
    {
        elevatorAnim.Play("close");
        isOpened = false;
        doOpen = false;
        doClose = false;
    }

    void Update() {
        // Requests wait here while a clip plays, so an exit during opening closes the elevator
        // once "open" has finished.
        if (elevatorAnim.isPlaying)
            return;
        
        if (!isOpened && doOpen)
        {
            elevatorAnim.Play("open");
            doOpen = false;
            isOpened = true;
        }
        else if(isOpened && doClose)
        {
            elevatorAnim.Play("close");
            doClose = false;
            isOpened = false;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 1, 1, 0.5f);
        Gizmos.DrawCube(transform.position, transform.localScale);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            // Clearing doClose cancels a close still pending from an earlier exit.
            doClose = false;
            doOpen = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            doOpen = false;
            doClose = true;
        }
    }

    void OnEnable()
    {
        Init();
    }
}
