/*
 * Tests the report-an-issue dialog end to end through the Android views, against a local report
 * server or with none listening. The tests share the app through the "App" collection. HttpService
 * reads the server address from an environment variable when it is first built, so every test uses
 * the one static Port. Each test sets that variable, opens the dialog from the Info screen and
 * presses confirm. It then polls in 100 ms steps for the stored report, for the dialog to close,
 * or for a new snackbar text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.Widget;
using Application.Core.DataContext;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.Services;
using Application.Core.Services.HttpService;
using ConfigServer;
using Google.Android.Material.Snackbar;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using Newtonsoft.Json.Linq;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;
using Resource = VALNOTEC.Config.Two.Android.Resource;

namespace VALNOTEC.Config.Two.Tests
{
    [Collection("App")]
    public class ReportIssueTests
    {
        private readonly AppFixture _app;

        public ReportIssueTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void ReportArrivesWithConfigurationAndWithoutTooBigFile()
        {
            var folder = Path.Combine(_app.Home, "reports");
            // The using declaration disposes the server when the test ends, which frees Port for
            // the next test.
            using var server = new ReportServer(Port, folder);
            server.Start();
            // HttpService is a lazy singleton, first built when the report dialog is resolved.
            Environment.SetEnvironmentVariable(HttpService.ServerApiUrlVariable, server.ApiUrl);

            // A file over the 1 MB limit in the app's files folder.
            Directory.CreateDirectory(Path.Combine(_app.Home, "files"));
            // 1024 * 1024 + 1 = 1,048,577 bytes, one byte over 1,048,576, so the dialog must flag
            // it.
            File.WriteAllBytes(Path.Combine(_app.Home, "files", "big.bin"), new byte[1024 * 1024 + 1]);

            // Info (right menu), its "Report an issue"; the message and the attachment typed into their fields.
            var mainViewModel = (MainViewModel)((MainView)_app.MainView).ViewModel;
            // Single throws if no right-menu item, or more than one, holds an InfoViewModel.
            mainViewModel.SetContentCommand(mainViewModel.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is InfoViewModel));
            // Waits at most 50 × 100 ms = 5 s for the Info activity to reach the top of the stack.
            for (var i = 0; i < 50 && !(MvxAndroidActivityStack.Top is InfoView); i++)
                Thread.Sleep(100);
            var info = Assert.IsType<InfoView>(MvxAndroidActivityStack.Top);
            info.FindViewById(Resource.Id.reportIssue).PerformClick();

            var view = Assert.IsType<ReportIssueView>(MvxAndroidActivityStack.Top);
            var dialog = view.ViewModel;
            view.FindViewById<EditText>(Resource.Id.message).Text = "Zone 3 does not save";
            // The dialog has one text option, and its value is expected back as "Sender" in the
            // stored summary.
            dialog.AdditionalOptionsGroup.OfType<TextListItemModel>().Single().Value = "installer@example.com";
            // The dialog has one checkable option; with it on, the summary is expected to list
            // config.emi.
            dialog.AdditionalOptionsGroup.OfType<CheckableListItemModel>().Single().Checked = true;
            view.FindViewById<EditText>(Resource.Id.editText).Text = "big.bin";
            // The flag is checked before sending; the big file must then be missing from
            // "Attachments".
            Assert.True(dialog.IsAttachmentTooBig);

            // Calls the activity's menu handler directly with the confirm item, as a tap on the
            // toolbar button would.
            view.OnOptionsItemSelected(view.OptionsMenu.FindItem(Resource.Id.buttonConfirm));

            // The first report the server receives goes into report-1; the loop waits up to 100 ×
            // 100 ms = 10 s for it.
            var report = Path.Combine(folder, "report-1", "report.json");
            for (var i = 0; i < 100 && !File.Exists(report); i++)
                Thread.Sleep(100);
            var summary = JObject.Parse(File.ReadAllText(report));
            Assert.Equal("Zone 3 does not save", (string)summary["Message"]);
            Assert.Equal("installer@example.com", (string)summary["Sender"]);
            // Exactly one attachment, config.emi, so big.bin was left out.
            Assert.Equal(new[] { "config.emi" }, summary["Attachments"].Select(a => (string)a).ToArray());

            // The dialog closes itself once the report is sent.
            for (var i = 0; i < 50 && MvxAndroidActivityStack.Activities.Contains(view); i++)
                Thread.Sleep(100);
            Assert.DoesNotContain(view, MvxAndroidActivityStack.Activities);
            // Closes Info so that the next test starts from the main view.
            info.Finish();

            // Parses the uploaded config.emi and compares its device type with the current data
            // context, which ties the attachment to the app's open configuration.
            var emi = Mvx.IoCProvider.Resolve<IEmiService>().Deserialize(File.ReadAllBytes(Path.Combine(folder, "report-1", "config.emi")));
            Assert.Equal(Mvx.IoCProvider.Resolve<IDataContext>().CurrentContext.Type, emi.DeviceType);
        }

        // With the server stopped the post fails (RestSharp returns an error response): the user is told it can't send.
        [Fact]
        public void ReportWithTheServerStoppedSaysItCanNotSend()
        {
            // No server is started on Port, so the post made through the already built HttpService
            // fails.
            Environment.SetEnvironmentVariable(HttpService.ServerApiUrlVariable, $"http://127.0.0.1:{Port}/api/");
            // Only texts added after this count are checked, because earlier tests also show
            // snackbars.
            var shown = Snackbar.ShownTexts.Count;
            var mainViewModel = (MainViewModel)((MainView)_app.MainView).ViewModel;
            ((InfoViewModel)mainViewModel.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is InfoViewModel).Content).ReportIssueCommand();

            // The command is expected to open the dialog at once, with no polling.
            var view = Assert.IsType<ReportIssueView>(MvxAndroidActivityStack.Top);
            view.OnOptionsItemSelected(view.OptionsMenu.FindItem(Resource.Id.buttonConfirm));

            for (var i = 0; i < 100 && Snackbar.ShownTexts.Count == shown; i++)
                Thread.Sleep(100);
            // Exactly one new text, and it is the cannot-send message.
            Assert.Equal(Application.Core.Resources.Resource.CanNotSendEmail, Snackbar.ShownTexts.Skip(shown).Single());
        }

        // A misspelt attachment can be typed (its setter's failure stays in the binding); Send then says the report
        // could not be sent, and nothing reaches the server.
        [Fact]
        public void ReportWithAnUnreadableAttachmentSaysItCanNotSend()
        {
            // A folder of its own, so reports stored by the first test are not counted.
            var folder = Path.Combine(_app.Home, "reports-unread");
            using var server = new ReportServer(Port, folder);
            server.Start();
            Environment.SetEnvironmentVariable(HttpService.ServerApiUrlVariable, server.ApiUrl);
            var shown = Snackbar.ShownTexts.Count;
            var mainViewModel = (MainViewModel)((MainView)_app.MainView).ViewModel;
            ((InfoViewModel)mainViewModel.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is InfoViewModel).Content).ReportIssueCommand();

            var view = Assert.IsType<ReportIssueView>(MvxAndroidActivityStack.Top);
            view.FindViewById<EditText>(Resource.Id.editText).Text = "keypad-log.tx";
            // Taps the confirm button through the fixture instead of calling the menu handler.
            AppFixture.Tap(view, Resource.Id.buttonConfirm);

            for (var i = 0; i < 100 && Snackbar.ShownTexts.Count == shown; i++)
                Thread.Sleep(100);
            Assert.Equal(Application.Core.Resources.Resource.CanNotSendEmail, Snackbar.ShownTexts.Skip(shown).Single());
            // Passes when the folder was never created or is empty.
            Assert.False(Directory.Exists(folder) && Directory.EnumerateFileSystemEntries(folder).Any());
        }

        // The tests use one port: HttpService is built once, with the address set by whichever test runs first.
        private static readonly int Port = FreePort();

        /// <summary>
        /// Binding to port 0 lets the system choose a free loopback port; the listener is stopped
        /// so that the servers can bind it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
