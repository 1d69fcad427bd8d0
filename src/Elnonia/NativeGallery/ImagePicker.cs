using System;
using UnityEngine;

namespace Elnonia.NativeGallery
{
    public class ImagePicker
    {
        private static Action<Texture2D, ExifOrientation> _callback;

        public static void OpenGallery( Action<Texture2D,ExifOrientation> callback, bool rotateImportedImage, ImagePickerType iOSImagePickerType )
        {
            if( NativeGalleryController.Verbose )
                Debug.Log( "Opening Image Picker" );

            // Only one caller is kept; a later call replaces the stored callback.
            _callback = callback;
        }
    }
}
