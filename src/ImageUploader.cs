/*
 * Uploads an image to a REST endpoint under a numeric key with HTTP PUT and removes it with HTTP
 * DELETE. The image comes either from a Texture2D, encoded in the chosen format, or from raw
 * bytes. Each public call builds the URL from apiUrl, the key, the current login session id and an
 * extra query string. It then starts a coroutine that waits for the request and reports one bool
 * to the caller's handler. The Content-Type header always follows imageFormat, so raw bytes passed
 * in must already be in that format.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class ImageUploader : MonoBehaviour {
        public enum ImageFormat
        {
                PNG = 0,
                JPEG,
        }
        public ImageFormat imageFormat;
        public string apiUrl = "http://images.example/Image01/api/ProfileImage";
        public bool debugWWWHeader = false;

        /// <summary>
        /// JPEG is encoded at quality 75; any other format value falls back to PNG.
        /// </summary>
        public void Upload(long key, Texture2D texture, GOAction<bool> uploadHandler, string customParam = null) {
                        byte[] data = null;
                        if (imageFormat == ImageFormat.JPEG)
                                data = texture.EncodeToJPG(75);
                        else
                                data = texture.EncodeToPNG();
                        Upload(key, data, uploadHandler, customParam);
        }

	public void Upload(long key, byte[] data, GOAction<bool> uploadHandler, string customParam) {
                // customParam is always appended after "&", and a null value concatenates as empty
                // text.
                var strParam = apiUrl + "/" + key.ToString() + "?sessionId=" + ManagerBase<DataManager>.Instance.GetGameSession().LoginSessionID.ToString() + "&" + customParam;
		var www = UnityWebRequest.Put(strParam, data);
                if (imageFormat == ImageFormat.JPEG)
                        www.SetRequestHeader("Content-Type", "image/jpeg");
                else
                        www.SetRequestHeader("Content-Type", "image/png");

		StartCoroutine(UploadImage(key, www, uploadHandler));
	}

	IEnumerator UploadImage(long key, UnityWebRequest www, GOAction<bool> uploadHandler) {
                yield return www.Send();

                if (debugWWWHeader)
                        PrintResponseHeader(www.GetResponseHeaders());

                // An upload counts as a success only with no transport error, status 200 and a
                // non-empty response body, so a 200 with an empty body reports false.
                if (!www.isError && www.responseCode == 200)
                {
                        UnityEngine.Networking.DownloadHandler handler = www.downloadHandler;
                        if (!string.IsNullOrEmpty(handler.text))
                        {
                                if (uploadHandler != null) uploadHandler.Do(true);
                                yield break;
                        }
                }

                // Every path that did not return early ends here, including network errors; a null
                // handler means the result is simply dropped.
                if (uploadHandler != null) uploadHandler.Do(false);
	}

        public void Delete(long key, GOAction<bool> deleteHandler, string customParam = null)
        {
                var strAPI = apiUrl + "/" + key.ToString() + "?sessionId=" + ManagerBase<DataManager>.Instance.GetGameSession().LoginSessionID.ToString() + "&" + customParam;
                var www = UnityWebRequest.Delete(strAPI);

                StartCoroutine(DeleteImage(key, www, deleteHandler));
        }

        IEnumerator DeleteImage(long key, UnityWebRequest www, GOAction<bool> deleteHandler)
        {
                yield return www.Send();

                // Unlike the upload, a delete needs only status 200; the response body is not
                // inspected.
                if (!www.isError && www.responseCode == 200)
                {
                        if (deleteHandler != null) deleteHandler.Do(true);
                        yield break;
                }

                if (deleteHandler != null) deleteHandler.Do(false);
        }

        void PrintRequestHeader(UnityWebRequest www, string key)
        {
                string fieldValue = www.GetRequestHeader(key);
                if (!string.IsNullOrEmpty(fieldValue))
                        Debug.LogFormat("{0}: {1}", key, fieldValue);
        }

        void PrintResponseHeader(System.Collections.Generic.Dictionary<string, string> headers)
        {
                if (headers != null)
                {
                        foreach (var kv in headers)
                                Debug.LogFormat("{0}: {1}", kv.Key, kv.Value);
                }
        }
}
