/*
 * Declares EXIF orientation values, numbered 1 to 8 as the EXIF standard defines them with 0 as
 * undefined, and three image picker source kinds numbered 0 to 2.
 */
using UnityEngine;

namespace Elnonia.NativeGallery
{
	public enum ExifOrientation
	{
		ORIENTATION_UNDEFINED = 0,
		ORIENTATION_NORMAL = 1,
		ORIENTATION_FLIP_HORIZONTAL = 2,
		ORIENTATION_ROTATE_180 = 3,
		ORIENTATION_FLIP_VERTICAL = 4,
		ORIENTATION_TRANSPOSE = 5,
		ORIENTATION_ROTATE_90 = 6,
		ORIENTATION_TRANSVERSE = 7,
		ORIENTATION_ROTATE_270 = 8
	}

	public enum ImagePickerType
	{
		UIImagePickerControllerSourceTypePhotoLibrary = 0,
		UIImagePickerControllerSourceTypeCamera = 1,
		UIImagePickerControllerSourceTypeSavedPhotosAlbum = 2
	}
}
