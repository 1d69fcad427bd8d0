/*
 * Opens the device gallery picker, reads the chosen file and decodes it into a texture for the
 * caller's callback with normal orientation.
 */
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

            // Stored in a static field, so a later call replaces the callback before an earlier
            // pick returns.
            _callback = callback;
            // The device's gallery hands back the picked picture's file, given to the caller as a texture.
            DeviceGallery.Pick( iOSImagePickerType, path =>
            {
                // LoadImage replaces the 2x2 placeholder size with the decoded image's size.
                var texture = new Texture2D( 2, 2 );
                // If decoding fails, the callback is never called.
                if( texture.LoadImage( System.IO.File.ReadAllBytes( path ) ) )
                    _callback( texture, ExifOrientation.ORIENTATION_NORMAL );
            } );
        }
    }
}
