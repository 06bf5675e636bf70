/*
 * Runs a search screen. The search box is focused on every resume, and the results list is bound
 * to the view model's SearchedElementsGroups through a SearchedElementsGroupAdapter. When the view
 * model raises a change for that property, the adapter's collection is replaced and the no-results
 * message is shown or hidden through a visibility converter. The adapter is created in OnResume,
 * while the change handler is attached once in OnCreate and reads the adapter field each time it
 * fires.
 */
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Android.Widget;
using Android.App;
using VALNOTEC.Config.Two.Android.Utils;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Android.Graphics;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Android.Adapters;
using Application.Core.Resources;
using System;
using Application.Core.MvvmApp.Converters;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using VALNOTEC.Config.Two.Android.ApplicationContext;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SearchView", Theme = "@style/Theme")]

    public class SearchView : MvxAppCompatActivity<SearchViewModel>
    {
        private SearchedElementsGroupAdapter _listBasicAdapter;
        private TextView _noResultsTextView;
        /// <summary>
        /// Created once in the constructor and reused on every results change to turn the result
        /// collection into a visibility value.
        /// </summary>
        private readonly NotEmptyCollectionToVisibilityConverter _notEmptyCollectionToVisibilityConverter;

        public SearchView()
        {
            _notEmptyCollectionToVisibilityConverter = new NotEmptyCollectionToVisibilityConverter();
        }

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            this.SetContentView(Resource.Layout.SearchView);
            InitNoResultsTextView();
            FindViewById<EditText>(Resource.Id.searchbar).Hint = Application.Core.Resources.Resource.Search;
            // The handler reads _listBasicAdapter when it fires, so it always targets the adapter
            // most recently created by InitGroups.
            ViewModel.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(ViewModel.SearchedElementsGroups):
                        _listBasicAdapter.ChangeCollection(ViewModel.SearchedElementsGroups);
                        // The converter's result is cast straight to ViewStates, so it has to
                        // return a ViewStates value for this collection.
                        _noResultsTextView.Visibility = (ViewStates)_notEmptyCollectionToVisibilityConverter.Convert(ViewModel.SearchedElementsGroups, null, null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                }
            };
            InitToolbar();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            androidApplicationContext.CurrentActivity = this;
            // Focus goes back to the search box on every resume. InitGroups then rebuilds the
            // adapter from the current results so the list matches the view model after returning
            // to the screen.
            FindViewById<EditText>(Resource.Id.searchbar).RequestFocus();
            InitGroups();
        }

        private void InitNoResultsTextView()
        {
            _noResultsTextView = FindViewById<TextView>(Resource.Id.noResults);
            _noResultsTextView.Text = Application.Core.Resources.Resource.NoResults;
            // The message starts visible and is updated only when SearchedElementsGroups changes.
            _noResultsTextView.Visibility = ViewStates.Visible;
        }

        private void InitGroups()
        {
            var elementList = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.searchedElementList);
            _listBasicAdapter = new SearchedElementsGroupAdapter(this, ViewModel);
            // Add seeds the new adapter with the current groups; later changes go through
            // ChangeCollection in the handler.
            _listBasicAdapter.Add(ViewModel.SearchedElementsGroups);
            elementList.SetAdapter(_listBasicAdapter);

            // Nested scrolling is disabled and AutoMeasureEnabled is set on the layout manager,
            // which lets the RecyclerView be measured from its items.
            elementList.NestedScrollingEnabled = false;

            var llLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };

            var layoutManager = llLayoutManager;
            elementList.SetLayoutManager(layoutManager);
        }

        private void InitToolbar()
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            this.SetSupportActionBar(toolbar);

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetHomeButtonEnabled(true);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
