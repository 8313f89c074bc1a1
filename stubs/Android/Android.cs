// Stand-in for Android (Mono.Android) and Xamarin.Forms.Platform.Android, which need the Android
// workload: only what the head's MainActivity and Resource files use. The console device
// (stubs/Device) plays Android's part: it creates the launcher activity and calls OnCreate.
using System;
using Xamarin.Forms;

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>The application this activity shows.</summary>
        public Application Application { get; private set; }

        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("You MUST call Xamarin.Forms.Init(); prior to LoadApplication()");
            Application = application;
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            if (Device.PlatformServices == null)
                throw new InvalidOperationException("No platform to run Forms on");
            IsInitialized = true;
        }
    }
}
