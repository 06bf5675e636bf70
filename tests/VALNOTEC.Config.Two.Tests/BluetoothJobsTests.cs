/*
 * Drives the app's Bluetooth jobs end to end as a user would. Each test builds its own panel (a
 * PanelState served by a PanelServer on a local port) and points the app's Bluetooth layer at it
 * through environment variables, then taps right-menu items and answers dialogs by finding their
 * view models on screen. Shown collects view models from the activity stack and every nested
 * fragment manager, and WaitFor and WaitUntil poll it every 50 ms. Panel-side checks decode and
 * re-encode the panel's memory map under a lock on its state. Every test adds and selects the
 * Bluetooth connection before reading, writing or restoring.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Interfaces.SerialPort;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Panel;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;
using AndroidResource = VALNOTEC.Config.Two.Android.Resource;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// The Bluetooth (MiniProg) jobs of the right menu, started as the user starts them, through the link Setup
    /// joins: SerialPortAdapter -> stand-in BluetoothSocket -> TCP -> stand-in panel.
    /// </summary>
    [Collection("App")]
    public class BluetoothJobsTests : IDisposable
    {
        /// <summary>
        /// Together these form the "name=address" bonded-device entry put into
        /// ANDROID_STUB_BT_DEVICES; the address is what the add screen picks and what the saved
        /// connection's name must equal.
        /// </summary>
        private const string PanelName = "MiniProg stand-in";
        private const string PanelAddress = "00:11:22:33:44:55";
        /// <summary>
        /// Upper bound for every WaitUntil; passing it fails the test with a description of the top
        /// screen.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);
        /// <summary>
        /// Static so it carries across tests. Interlocked.Increment returns the new value, so the
        /// first panel gets 0x00054322, the next 0x00054323, and so on.
        /// </summary>
        private static int _nextSerial = 0x00054321;

        private readonly MainViewModel _main;
        private readonly IDataContext _context;
        private readonly MemoryMapService _memoryMapService;
        private readonly PanelState _state;
        private readonly PanelServer _panel;

        public BluetoothJobsTests(AppFixture app)
        {
            // The cast assumes the fixture's started activity is MainView.
            _main = (MainViewModel)((MainView)app.MainView).ViewModel;
            _context = Mvx.IoCProvider.Resolve<IDataContext>();
            var crcService = new CrcService();
            // Used only by the test to decode and encode the panel's map; it shares the same
            // CrcService instance as the panel state.
            _memoryMapService = new MemoryMapService(new BinarySerializeService(), new CryptographyService(), crcService);

            // A panel of its own for each test, with a serial number the app holds no code for.
            _state = PanelState.NewDevice(DeviceType.TALROLOR200NB, crcService);
            // A serial unique to this test lets assertions tell a fresh read from a context left
            // by an earlier test.
            _state.SerialNumber = (uint)Interlocked.Increment(ref _nextSerial);
            _state.AdminCode = "2468";
            // Port 0 is passed, and the port actually listened on is read back from Port below.
            _panel = new PanelServer(_state, crcService, 0).Start();
            Environment.SetEnvironmentVariable("ANDROID_STUB_BT_DEVICES", PanelName + "=" + PanelAddress);
            Environment.SetEnvironmentVariable("ANDROID_STUB_BT_PORT", _panel.Port.ToString());
            // Keeps this test from starting while a job from an earlier test still holds the
            // configuration port.
            WaitUntilLinkIsFree();
        }

        public void Dispose()
        {
            // Stops this test's panel so the next test's panel is the only one listening.
            _panel.Stop();
        }

        [Fact]
        public void AddsAndSelectsTheBluetoothConnection()
        {
            var configuration = AddAndSelectBluetoothConnection();

            Assert.Equal(ConnectionType.MiniProg, ((AppConfigurationBase)configuration.GetConfiguration()).ConnectionType);
            Assert.Equal(PanelAddress, configuration.GetConnectionName());
            // Selecting a MiniProg connection is expected to leave SnapConnectionService
            // registered as the connection service.
            Assert.IsType<SnapConnectionService>(Mvx.IoCProvider.Resolve<IConnectionService>());
        }

        [Fact]
        public void ReadsTheConfigurationAndRefusesAWrongCode()
        {
            AddAndSelectBluetoothConnection();
            // Written straight into the panel's map, so a successful read is recognisable by the
            // value 7000.
            SetPanelParam(7000);

            // Wrong code: the app asks again, saying the code was wrong; the user gives up.
            RunMenuItem<ReadConfigurationViewModel>();
            // 1357 differs from the panel's AdminCode 2468, so the panel refuses it.
            Answer<PasswordDialogViewModel>(d => d.Title == Resource.ServiceOrInstallerCodeRequired, d => EnterCode(d, "1357"));
            Answer<PasswordDialogViewModel>(d => d.Title == Resource.WrongServiceOrInstallerCode, d =>
            {
                Assert.Equal(Resource.WrongServiceOrInstallerCode, ViewOf(d).FindViewById<TextView>(AndroidResource.Id.DialogTitleTextView).Text);
                ViewOf(d).FindViewById(AndroidResource.Id.cancelButton).PerformClick();
            });
            // After Cancel the read ends; the context's serial still not matching the panel's
            // shows nothing was read.
            WaitUntil(() => ReadProgressShown() == null);
            Assert.NotEqual(_state.SerialNumber, _context.CurrentContext.SerialNumber);

            ReadPanel();
            Assert.Equal(_state.SerialNumber, _context.CurrentContext.SerialNumber);
            Assert.Equal(DeviceType.TALROLOR200NB, _context.CurrentContext.Type);
            Assert.Equal(7000u, _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(_context.CurrentContext.Config).Value);
        }

        [Fact]
        public void WritesTheTickedPartsToThePanel()
        {
            AddAndSelectBluetoothConnection();
            ReadPanel();
            var delay = _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(_context.CurrentContext.Config).Value;
            // Only the app's copy changes here; the panel keeps the old value until the write.
            _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(_context.CurrentContext.Config, delay + 1000);

            RunMenuItem<WriteConfigurationDialogViewModel>();
            var dialog = WaitFor(() => Shown<WriteConfigurationDialogViewModel>(_ => true));
            // Single throws unless the group holds exactly one header, which the surrounding call
            // does not catch.
            var parts = dialog.GeneralOptionsGroup.OfType<HeaderListItemModel>().Single().Items.OfType<CheckableListItemModel>().ToList();
            parts.Single(p => p.Text == Resource.SettingsConfig).Checked = true;
            // Ticking SettingsConfig and unticking Time limits the write to the configuration
            // part.
            parts.Single(p => p.Text == Resource.Time).Checked = false;
            dialog.WriteCommand();

            // Success is judged from the panel's own map, not from the app.
            WaitUntil(() => PanelParam() == delay + 1000);
            WaitUntil(() => Shown<WriteConfigurationDialogViewModel>(_ => true) == null);
        }

        [Fact]
        public void RestoresThePanelsDefaults()
        {
            AddAndSelectBluetoothConnection();
            // Captured before any change, this is the new device's map that the restore is
            // expected to bring back.
            var blank = PanelConfig();
            SetPanelParam(9000);
            // Setting 9000 and reading it makes panel and app differ from the defaults before the
            // restore.
            ReadPanel();

            RunMenuItem<RestoreDefaultsViewModel>();
            Answer<RestoreDefaultsDialogViewModel>(_ => true, d => d.RestoreCommand());
            // Restoring may ask for the code more than once; done compares the serialized bytes of
            // the panel's map and the blank one.
            AnswerCodePromptsUntil(() => _memoryMapService.Serialize(PanelConfig()).SequenceEqual(_memoryMapService.Serialize(blank)));
        }

        /// <summary>
        /// Connection settings (right menu): Add, choose MiniProg, pick the bonded panel, name it, add, save.
        /// </summary>
        private IAppConfigurationService AddAndSelectBluetoothConnection()
        {
            var settings = RunMenuItem<ConnectionSettingsAndroidViewModel>();
            // Captured now, because the add screen becomes the top activity next.
            var settingsView = MvxAndroidActivityStack.Top;
            settings.AddConnectionCommand();
            var add = WaitFor(() => Shown<AddConnectionAndroidViewModel>(_ => true));
            add.MiniProgSelectedCommand();
            // First throws if the bonded-device list lacks the panel's address.
            add.Ports.SelectedItem = add.Ports.ComboBoxItems.OfType<BluetoothDeviceBaseInfo>().First(p => p.Address == PanelAddress);
            add.ConnectionDefinitionGroup.OfType<TextListItemModel>().First().Value = "Panel on the desk";
            var addView = MvxAndroidActivityStack.Top;
            addView.OnOptionsItemSelected(addView.OptionsMenu.FindItem(VALNOTEC.Config.Two.Android.Resource.Id.buttonAdd));
            // The new connection must appear in the list, selected and under the given name,
            // before leaving the screen.
            WaitUntil(() => settings.ConnectionsGroup.OfType<MiniProgConnection>().Any(c => c.IsSelected && c.Name == "Panel on the desk"));
            // Up on Connection settings: the activity stops, which saves the list.
            settingsView.PerformOptionsItemSelected(global::Android.Resource.Id.Home);
            WaitUntil(() => Shown<ConnectionSettingsAndroidViewModel>(_ => true) == null);
            // Saving the settings retries any job left failed in a progress dialog (as the app does); let it end.
            WaitUntilLinkIsFree();
            return Mvx.IoCProvider.Resolve<IAppConfigurationService>();
        }

        /// <summary>
        /// Read (right menu), answering the code prompt with the panel's code.
        /// </summary>
        private void ReadPanel()
        {
            RunMenuItem<ReadConfigurationViewModel>();
            // The null-conditional covers a context not yet set; both the matching serial and the
            // closed progress dialog are required, so the wait lasts until the read has finished.
            AnswerCodePromptsUntil(() => _context.CurrentContext?.SerialNumber == _state.SerialNumber
                                         && ReadProgressShown() == null);
        }

        private static void WaitUntilLinkIsFree()
        {
            // The stopwatch restarts whenever the port is seen in use, so the condition holds only
            // after 2 s of continuous idleness: in use at 0.5 s and free from then on means done
            // at about 2.55 s, the first 50 ms poll after 2.5 s.
            var portChecker = Mvx.IoCProvider.Resolve<ISerialPortChecker>();
            var free = Stopwatch.StartNew();
            WaitUntil(() =>
            {
                if (portChecker.IsConfigurationPortInUse)
                {
                    free.Restart();
                }
                return free.Elapsed > TimeSpan.FromSeconds(2);
            });
        }

        private static ProgressDialogViewModel ReadProgressShown()
        {
            // The read's progress dialog is told apart from others by its title.
            return Shown<ProgressDialogViewModel>(d => d.Title == Resource.ReadConfiguration);
        }

        private T RunMenuItem<T>() where T : class
        {
            // Single requires exactly one right-menu item whose content is a T; the returned value
            // is that same content object.
            var item = _main.RightMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is T);
            _main.SetContentCommand(item);
            return (T)(object)item.Content;
        }

        private void AnswerCodePromptsUntil(Func<bool> done)
        {
            // Each prompt is answered once, so a prompt still listed while it closes is not typed
            // into again.
            var answered = new HashSet<PasswordDialogViewModel>();
            WaitUntil(() =>
            {
                var prompt = Shown<PasswordDialogViewModel>(d => !answered.Contains(d));
                if (prompt != null)
                {
                    answered.Add(prompt);
                    EnterCode(prompt, _state.AdminCode);
                }
                return done();
            });
        }

        /// <summary>Types the code into the prompt's field and taps its Retry button.</summary>
        private static void EnterCode(PasswordDialogViewModel dialog, string code)
        {
            ViewOf(dialog).FindViewById<EditText>(AndroidResource.Id.inline_text_input_edit_text).Text = code;
            // Typing into the input field alone is not enough; the okButton click submits the
            // code.
            ViewOf(dialog).FindViewById(AndroidResource.Id.okButton).PerformClick();
        }

        /// <summary>The view tree of the (dialog) fragment showing the view model; null while none shows it.</summary>
        internal static View ViewOf(object viewModel)
        {
            // Looks only at each activity's top-level fragments, unlike Shown, and SingleOrDefault
            // throws if two fragments show the same view model.
            return MvxAndroidActivityStack.Activities.OfType<FragmentActivity>().SelectMany(a => a.SupportFragmentManager.Fragments)
                .SingleOrDefault(f => (f as IMvxAndroidView)?.ViewModel == viewModel)?.View;
        }

        private static void Answer<T>(Func<T, bool> which, Action<T> answer) where T : class, IMvxViewModel
        {
            answer(WaitFor(() => Shown(which)));
        }

        /// <summary>
        /// A view model shown on the screen: an activity's or a (dialog) fragment's.
        /// </summary>
        internal static T Shown<T>(Func<T, bool> which) where T : class
        {
            var views = new List<object>();
            // Fragment managers are visited breadth-first: each fragment's child manager is
            // queued, so nested fragments are found too.
            var managers = new Queue<FragmentManager>();
            foreach (var activity in MvxAndroidActivityStack.Activities)
            {
                views.Add(activity);
                if (activity is FragmentActivity fragmentActivity)
                {
                    managers.Enqueue(fragmentActivity.SupportFragmentManager);
                }
            }
            while (managers.Count > 0)
            {
                foreach (var fragment in managers.Dequeue().Fragments)
                {
                    views.Add(fragment);
                    managers.Enqueue(fragment.ChildFragmentManager);
                }
            }
            // Order is activities first, then fragments level by level; the last view model of
            // type T matching which wins.
            return views.OfType<IMvxAndroidView>().Select(v => v.ViewModel).OfType<T>().LastOrDefault(which);
        }

        internal static T WaitFor<T>(Func<T> find) where T : class
        {
            T found = null;
            // The assignment inside the lambda keeps the value that ended the wait.
            WaitUntil(() => (found = find()) != null);
            return found;
        }

        /// <summary>Waits for the condition; one that reads a list the app is changing meanwhile is read again.</summary>
        internal static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!Holds(condition))
            {
                Assert.True(watch.Elapsed < Timeout, "Timed out; screen:\n" + AndroidHost.Program.Describe(MvxAndroidActivityStack.Top));
                Thread.Sleep(50);
            }
        }

        private static bool Holds(Func<bool> condition)
        {
            try
            {
                // Besides a collection changing while enumerated, Single, First and similar calls
                // throw InvalidOperationException when nothing or too much matches, so such a
                // condition counts as not yet true instead of failing.
                return condition();
            }
            catch (InvalidOperationException)
            {
                return false; // the collection changed while it was read
            }
        }

        private Application.Core.Domain.MemoryMap.Config PanelConfig()
        {
            lock (_state)
            {
                // Only the first MapLength bytes of the buffer are the map; the lock keeps the
                // copy consistent with other code locking the same state.
                return _memoryMapService.Deserialize(_state.Map.Take(_state.MapLength).ToArray());
            }
        }

        private uint PanelParam()
        {
            return _memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(PanelConfig()).Value;
        }

        private void SetPanelParam(uint value)
        {
            var config = PanelConfig();
            _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config, value);
            lock (_state)
            {
                // Serializing to the current buffer length keeps the map's buffer the same size.
                _state.SetMap(_memoryMapService.Serialize(config, _state.Map.Length));
            }
        }
    }
}
