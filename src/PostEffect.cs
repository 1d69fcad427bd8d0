/*
 * Applies a screen-space glow to the camera image when the material's shader and the platform both
 * support image effects, and otherwise copies the frame through unchanged. Start decides support
 * once. Each OnRenderImage call then reads the public toggles, tint and intensity, and feeds a
 * quarter-size copy of the frame to pass 0 of the material.
 */
using UnityEngine;


public class PostEffect : MonoBehaviour {
    public bool isSupported;
    public Material postEffectMaterial;
    public bool useGlowEffect;
    public bool useBloomEffect;
    public bool useColorCorrection;
    #region - Glow -
    public Color glowTint;
    public float glowIntensity;
    #endregion - Glow -

    /// <summary>
    /// Values are shader pass indices passed to Graphics.Blit.
    /// </summary>
    private enum E_POST_EFFECT {
        GLOW_EFFECT = 0,
    };

    #region - Member function -
    void Start() {
        // Evaluated once, so support is not rechecked if the material is reassigned later.
        isSupported = postEffectMaterial.shader.isSupported && (SystemInfo.supportsImageEffects);
    }

    void Update() {
    }

    // --------------------------------------------------------------------------------------------------------
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
        if (isSupported == false) {
			Graphics.Blit (source, destination);
			return;
		}

        if(false == useGlowEffect && false == useBloomEffect && false == useColorCorrection) {
            Graphics.Blit(source, destination);
            return;
        }
        #region - Draw for glow -
        // With glow off but bloom or color correction on, the frame takes the plain copy in the
        // else branch.
        if(useGlowEffect == true) {
	        // Integer division means a 1920x1080 source gives a 480x270 temporary with no depth
	        // buffer.
	        RenderTexture texture = RenderTexture.GetTemporary(source.width / 4, source.height / 4, 0);
	        Graphics.Blit(source, texture);
	        postEffectMaterial.SetTexture("_ScreenTex", texture);
	        postEffectMaterial.SetColor("_GlowTint", glowTint);
	        postEffectMaterial.SetFloat("_GlowIntensity", glowIntensity);
	        Graphics.Blit(source, destination, postEffectMaterial, (int)E_POST_EFFECT.GLOW_EFFECT);
	        // Released only after the blit that samples it through _ScreenTex.
	        RenderTexture.ReleaseTemporary(texture);
        } else {
            Graphics.Blit(source, destination);
        }
        #endregion - Draw for glow -
    }
    #endregion - Member function -
}
