/*
 * Backs the application settings dialog, which holds a language combo box and a colour theme combo
 * box in one settings group that is also added to search results. Construction and ViewAppearing
 * load the available languages and the stored configuration into both selections, and picking a
 * language sets a flag through the combo box's change action. SaveConfigurationCommand writes the
 * picks back through the configuration service, warns when the language changed, announces a theme
 * change and closes the dialog. ResetApplicationCommand saves the picks the same way, sets an
 * alarm whose pending intent starts MainView, and ends the process. Both paths expect the stored
 * configuration to be an AppConfigurationAndroid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Application.Core.Domain.Localization;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    /// <summary>
    /// AndroidViewModel
    /// </summary>
    public class ApplicationSettingsAndroidViewModel : BaseDialogViewModel , IApplicationSettingsViewModel
    {
        /// <summary>
        /// The only group this dialog shows; InitializeGroups fills it with the language and theme
        /// boxes, and Search hands it to SearchAssistant.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup = new GroupListItemModel
        {
            Text = Application.Core.Resources.Resource.Settings
        };
        /// <summary>
        /// Only the language box's change action from AddActions sets this to true, and
        /// ViewAppearing clears it; SaveConfigurationCommand reads it to decide whether to show the
        /// language warning.
        /// </summary>
        private bool _languageWasChanged;

        private readonly ComboBoxListItemModel _language = new ComboBoxListItemModel
        {
            Text = Application.Core.Resources.Resource.Language
        };
        /// <summary>
        /// Only the two ThemeColor values are offered; StorePickedSettings treats any other
        /// selection as Light.
        /// </summary>
        private readonly ComboBoxListItemModel _theme = new ComboBoxListItemModel
        {
            Text = Application.Core.Resources.Resource.ColorTheme,
            ComboBoxItems = new List<object>
            {
                ThemeColor.Light,
                ThemeColor.Dark
            }
        };


        private readonly IAppConfigurationService _appConfigurationService;
        private readonly ILanguageService _languageService;

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }
        public bool LanguageWasChanged
        {
            get => _languageWasChanged;
            set => SetProperty(ref _languageWasChanged, value);
        }

        private readonly IAndroidApplicationContext _androidApplicationContext;
        #region Whole Class

        /// <summary>
        /// AndroidViewModel
        /// </summary>
        public ApplicationSettingsAndroidViewModel(IAppConfigurationService appConfigurationService, ILanguageService languageService, IAndroidApplicationContext androidApplicationContext)
        {
            _appConfigurationService = appConfigurationService;
            _languageService = languageService;
            _androidApplicationContext = androidApplicationContext;

            // Each SearchMessage gets this dialog's matching items appended as one more group.
            _messenger.Subscribe<SearchMessage>(Search); //Act on Search message
            // The group has to hold the boxes before they are filled. AddActions runs after
            // InitializeLanguage, so the first language selection is made before the change action
            // is attached.
            InitializeGroups();
            InitializeLanguage();
            AddActions();
            InitializeAppConfiguration();
        }

        private void Search(SearchMessage message)
        {
            // The dialog title heads this dialog's group in the search results.
            SearchedElementsGroup group = new SearchedElementsGroup {Header = Title};
            SearchAssistant.AddGroup(this, _generalOptionsGroup, group, message.SearchText);
            message.SearchElementsGroups.Add(group);
        }
        #endregion
        #region Constructor

        #endregion
        #region Class Properties
        ///the name of current dialog

        public override string Title => Application.Core.Resources.Resource.ApplicationSettings;

        #endregion

        #region Class Methods

        /// <inheritdoc />
        public override void ViewAppearing()
        {
            // The re-read replaces the language list and resets both selections to the stored
            // values, so picks that were never saved are dropped.
            InitializeLanguage();
            InitializeAppConfiguration();

            // The flag is cleared after the re-read, so it covers only picks made while this view
            // is shown.
            LanguageWasChanged = false;
        }

        private void InitializeLanguage()
        {
            // A new list is built on each call, so repeated calls never duplicate languages.
            _language.ComboBoxItems = new List<object>();

            foreach (Language supportedLanguage in _languageService.GetAvailableLanguages())
            {
                _language.ComboBoxItems.Add(supportedLanguage);
            }

            // 'as' gives null for a missing or non-Android configuration, and then no language
            // matches.
            AppConfigurationAndroid configuartion = _appConfigurationService.GetConfiguration() as AppConfigurationAndroid;

            // The stored shortcut picks the language, and with no match the first listed language
            // is used. SingleOrDefault throws if two languages share the shortcut, and First
            // throws if the service returns no languages.
            _language.SelectedItem = _language.ComboBoxItems.SingleOrDefault(e => configuartion != null && ((Language)e).Shortcut == configuartion.LanguageShortcut) ?? _language.ComboBoxItems.First();
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel> { _language, _theme }  ;
        }

        /// <summary>
        /// Reset application
        /// </summary>
        public void ResetApplicationCommand()
        {
            // The picked language and theme are stored first: the process end below never reaches
            // the save on the view's OnStop.
            if (_appConfigurationService.GetConfiguration() is AppConfigurationAndroid configuration)
            {
                StorePickedSettings(configuration);
            }
            // The pending intent targets MainView from the main activity's application context,
            // and the alarm below is given that intent.
            Context context = _androidApplicationContext.MainActivity.ApplicationContext;
            Intent intent = new Intent(context, typeof(MainView));
            int restartIntentId = 1234234654;
            // CancelCurrent cancels any existing pending intent with the same request code before
            // this one is created.
            PendingIntent pendingIntent = PendingIntent.GetActivity(context, restartIntentId, intent, PendingIntentFlags.CancelCurrent);
            ((AlarmManager)context.GetSystemService(Context.AlarmService)).Set(AlarmType.Rtc, DateTime.UtcNow.Millisecond + 500, pendingIntent);
            // The process ends here; no code after this call runs.
            Java.Lang.JavaSystem.Exit(0); 
        }   


        /// <summary>
        /// Save settings
        /// </summary>
        public async void SaveConfigurationCommand()
        {
            // This is a direct cast: a null configuration returns early, while a configuration of
            // another type throws here.
            AppConfigurationAndroid configuration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();

            if (configuration == null)
            {
                return;
            }

            // The configuration is already saved when the messages below are published.
            bool themeChanged = StorePickedSettings(configuration);

            if (LanguageWasChanged)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.WarringMessage(Application.Core.Resources.Resource.InfoChangesLanguage)));
            }
            if (themeChanged)
            {
                _messenger.Publish(new ThemeChangedMessage(this));
            }

            // The dialog closes only after a non-null configuration has been saved.
            await CloseCommand();
        }

        /// <summary>
        /// Stores the picked language and theme; true when the theme differs from the stored one.
        /// </summary>
        private bool StorePickedSettings(AppConfigurationAndroid configuration)
        {
            // The selected item must be a Language, and only its shortcut is stored.
            configuration.LanguageShortcut = ((Language)_language.SelectedItem).Shortcut;
            ThemeColor themeColor = _theme.SelectedItem is ThemeColor color ? color : ThemeColor.Light;
            // The stored theme is compared before it is overwritten; for example, stored Dark and
            // picked Light gives true.
            bool themeChanged = configuration.Theme != themeColor;
            configuration.Theme = themeColor;
            // Language and theme are persisted in one save.
            _appConfigurationService.SaveConfiguration();
            return themeChanged;
        }

        private void InitializeAppConfiguration()
        {
            AppConfigurationAndroid configuration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();

            if (configuration == null)
            {
                return;
            }

            // Only the theme is restored here; InitializeLanguage sets the language selection.
            _theme.SelectedItem = configuration.Theme;      
            _appConfigurationService.SetDependent();
        }
        private void AddActions()
        {
            // A null selection leaves the flag untouched. Any non-null selection marks the
            // language as changed, even when the stored language is picked again.
            _language.ChangeStateAction = () =>
            {
                if (_language.SelectedItem == null)
                {
                    return;
                }
                LanguageWasChanged = true;
            };
        }
        #endregion
    }
}
