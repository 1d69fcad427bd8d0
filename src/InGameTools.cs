/*
 * Holds inspector-assigned image, photo and ad components, and builds the profile image URLs for
 * the two profile downloaders.
 */
using UnityEngine;

public class InGameTools : MonoBehaviour
{
	public string profileDownloadUrl;

	public ScreenCapture screenCapture;
	public PhotoSelector photoSelector;
	public ImageStorage profileStorage;
	public ImageStorage profileHQStorage;
	public ImageDownloader profileDownloader;
	public ImageDownloader profileHQDownloader;
	public ImageUploader profileUploader;
	public ImageUploader profileHQUploader;
	public ImageDownloader imageDownloader;
    public RewardAds ads;

    public void DownloadProfileThumbnail(long key, GOAction<Texture2D> action)
    {
		// For key 42 this gives "<profileDownloadUrl>/42.jpg", and the HQ variant appends h to
		// give "42h.jpg". Each downloader also receives the key itself.
		string url = string.Format("{0}/{1}.jpg", profileDownloadUrl, key);
		profileDownloader.Download(key, url, action);
	}

	public void DownloadProfileHQ(long key, GOAction<Texture2D> action)
    {
		string url = string.Format("{0}/{1}h.jpg", profileDownloadUrl, key);
		profileHQDownloader.Download(key, url, action);
	}
}
