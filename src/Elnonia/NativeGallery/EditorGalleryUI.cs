/*
 * Shows an in-scene gallery panel: OpenGallery stores the caller's callback, brings the panel to
 * the front and shows it. Clicking an item hands the texture of its child named "Image" to that
 * callback with normal orientation, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Elnonia.NativeGallery
{
    // NOTE: this class is necessary to test native gallery in the Unity Editor

    public class EditorGalleryUI : MonoBehaviour
    {
        private Action<Texture2D, ExifOrientation> callback;

        public void OpenGallery( Action<Texture2D,ExifOrientation> callback )
        {
            this.callback = callback;
            // Last sibling is drawn above the other children of the same parent.
            transform.SetAsLastSibling();
            gameObject.SetActive( true );
        }

        public void OnGalleryItemClicked( GameObject go )
        {
            // With no stored callback, clicks do nothing and the panel stays open.
            if( callback != null )
            {
                var img = go.transform.FindChild( "Image" ).GetComponent<RawImage>();
                callback( (Texture2D)img.texture, ExifOrientation.ORIENTATION_NORMAL );
                gameObject.SetActive( false );
            }
        }

        void Update()
        {
            // Every frame, each child is switched off and on again.
            for( int i = 0; i < gameObject.transform.childCount; i++ )
            {
                var go = gameObject.transform.GetChild( i ).gameObject;
                go.SetActive( false );
                go.SetActive( true );
            }
        }
    }
}
