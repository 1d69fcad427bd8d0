/*
 * Moves a pointing-finger hint over a target in one of two modes. In quest mode Update tracks the
 * target plus TargetOffset in UI coordinates each frame, runs PlayDragAnim when playNow is set,
 * and hides the hint outside the basic UI state. Otherwise the hint glides toward the target while
 * oldTarget is set, then snaps each frame through UpdatePosition, clamped into a safe screen rect.
 * SetDragIcon clones an item under the hint as a drag icon with its input components disabled.
 * press, release and drag swap the child sprites shown during the animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public  class FingerWidget : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// Used only as a flag outside quest mode: while it is set the hint glides toward target, and
    /// it is cleared on arrival.
    /// </summary>
    public Transform oldTarget;
    public Transform selfTarget;
    /// <summary>
    /// World-space offsets added above and to the right of the target before conversion to UI
    /// coordinates in UpdatePosition.
    /// </summary>
    public float height;
    public float side;
    /// <summary>
    /// Setting this in quest mode starts one PlayDragAnim run on the next Update.
    /// </summary>
    public bool playNow;
    public bool questMode;

    /// <summary>
    /// PlayDragAnim settings: Child starts at StartDist, glides to the origin at MoveDelta units
    /// per second, holds for PressTime seconds, then glides to DestDist, and the whole run repeats
    /// LoopCount times.
    /// </summary>
    public Vector3 StartDist = new Vector3(50, 50, 0);
    public Vector3 DestDist = new Vector3(100, 0, 0);
    public Vector3 TargetOffset = new Vector3(10, 0, 0);
    public float MoveDelta = 100;
    public float PressTime = 1;
    public int LoopCount = 3;

    void Start()
    {
        // Defaults to this object, so Show and Hide act on the widget itself.
        if (selfTarget == null)
        {
            selfTarget = transform;
        }

        // Quest mode positions the hint only in Update, so it gets no initial placement.
        if (!questMode)
        {
            UpdatePosition();
        }
    }

    void Hide()
    {
        selfTarget.gameObject.SetActive(false);
    }

    void Show()
    {
        selfTarget.gameObject.SetActive(true);
    }

    void Update()
    {
        if (questMode == true)
        {
            if (target != null)
            {
                // Follows the target every frame; TargetOffset is added in world space before the
                // conversion.
                transform.localPosition = GUIUtil.TownWorldToUIScreenPoint(target.position + TargetOffset);
            }

            if (playNow == true)
            {
                StartCoroutine(PlayDragAnim());
                // Cleared at once so each setting of playNow starts a single coroutine.
                playNow = false;
            }

            // Quest mode never calls Show, so the hint stays hidden after this.
            if (UIManager.Instance.IsBasicState() == false)
            {
                Hide();
            }
        }
        else
        {
            // Glides while oldTarget is set; once moveToTarget clears it on arrival, later frames
            // snap through UpdatePosition.
            if (oldTarget != null)
            {
                moveToTarget();
            }
            else
            {
                UpdatePosition();
            }
        }
    }

    void moveToTarget()
    {
        if (target != null)
        {
            Vector3 targetPos = target.position;

            // GUI-layer targets are approached in world space at 1 unit per second, with arrival
            // counted within 0.1.
            if (target.gameObject.layer == LayerMask.NameToLayer("GUI"))
            {
                if (Vector3.Distance(transform.position, targetPos) < 0.1)
                {
                    oldTarget = null;
                }
                else
                {
                    // This local rate shadows the MoveDelta field, which only PlayDragAnim uses.
                    int MoveDelta = 1;
                    float step = MoveDelta * Time.deltaTime;
                    transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
                }
            }
            else
            {
                // Other targets are approached in local UI space at 600 units per second, with
                // arrival counted within 1 unit. With a PhysicalObject, its look-at point is
                // converted to UI coordinates; without one, the raw world position is the goal.
                PhysicalObject physicalObject = target.GetComponent<PhysicalObject>();
                if (physicalObject != null)
                {
                    targetPos = physicalObject.GetTargetLookAtPosition();

                    Vector2 uiPos = GUIUtil.TownWorldToUIScreenPoint(targetPos);
                    targetPos = new Vector3(uiPos.x, uiPos.y, 0);
                }

                if (Vector3.Distance(transform.localPosition, targetPos) < 1)
                {                    
                    oldTarget = null;
                }
                else
                {
                    int MoveDelta = 600;
                    float step = MoveDelta * Time.deltaTime;
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, step);
                }
            }
        }
    }

    void UpdatePosition()
    {
        // Shown on every call, so a hint hidden earlier reappears unless the inactive-target check
        // below hides it again.
        Show();
        if (target != null)
        {
            if (target.gameObject.layer == LayerMask.NameToLayer("GUI"))
            {
                // GUI-layer targets share the UI space, so their world position is copied
                // directly.
                transform.position = target.position;
            }
            else
            {
                Vector3 targetPos = target.position;

                PhysicalObject physicalObject = target.GetComponent<PhysicalObject>();
                if (physicalObject != null)
                {
                    // An inactive physical target hides the hint and skips positioning.
                    if (physicalObject.gameObject.activeSelf == false)
                    {
                        Hide();
                        return;
                    }

                    targetPos = physicalObject.GetTargetLookAtPosition();
                }

                Vector3 pos = targetPos;
                Vector3 uiPos = pos + (Vector3.up * height) + (Vector3.right * side);

                Vector2 result = GUIUtil.TownWorldToUIScreenPoint(uiPos);

                // A result outside the safe rect is pulled back inside it.
                Rect safeScreenArea = ManagerBase<WidgetManager>.Instance.GetSafeRect(new Rect(-50.0f, -50.0f, 100.0f, 100.0f));
                if (safeScreenArea.Contains(result) == false)
                {
                    if (result.y < safeScreenArea.yMin)
                    {
                        // Below the bottom edge, x is first scaled by yMin / y; for example, x
                        // 300, y -400 and yMin -300 give x 225 before clamping.
                        result.x = (result.x * safeScreenArea.yMin) / result.y;
                    }

                    result.x = Mathf.Clamp(result.x , safeScreenArea.xMin, safeScreenArea.xMax);
                    result.y = Mathf.Clamp(result.y , safeScreenArea.yMin, safeScreenArea.yMax);
                }

                // The Vector2 converts to a Vector3 with z 0.
                transform.localPosition = result;
            }
        }
    }

    public void press()
    {
        // Press and drag set the same states; release also hides Child/Drag, which neither of them
        // turns back on.
        transform.FindChild("Child/Press").gameObject.SetActive(true);
        transform.FindChild("Child/Normal").gameObject.SetActive(false);
        
    }

    public void release()
    {
        transform.FindChild("Child/Press").gameObject.SetActive(false);
        transform.FindChild("Child/Normal").gameObject.SetActive(true);
        transform.FindChild("Child/Drag").gameObject.SetActive(false);
    }

    public void drag()
    {
        transform.FindChild("Child/Press").gameObject.SetActive(true);
        transform.FindChild("Child/Normal").gameObject.SetActive(false);        
    }
    

    public GameObject SetDragIcon(GameObject item)
    {
        // NGUITools.AddChild instantiates a copy of item under this widget, placed at the local
        // origin below.
        GameObject itemIcon = NGUITools.AddChild(this.gameObject, item.gameObject);
        itemIcon.transform.localPosition = new Vector3(0, 0, 0);


        // Only the first match in this order switches to its drag view: TargetActionButton, then
        // FactoryRecipeSlot, then StorageItemChooseButton.
        TargetActionButton tt = itemIcon.GetComponent<TargetActionButton>();
        if (tt != null)
        {
            tt.SwitchToDragView();
        }
        else
        {
            FactoryRecipeSlot Ff = itemIcon.GetComponent<FactoryRecipeSlot>();
            if (Ff != null)
            {
                Ff.SwitchToDragView();
            }
            else
            {
                StorageItemChooseButton Sbtn = itemIcon.GetComponent<StorageItemChooseButton>();

                if (Sbtn != null)
                {
                    Sbtn.SwitchToDragView();
                }
            }
        }

        // GetComponents reads only the copy's root object, so these loops disable input components
        // there and not on its children; the copy is returned for the caller to manage.
        var btnEnabler = itemIcon.GetComponents<TButtonEnabler>();
        foreach (var VARIABLE in btnEnabler)
        {
            VARIABLE.enabled = false;
        }

        var btn = itemIcon.GetComponents<BoxCollider2D>();
        foreach (var VARIABLE in btn)
        {
            VARIABLE.enabled = false;
        }

        var Ubtn = itemIcon.GetComponents<UIButton>();
        foreach (var VARIABLE in Ubtn)
        {
            VARIABLE.enabled = false;
        }

        var eve = itemIcon.GetComponents<UIEventTrigger>();
        foreach (var VARIABLE in eve)
        {
            VARIABLE.enabled = false;
        }
                
        return itemIcon;
    }

    IEnumerator PlayDragAnim()
    {
        // With the defaults, Child starts about 70.7 units from the origin and glides in over
        // about 0.71 s at 100 units per second. It then holds for 1 s and travels 100 units in 1
        // s, and the whole run repeats 3 times.
        for (int i = 0; i < LoopCount; i++)
        {
            release();

            Transform child = transform.Find("Child");
            child.localPosition = StartDist;
            // Sprite is placed at StartDist once per loop and does not follow Child.
            transform.Find("Sprite").localPosition = child.localPosition;

            Vector3 targetPos = Vector3.zero;

            // MoveTowards lands exactly on the goal once the step exceeds the remaining distance,
            // which ends the loop; MoveDelta must be positive for these loops to end.
            while (Vector3.Distance(child.localPosition, targetPos) >= 0.1)
            {
                float step = MoveDelta * Time.deltaTime;
                child.localPosition = Vector3.MoveTowards(child.localPosition, targetPos, step);

                yield return null;
            }

            press();
            yield return new WaitForSeconds(PressTime);
            drag();

            targetPos = DestDist;
            while (Vector3.Distance(child.localPosition, targetPos) >= 0.1)
            {
                float step = MoveDelta * Time.deltaTime;
                child.localPosition = Vector3.MoveTowards(child.localPosition, targetPos, step);

                yield return null;
            }
        }

        // After the last loop the whole selfTarget is hidden.
        Hide();
        yield break;
    }
}
