// Stand-in for the device's photo album and camera, the native side of the image picker (Elnonia.NativeGallery): a pick
// hands back the file of a picture, a small PNG it keeps in a temporary folder.
using System;
using System.IO;

namespace Elnonia.NativeGallery
{
    public static class DeviceGallery
    {
        // A 1x1 PNG picture.
        static readonly byte[] Picture = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        /// <summary>Opens the album or the camera; the picked picture's file comes back.</summary>
        public static void Pick(ImagePickerType source, Action<string> onPicked)
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-client", "gallery");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "picture.png");
            if (!File.Exists(path))
                File.WriteAllBytes(path, Picture);
            onPicked(path);
        }
    }
}
