using System;
using UnityEngine;
using Elnonia.NativeGallery;

/// <summary>
/// Lets the player pick a photo for the profile, from the camera or the photo album, through the
/// native image picker. The picked image comes back already turned upright; a cancelled pick
/// calls nothing.
/// </summary>
public class PhotoSelector : MonoBehaviour
{
    public void StartCamera(Action<Texture2D> onSelected)
    {
        Open(onSelected, ImagePickerType.UIImagePickerControllerSourceTypeCamera);
    }

    public void StartAlbum(Action<Texture2D> onSelected)
    {
        Open(onSelected, ImagePickerType.UIImagePickerControllerSourceTypePhotoLibrary);
    }

    private void Open(Action<Texture2D> onSelected, ImagePickerType source)
    {
        ImagePicker.OpenGallery((texture, orientation) =>
        {
            if (texture != null)
            {
                onSelected(texture);
            }
        }, true, source);
    }
}
