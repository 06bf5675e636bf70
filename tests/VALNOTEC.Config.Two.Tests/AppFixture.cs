using System;
using System.IO;
using Android.App;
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
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
