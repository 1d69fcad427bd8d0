/*
 * Maps keyboard and mouse-wheel input each frame onto a CameraController on the same GameObject.
 * With Shift held, the left and right arrows turn the yaw setting; otherwise the arrows slide the
 * look-at point along the ground plane relative to the camera's facing. The scroll wheel changes
 * the zoom rate, which is kept between 1 and 2.
 */
using UnityEngine;

/// <summary>
///     CameraController 스크립트 사용의 예제 스크립트입니다.
/// </summary>
public class PsudoCameraInput : MonoBehaviour
{
    private CameraController controller;

    private void Start()
    {
        // The CameraController must sit on the same GameObject, and Start runs before the first
        // Update reads this field.
        controller = GetComponent<CameraController>();
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // Scaling by Time.deltaTime gives 50 units of yaw per second at any frame rate,
                // about 0.83 per frame at 60 fps.
                controller.currentSetting.yaw.value += Time.deltaTime * 50f;
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                controller.currentSetting.yaw.value -= Time.deltaTime * 50f;
            }
        }
        else
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                var currentPos = controller.GetLookAtPos();
                currentPos -= new Vector3(controller.cameraTransform.right.x, 0, controller.cameraTransform.right.z)*
                              Time.deltaTime*30;

                controller.SetLookAtTarget(currentPos);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                var currentPos = controller.GetLookAtPos();
                currentPos += new Vector3(controller.cameraTransform.right.x, 0, controller.cameraTransform.right.z)*
                              Time.deltaTime*30;

                controller.SetLookAtTarget(currentPos);
            }

            if (Input.GetKey(KeyCode.UpArrow))
            {
                var currentPos = controller.GetLookAtPos();
                // The y part is dropped without renormalizing, so a pitched camera pans slower:
                // forward (0, -0.6, 0.8) moves 0.8 × 30 = 24 units per second.
                currentPos += new Vector3(controller.cameraTransform.forward.x, 0, controller.cameraTransform.forward.z)*
                              Time.deltaTime*30;
                controller.SetLookAtTarget(currentPos);
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                var currentPos = controller.GetLookAtPos();
                currentPos -= new Vector3(controller.cameraTransform.forward.x, 0, controller.cameraTransform.forward.z)*
                              Time.deltaTime*30;

                controller.SetLookAtTarget(currentPos);
            }
        }

        var z = Input.mouseScrollDelta.y;
        if (z != 0)
        {
            controller.currentSetting.zoomRate.value += z * Time.deltaTime * 3;
            // The clamp runs after every change, so 1.95 plus a large scroll ends at 2.
            controller.currentSetting.zoomRate.value = Mathf.Clamp(controller.currentSetting.zoomRate.value, 1, 2);
        }
    }
}
