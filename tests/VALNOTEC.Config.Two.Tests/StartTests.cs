/*
 * Checks the state after start-up. The main view must be a MainView bound to MainViewModel, with
 * 12 right-menu items including new, read and restore-defaults. The screen text must show "Read
 * configuration" and "Summary".
 */
using System.Linq;
using Application.Core.MvvmApp.Models.MenuModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;

namespace VALNOTEC.Config.Two.Tests
{
    [Collection("App")]
    public class StartTests
    {
        private readonly AppFixture _app;

        public StartTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void MainViewShowsTheRightMenuAndTheFirstConfiguration()
        {
            var mainView = Assert.IsType<MainView>(_app.MainView);
            var viewModel = Assert.IsType<MainViewModel>(mainView.ViewModel);

            var items = viewModel.RightMenuTabs.OfType<MenuItemModel>().ToList();
            // Only MenuItemModel entries are counted; any other kind of tab is filtered out by
            // OfType.
            Assert.Equal(12, items.Count);
            Assert.Contains(items, i => i.Content is NewConfigurationViewModel);
            Assert.Contains(items, i => i.Content is ReadConfigurationViewModel);
            Assert.Contains(items, i => i.Content is RestoreDefaultsViewModel);

            var screen = AndroidHost.Program.Describe(mainView);
            Assert.Contains("Read configuration", screen);
            Assert.Contains("Summary", screen);
        }
    }
}
