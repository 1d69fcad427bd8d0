/*
 * Swings the object about its local X axis as a cosine of time, optionally widening the swing with
 * how strongly the scene wind blows along the object's facing.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour
{
    public bool applyWindForce;
    public Vector2 angleRange; // wind에 따른 maxAngle 적정 범위..

    public float l = 0.5f;
    public float maxAngle = 50;

    private float angleInc = 0f;
    private float timePhase = 0f;

    WindController windController = null;

    private void Start()
    {
        // A random phase of up to 0.5 s keeps neighbouring pendulums out of step.
        timePhase = Random.Range(0, 0.5f);
    }

    void Update()
    {
        if (applyWindForce)
        {
            if (windController == null)
            {
                windController = GameManager.Scene.EnvironmentController.GetComponent<WindController>();
                // The first frame only fetches the controller and skips swinging.
                return;
            }
            
            Vector2 wind = windController.GetFinalWind();

            //주역의 풍혈에 부는 바람에 대한 민감도가 높아서 이놈을 곱함.
            float angleAffection = Mathf.Abs(Vector2.Dot(new Vector2(transform.forward.x, transform.forward.z).normalized, wind.normalized));
            // Aligned wind of magnitude 0.05 gives 0.5; the factor then picks a target between
            // angleRange x and y, eased over about 1.5 s.
            float windFactor = Mathf.Clamp01(wind.magnitude * 10 * angleAffection * angleAffection);

            float targetMaxAngle = Mathf.Lerp(angleRange.x, angleRange.y, windFactor);
            maxAngle = Mathf.SmoothDamp(maxAngle, targetMaxAngle, ref angleInc, 1.5f);
        }

        float angle = transform.eulerAngles.y;
        // Angular frequency is sqrt(9.8 / l): l = 0.5 gives about 4.43 rad/s, a period near 1.42
        // s.
        float finalAngle = maxAngle * Mathf.Cos(Mathf.Sqrt(9.8f / l) * (Time.time + timePhase));

        // Yaw of exactly 180 or 270 flips the swing direction.
        if (angle == 180 || angle == 270)
            finalAngle = -finalAngle;

        transform.localRotation = Quaternion.Euler(finalAngle, 0, 0);
    }
}
