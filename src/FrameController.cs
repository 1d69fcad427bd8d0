using UnityEngine;

public class FrameController : MonoBehaviour
{
    private enum E_MODE
    {
        NONE,
        MAINTAIN,
        ESTIMATE        
    }
    
    /// <summary>
    /// These are not used by the code shown.
    /// </summary>
    private const float maintain_length = 2.0f;
    private const float estimate_length = 1.0f;

    private const int targetMin = 10;       // FPS 최소치
    private const int targetMax = 30;       // FPS 최대치   

    public float frameRate;
    
    // Use this for initialization
    void Start()
    {
        this.ResetFPS();
    }
    
    /// <summary>
    /// 최대로 설정된 값으로 되돌리기
    /// </summary>
    public void ResetFPS()
    {
        // Sets the engine cap and mirrors it in frameRate, at 30 FPS.
        frameRate = Application.targetFrameRate = targetMax;
    }
}
