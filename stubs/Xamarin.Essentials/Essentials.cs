// Stand-in for Xamarin.Essentials' device APIs that the pages call. The real package throws
// NotImplementedInReferenceAssemblyException off a device; here the console device answers: a
// phone-sized display, the share sheet shown on its screen, and the camera handing back the picture
// the device was given (none when it was given nothing, as when the user cancels).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density) { Width = width; Height = height; Density = density; }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 2400, 2.75);
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        /// <summary>The share sheet; the device shows what is shared.</summary>
        public static Func<ShareTextRequest, Task> Shown { get; set; } = request => Task.CompletedTask;

        public static Task RequestAsync(ShareTextRequest request) => Shown(request);
    }

    public class FileResult
    {
        public FileResult(string fullPath) { FullPath = fullPath; FileName = Path.GetFileName(fullPath); }
        public string FullPath { get; }
        public string FileName { get; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class MediaPicker
    {
        /// <summary>The file the camera returns next; null when no picture is taken.</summary>
        public static string NextPhoto { get; set; }

        public static Task<FileResult> CapturePhotoAsync()
        {
            var path = NextPhoto;
            NextPhoto = null;
            return Task.FromResult(path == null ? null : new FileResult(path));
        }
    }
}
