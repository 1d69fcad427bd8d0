/*
 * Loads a named texture and assigns it to the UITexture on the same object when that object is
 * enabled without one. ApplyTexture builds a path from the optional folder, an optional language
 * folder and the name without its extension. It then loads from the bundle group chosen by source,
 * or from Resources.
 */
using UnityEngine;

public class TLocalizedTexture : MonoBehaviour
{
    public enum TextureSource
    {
        Internal,
        GUITex,
        GUITexItem,
        GUITexFullScreen,
    }

    public TextureSource source;
    public int           bundleNumber;

    public string  path;
    public string  textureName;
    public bool    useLocale;

    UITexture uiTexture;

    void Awake()
    {
        uiTexture = GetComponent<UITexture>();
    }

    void OnEnable()
    {
        if (uiTexture != null)
        {
            // Existing textures, whether assigned beforehand or by an earlier load, are kept
            // across re-enables.
            if (uiTexture.mainTexture == null)
            {
                ApplyTexture();
            }
        }
    }

    public void ApplyTexture()
    {
        if (string.IsNullOrEmpty(textureName))
        { 
            return;
        }

        string _path;
        
        if (string.IsNullOrEmpty(path) == true)
        {
            _path = string.Empty;
        }
        else
        {
            _path = path + "/";
        }
        
        // Only the text after the last dot is removed, and textureName itself is overwritten:
        // "a.b.png" becomes "a.b" for every later call.
        int lastIndex = textureName.LastIndexOf('.');
        if (lastIndex >= 0)
        {
            textureName = textureName.Substring(0, lastIndex);
        }
        
        if (useLocale)
        {
            string  langCode;
            
             langCode = Locale.Current.Lang;
             
             // With path "UI", language "en" and name "icon", this gives "UI/en/icon".
             _path = _path + langCode + "/" + textureName;
        }
        else
        {
            _path = _path + textureName;
        }
        
        
        Texture texture = null;
        
        switch (source)
        {
        case TextureSource.GUITex:
            texture = ResourceHelper.Load(E_BUNDLE_TYPE.GUITex,           bundleNumber, _path, typeof(Texture)) as Texture;
            break;
        
        case TextureSource.GUITexItem:
            texture = ResourceHelper.Load(E_BUNDLE_TYPE.GUITexItem,       bundleNumber, _path, typeof(Texture)) as Texture;
            break;
        
        case TextureSource.GUITexFullScreen:
            texture = ResourceHelper.Load(E_BUNDLE_TYPE.GUITexFullscreen, bundleNumber, _path, typeof(Texture)) as Texture;
            break;
        
        // Internal loads through Resources, so bundleNumber is not used.
        default:
            texture = Resources.Load(_path, typeof(Texture)) as Texture;
            break;
        }
        
        // When loading fails, the current mainTexture is left unchanged.
        if (texture == null)
        {
            Debug.LogWarning("Cannot load texture: " + path);
        }
        else
        {
            GetComponent<UITexture>().mainTexture = texture;
        }
    }
}
