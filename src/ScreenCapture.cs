using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Takes a picture of the whole screen at the end of the frame, saves it as a PNG file in the
/// pictures folder and hands over the file path and the texture. One capture at a time: a
/// capture asked for while one is running does not start.
/// </summary>
public class ScreenCapture : MonoBehaviour
{
    public string pictureDir = "Screenshots";

    private bool capturing = false;

    public bool CaptureFullScreen(GOAction<string, Texture2D> action)
    {
        if (capturing)
        {
            return false;
        }
        capturing = true;
        StartCoroutine(Capture(action));
        return true;
    }

    IEnumerator Capture(GOAction<string, Texture2D> action)
    {
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.Apply();

        string dir = Path.Combine(Application.persistentDataPath, pictureDir);
        string path = Path.Combine(dir, string.Format("{0:yyyyMMdd_HHmmss}.png", System.DateTime.Now));
        try
        {
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, texture.EncodeToPNG());
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            path = string.Empty;
        }

        capturing = false;
        action.Do(path, texture);
    }

    /// <summary>
    /// Lets the device's photo gallery know of a saved picture.
    /// </summary>
    public void RefreshGallery(string path)
    {
        if (Application.platform == RuntimePlatform.Android && !string.IsNullOrEmpty(path))
        {
            using (AndroidJavaClass bridge = new AndroidJavaClass("com.selvashub.unity.NativeCalls"))
            {
                bridge.CallStatic("refreshGallery", path);
            }
        }
    }
}
