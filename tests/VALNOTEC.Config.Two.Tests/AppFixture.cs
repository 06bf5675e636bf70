using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Xunit;

// The app, the stand-ins' settings (environment variables) and the panels are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// The app started once, as the host starts it (examples/AndroidHost): resources, application, MainView with
    /// Setup, App.Initialize, AppStart and MainViewModel. Tests in the "App" collection share it and run one after another.
    /// </summary>
    public class AppFixture
    {
        public AppFixture()
        {
            Home = Path.Combine(Path.GetTempPath(), "valnotec-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("ANDROID_STUB_HOME", Home);
            MainView = AndroidHost.Program.Start();
        }

        public string Home { get; }

        public Activity MainView { get; }

        private static DateTime _lastTap;

        /// <summary>Taps the view as a user does: not within 800 ms of the tap before, which the app drops (FastClickLock).</summary>
        public static void Tap(View view) => Tap(() => view.PerformClick());

        /// <summary>Taps an item of the activity's options menu (or Up), as Tap does a view.</summary>
        public static void Tap(Activity activity, int itemId) => Tap(() => activity.PerformOptionsItemSelected(itemId));

        private static void Tap(Action tap)
        {
            var wait = _lastTap.AddMilliseconds(850) - DateTime.Now;
            if (wait > TimeSpan.Zero)
                Thread.Sleep(wait);
            tap();
            _lastTap = DateTime.Now;
        }

        /// <summary>
        /// The system's document picker: the next document the app asks for (ACTION_GET_CONTENT) is this file, as the
        /// user picks it; then the screen's Import item is tapped.
        /// </summary>
        public void Import(Activity view, int importItemId, string fileName, byte[] content)
        {
            var path = Path.Combine(Home, "Download", fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
            Activity.ActivityForResultStarter = (activity, intent, requestCode) =>
            {
                Activity.ActivityForResultStarter = null;
                activity.PerformActivityResult(requestCode, Result.Ok,
                    new Intent { Data = global::Android.Net.Uri.Parse("content://com.android.externalstorage.documents" + path) });
            };
            view.OnOptionsItemSelected(view.OptionsMenu.FindItem(importItemId));
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
