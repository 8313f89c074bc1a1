// Stand-in for Xamarin.CommunityToolkit (not served by the package registry): the toast the pages
// show, and the toolkit's start call.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class VisualElementExtension
    {
        /// <summary>Where toasts go; the device that shows the app sets it.</summary>
        public static Func<string, int, Task> ToastShown { get; set; } = (message, duration) => Task.CompletedTask;

        public static Task DisplayToastAsync(this VisualElement visualElement, string message, int durationMilliseconds = 3000)
            => ToastShown(message, durationMilliseconds);
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init() { }
    }
}
