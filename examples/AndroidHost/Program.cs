// The Android host's part, and no more: loads the app's resources into the stand-in Android, starts the
// application and the launcher activity through its lifecycle as Android would (theme, OnCreate, OnStart, OnResume,
// options menu) - so Setup, App.Initialize, AppStart and MainViewModel run - and prints what the screen shows: the
// top activity's title, its menu and the texts of its visible views, and the dialogs that are open. It prints the
// screen again whenever it changes, and stays until stopped (Ctrl+C or SIGTERM).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters;
using Resource = VALNOTEC.Config.Two.Android.Resource;

namespace AndroidHost
{
    public static class Program
    {
        private static readonly List<Dialog> Dialogs = new List<Dialog>();

        public static int Main(string[] args)
        {
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
            {
                context.Cancel = true;
                stop.Set();
            });

            Activity launcher;
            try
            {
                launcher = Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Starting the launcher activity failed: {e}");
                return 1;
            }

            // The main thread loops as Android's main looper: what is posted to it (continuations, drawer events) runs
            // here, in order, between the screen prints.
            var looper = new Looper();
            SynchronizationContext.SetSynchronizationContext(looper);
            string shown = null;
            for (; !stop.IsSet; looper.Loop(500))
            {
                string screen;
                try
                {
                    screen = Describe(MvxAndroidActivityStack.Top ?? launcher);
                }
                catch (InvalidOperationException)
                {
                    continue; // the view tree changed while it was read; read it again on the next turn
                }
                if (screen != shown)
                {
                    Console.WriteLine(screen);
                    shown = screen;
                }
            }

            var top = MvxAndroidActivityStack.Top ?? launcher;
            top.PerformPause();
            top.PerformStop();
            return 0;
        }

        /// <summary>The main thread's message queue: Post queues a message, the main thread runs the queued ones.</summary>
        private sealed class Looper : SynchronizationContext
        {
            private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _messages =
                new BlockingCollection<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => _messages.Add((d, state));

            /// <summary>Waits up to the given time for a message, then runs it and every message queued after it.</summary>
            public void Loop(int milliseconds)
            {
                for (var wait = milliseconds; _messages.TryTake(out var message, wait); wait = 0)
                    message.Callback(message.State);
            }
        }

        /// <summary>
        /// What Android does when the app is launched: loads the package's resources, creates the application and runs
        /// the MainLauncher activity through its lifecycle. Returns the launched activity.
        /// </summary>
        public static Activity Start()
        {
            // The package: resources and manifest are copied next to this program.
            AndroidResources.Load(Path.Combine(AppContext.BaseDirectory, "Resources"), typeof(Resource));
            Dialog.DialogShown += (sender, e) =>
            {
                lock (Dialogs)
                {
                    if (!Dialogs.Contains((Dialog)sender))
                        Dialogs.Add((Dialog)sender);
                }
            };

            var application = new global::Android.App.Application();
            application.OnCreate();
            MvxAndroidActivityStack.Install();

            var launcherType = typeof(Resource).Assembly.GetTypes()
                .First(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var launcher = (Activity)Activator.CreateInstance(launcherType);
            launcher.Intent = new Intent(application, launcherType).SetAction("android.intent.action.MAIN");
            var theme = launcherType.GetCustomAttribute<ActivityAttribute>().Theme;
            if (theme != null)
                launcher.SetTheme(AndroidResources.GetIdentifier(theme.Substring(theme.IndexOf('/') + 1), "style"));
            MvxAndroidActivityStack.Track(launcher);
            launcher.PerformCreate(null);
            launcher.PerformStart();
            launcher.PerformResume();
            launcher.PerformCreateOptionsMenu();
            return launcher;
        }

        /// <summary>
        /// The top activity's title, menu, visible view texts and open dialogs, as the user sees them.
        /// </summary>
        public static string Describe(Activity activity)
        {
            var text = new StringBuilder();
            var title = (activity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar?.Title ?? activity.Title;
            text.AppendLine($"=== {activity.GetType().Name}: {title}");
            var menu = activity.OptionsMenu;
            for (var i = 0; menu != null && i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                if (item.IsVisible)
                    text.AppendLine($"  menu: {item.TitleFormatted}{(item.IsEnabled ? "" : " (disabled)")}");
            }
            Describe(activity.Window.DecorView, text, 1);
            Dialog[] dialogs;
            lock (Dialogs)
                dialogs = Dialogs.Where(d => d.IsShowing).ToArray();
            foreach (var dialog in dialogs)
            {
                text.AppendLine($"=== dialog {dialog.GetType().Name}: {dialog.TitleText}");
                Describe(dialog.Window.DecorView, text, 1);
            }
            return text.ToString();
        }

        // The texts of the visible views, in tree order, each with its id name.
        private static void Describe(View view, StringBuilder text, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible)
                return;
            var name = view.Id > 0 ? AndroidResources.GetName(view.Id, "id") : null;
            var label = view switch
            {
                CompoundButton check => $"[{(check.Checked ? "x" : " ")}] {check.Text}",
                Button button => $"[{button.Text}]",
                EditText edit => $"<{edit.Text}>",
                TextView textView when !string.IsNullOrEmpty(textView.Text) => textView.Text,
                AndroidX.AppCompat.Widget.Toolbar toolbar when !string.IsNullOrEmpty(toolbar.Title) => toolbar.Title,
                _ => null
            };
            if (label != null)
                text.AppendLine($"{new string(' ', depth * 2)}{(name != null ? name + ": " : "")}{label}");
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                    Describe(group.GetChildAt(i), text, depth + 1);
            }
        }
    }
}
