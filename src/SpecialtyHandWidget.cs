/*
 * Keeps a hand marker on a target transform each frame, visible only while the scene's outdoor
 * state matches the mode given to SetData. SetData stores the target and the mode and offsets the
 * Child object by width and height. LateUpdate then copies the target's world position into the
 * local position and shows or hides Child to match. Clicks do nothing.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class SpecialtyHandWidget : TouchableFX
{
    private Transform target;
    private Transform child;

    private bool isOutdoor = false;    

    private void Awake()
    {
        child = transform.Find("Child");
    }

    public void SetData(Transform target, float height, bool isOutdoor = true, float width = 0f)
    {
        this.target = target;
        this.isOutdoor = isOutdoor;

        child.localPosition = new Vector3(width, height, 0);
    }

    private void LateUpdate()
    {
        UpdatePosition();
    }

    public override void OnClick()
    {
        
    }

    private void UpdatePosition()
    {
        if (isOutdoor == ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            if (!child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(true);
            }

            if (target != null)
            {
                Vector3 pos = target.position;
                transform.localPosition = pos;
            }
        }        
        else if (child.gameObject.activeSelf)
        {
            child.gameObject.SetActive(false);
        }
    }
}
