/*
 * Fades a rainbow renderer by writing ratio times a view-direction factor into the shader's
 * _Alpha, and disables the renderer when ratio is 0. currentRatio caches the last applied ratio so
 * UpdateAlpha runs only when ratio changes. Between changes, Update reapplies only the direction
 * factor.
 */
using UnityEngine;

public class TraitRainbow : MonoBehaviour
{
    public Renderer rainbow;
    public Transform target; 
    public float ratio;
    private float currentRatio = -1f;
    private float diectionalAlpha = 1f;

    void Start()
    {
        UpdateAlpha();
    }

    void UpdateAlpha()
    {
        // Alpha Change 
        if (ratio == 0)
        {
            rainbow.enabled = false;
        }
        else if (!rainbow.enabled)
        {
            rainbow.enabled = true;
        }
        currentRatio = ratio;
        rainbow.material.SetFloat("_Alpha", currentRatio * diectionalAlpha);
    }

    void Update()
    {

        bool useDiection = rainbow.enabled && target != null;
        if(useDiection)
        {
            // Without a town camera, the whole update is skipped, including a changed ratio.
            if (GameManager.Scene.TownCamera == null)
                return;

            Vector3 tf = GameManager.Scene.TownCamera.transform.forward;
            // Compares the camera's and the target's forward directions on the XZ plane. Parallel
            // directions (dot 1 or -1) give alpha 0, and perpendicular ones (dot 0) give full
            // alpha.
            float diection = Vector2.Dot(new Vector2(tf.x, tf.z).normalized, new Vector2(target.forward.x, target.forward.z).normalized);
            diectionalAlpha = Mathf.Clamp01(1f - Mathf.Abs(diection));
        }
        if (currentRatio != ratio)
        {
            UpdateAlpha();
        }
        else
        {
            if (useDiection)
                rainbow.material.SetFloat("_Alpha", currentRatio * diectionalAlpha);
        }
    }
}
