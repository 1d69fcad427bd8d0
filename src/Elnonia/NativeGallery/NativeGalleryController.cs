namespace Elnonia.NativeGallery
{
    /// <summary>
    /// Settings of the native gallery: Verbose logs each step of picking an image.
    /// </summary>
    public static class NativeGalleryController
    {
        public static bool Verbose = false;
    }
}
