// Stand-in for AndroidX Fragment and Activity (Xamarin.AndroidX.Fragment / Xamarin.AndroidX.Activity): fragments,
// dialog fragments and the fragment manager. A committed transaction runs at once: each added fragment is moved to
// the state of its host (the activity's lifecycle, dispatched from FragmentActivity's On* methods): OnAttach and
// OnCreate with the activity's OnCreate, OnCreateView (its view goes into the container view of the given id),
// OnViewCreated and OnStart with its OnStart, OnResume with its OnResume, and back down on removal. A dialog fragment puts its view in the dialog from OnCreateDialog and shows it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Activity
{
    public class ComponentActivity : Android.App.Activity
    {
        public ComponentActivity()
        {
        }

        protected ComponentActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentActivity()
        {
        }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this, null);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.DispatchState(FragmentManager.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            SupportFragmentManager.DispatchState(FragmentManager.ViewCreated);
            SupportFragmentManager.DispatchState(FragmentManager.Started);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SupportFragmentManager.DispatchState(FragmentManager.Resumed);
        }

        protected override void OnPause()
        {
            SupportFragmentManager.DispatchState(FragmentManager.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            SupportFragmentManager.DispatchState(FragmentManager.ViewCreated);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            SupportFragmentManager.DispatchState(FragmentManager.Initializing);
            base.OnDestroy();
        }

        /// <summary>Back pops the fragment back stack first; with nothing to pop the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }
    }

    public class Fragment : Java.Lang.Object
    {
        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        internal int State { get; set; }
        internal int ContainerId { get; set; }

        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id => ContainerId;
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ParentFragmentManager => FragmentManager;
        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(Activity, this);
        public Fragment ParentFragment => FragmentManager?.ParentFragment;
        public Resources Resources => Activity?.Resources;
        public LayoutInflater LayoutInflater => Activity?.LayoutInflater;
        public bool IsAdded => Activity != null && FragmentManager != null;
        public bool IsResumed => State == FragmentManager.Resumed;
        public bool IsVisible => IsAdded && !IsHidden && View != null;
        public bool IsHidden { get; internal set; }
        public bool IsRemoving { get; internal set; }
        public bool RetainInstance { get; set; }
        /// <summary>
        /// The flag is only stored: this stub never calls OnCreateOptionsMenu or
        /// OnOptionsItemSelected, whereas AndroidX hands the activity's options menu to added
        /// fragments that set it.
        /// </summary>
        public bool HasOptionsMenu { get; private set; }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");

        public Context RequireContext() => RequireActivity();

        public string GetString(int resId) => RequireContext().GetString(resId);

        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;

        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);

        /// <summary>
        /// The result reaches the activity only; unlike AndroidX, this stub never routes it back to
        /// this fragment's OnActivityResult.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => RequireActivity().StartActivityForResult(intent, requestCode);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        /// <summary>
        /// Never called in this stub; AndroidX passes configuration changes on to added fragments.
        /// </summary>
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState) => Activity?.LayoutInflater;

        internal void DispatchChildState(int state) => _childFragmentManager?.DispatchState(state);
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0;
        public const int StyleNoTitle = 1;
        public const int StyleNoFrame = 2;
        public const int StyleNoInput = 3;

        private bool _cancelable = true;
        private bool _dismissed;
        private bool _viewDestroyed;

        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }
        public bool ShowsDialog { get; set; } = true;
        public int Style { get; private set; }
        public int Theme { get; private set; }

        public bool Cancelable
        {
            get => _cancelable;
            set
            {
                _cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        /// <summary>
        /// The style is only stored and OnCreateDialog uses the theme alone, so StyleNoTitle and
        /// the other styles change nothing here, unlike AndroidX, which applies them to the
        /// dialog's window.
        /// </summary>
        public void SetStyle(int style, int theme)
        {
            Style = style;
            Theme = theme;
        }

        public virtual void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            _dismissed = false;
            return transaction.Add(this, tag).Commit();
        }

        public virtual void Dismiss() => DismissInternal();

        public virtual void DismissAllowingStateLoss() => DismissInternal();

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(RequireContext(), Theme);

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!_viewDestroyed)
                DismissInternal();
        }

        /// <summary>Makes the dialog (as the real fragment does when its layout inflater is first asked for).</summary>
        public override LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState)
        {
            if (!ShowsDialog)
                return base.OnGetLayoutInflater(savedInstanceState);
            _viewDestroyed = false;
            Dialog = OnCreateDialog(savedInstanceState);
            if (Dialog != null)
            {
                Dialog.SetCancelable(_cancelable);
                Dialog.SetOnCancelListener(this);
                Dialog.SetOnDismissListener(this);
            }
            return base.OnGetLayoutInflater(savedInstanceState);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (Dialog != null && View != null && View.Parent == null)
                Dialog.SetContentView(View);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        public override void OnStop()
        {
            base.OnStop();
            Dialog?.Hide();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if (Dialog != null)
            {
                _viewDestroyed = true;
                Dialog.SetOnDismissListener(null);
                Dialog.Dismiss();
                Dialog = null;
            }
        }

        private void DismissInternal()
        {
            if (_dismissed)
                return;
            _dismissed = true;
            if (Dialog != null)
            {
                Dialog.SetOnDismissListener(null);
                Dialog.Dismiss();
            }
            // Unlike AndroidX, which pops the back stack entry a dialog was shown with when Show
            // returned an entry id, this stub always removes the fragment with a new transaction
            // and leaves any such entry on the stack.
            if (FragmentManager != null)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;
        internal const int Initializing = 0;
        internal const int Created = 1;
        internal const int ViewCreated = 2;
        internal const int Started = 3;
        internal const int Resumed = 4;

        private readonly List<Fragment> _added = new List<Fragment>();
        private readonly List<FragmentTransaction> _backStack = new List<FragmentTransaction>();
        private readonly FragmentActivity _hostActivity;
        private int _state;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _hostActivity = activity;
            ParentFragment = parent;
            if (parent != null)
                _state = Math.Min(parent.State, Resumed);
        }

        public Fragment ParentFragment { get; }
        private FragmentActivity _activity => ParentFragment?.Activity ?? _hostActivity;
        public IList<Fragment> Fragments => _added.ToList();
        public int BackStackEntryCount => _backStack.Count;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => _added.LastOrDefault(f => f.ContainerId == id);

        public Fragment FindFragmentByTag(string tag) => _added.LastOrDefault(f => f.Tag == tag);

        public string GetBackStackEntryNameAt(int index) => _backStack[index].Name;

        /// <summary>
        /// Always false in this stub, because commits already run at once; in AndroidX commits are
        /// queued, and this runs the queued ones and returns true if any ran.
        /// </summary>
        public bool ExecutePendingTransactions() => false;

        /// <summary>
        /// Pops at once in this stub; AndroidX queues the pop to run later on the main thread.
        /// </summary>
        public void PopBackStack() => PopBackStackImmediate();

        public void PopBackStack(string name, int flags) => PopBackStackImmediate(name, flags);

        public bool PopBackStackImmediate()
        {
            if (_backStack.Count == 0)
                return false;
            var last = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            last.Reverse();
            return true;
        }

        /// <summary>Pops down to the entry with the given name (and that entry too with PopBackStackInclusive); a null name pops the top.</summary>
        public bool PopBackStackImmediate(string name, int flags)
        {
            var index = name == null ? _backStack.Count - 1 : _backStack.FindLastIndex(t => t.Name == name);
            if (index < 0)
                return false;
            if ((flags & PopBackStackInclusive) == 0)
                index++;
            if (index >= _backStack.Count)
                return false;
            while (_backStack.Count > index)
                PopBackStackImmediate();
            return true;
        }

        internal void AddToBackStack(FragmentTransaction transaction) => _backStack.Add(transaction);

        internal void DispatchState(int state)
        {
            _state = state;
            foreach (var fragment in _added.ToArray())
                MoveTo(fragment, state);
        }

        internal void AddFragment(Fragment fragment, int containerId, string tag)
        {
            if (_added.Contains(fragment))
                return;
            fragment.ContainerId = containerId;
            if (tag != null)
                fragment.Tag = tag;
            fragment.IsRemoving = false;
            _added.Add(fragment);
            MoveTo(fragment, _state);
        }

        internal void RemoveFragment(Fragment fragment)
        {
            if (!_added.Remove(fragment))
                return;
            fragment.IsRemoving = true;
            MoveTo(fragment, Initializing);
        }

        internal IList<Fragment> InContainer(int containerId) => _added.Where(f => f.ContainerId == containerId).ToList();

        private void MoveTo(Fragment fragment, int state)
        {
            while (fragment.State < state)
            {
                switch (fragment.State)
                {
                    case Initializing:
                        fragment.FragmentManager = this;
                        fragment.Activity = _activity;
                        fragment.State = Created;
                        fragment.OnAttach(_activity);
                        // The stub always passes null as saved state and never calls
                        // OnSaveInstanceState, so no fragment state is saved or restored, unlike
                        // AndroidX.
                        fragment.OnCreate(null);
                        break;
                    case Created:
                        fragment.State = ViewCreated;
                        CreateView(fragment);
                        break;
                    case ViewCreated:
                        fragment.State = Started;
                        fragment.OnStart();
                        break;
                    case Started:
                        fragment.State = Resumed;
                        fragment.OnResume();
                        break;
                }
                fragment.DispatchChildState(fragment.State);
            }
            while (fragment.State > state)
            {
                fragment.DispatchChildState(fragment.State - 1);
                switch (fragment.State)
                {
                    case Resumed:
                        fragment.State = Started;
                        fragment.OnPause();
                        break;
                    case Started:
                        fragment.State = ViewCreated;
                        fragment.OnStop();
                        break;
                    case ViewCreated:
                        fragment.State = Created;
                        DestroyView(fragment);
                        break;
                    case Created:
                        fragment.State = Initializing;
                        fragment.OnDestroy();
                        fragment.OnDetach();
                        fragment.FragmentManager = null;
                        fragment.Activity = null;
                        break;
                }
            }
        }

        private void CreateView(Fragment fragment)
        {
            var inflater = fragment.OnGetLayoutInflater(null) ?? LayoutInflater.From(_activity);
            var container = fragment.ContainerId == 0 ? null : FindContainer(fragment.ContainerId);
            var view = fragment.OnCreateView(inflater, container, null);
            fragment.View = view;
            if (view != null && container != null)
                container.AddView(view);
            if (view != null)
                fragment.OnViewCreated(view, null);
            fragment.OnActivityCreated(null);
        }

        private static void DestroyView(Fragment fragment)
        {
            fragment.OnDestroyView();
            if (fragment.View?.Parent is ViewGroup parent)
                parent.RemoveView(fragment.View);
            fragment.View = null;
        }

        private ViewGroup FindContainer(int id)
        {
            if (ParentFragment != null)
                return ParentFragment.View?.FindViewById(id) as ViewGroup;
            return _activity?.FindViewById(id) as ViewGroup;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private enum Command
        {
            Add,
            Replace,
            Remove,
            Hide,
            Show
        }

        private sealed class Op
        {
            public Command Command;
            public int ContainerId;
            public Fragment Fragment;
            public string Tag;
            public IList<Fragment> Removed = new List<Fragment>();
        }

        private readonly FragmentManager _manager;
        private readonly List<Op> _ops = new List<Op>();
        private bool _addToBackStack;
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public string Name { get; private set; }

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => AddOp(Command.Add, containerViewId, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => AddOp(Command.Replace, containerViewId, fragment, tag);
        public FragmentTransaction Remove(Fragment fragment) => AddOp(Command.Remove, 0, fragment, null);
        public FragmentTransaction Hide(Fragment fragment) => AddOp(Command.Hide, 0, fragment, null);
        public FragmentTransaction Show(Fragment fragment) => AddOp(Command.Show, 0, fragment, null);
        /// <summary>
        /// These calls ignore their arguments in this stub; AndroidX records them and uses them
        /// when the transaction runs.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public FragmentTransaction SetTransition(int transit) => this;
        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        public FragmentTransaction AddToBackStack(string name)
        {
            _addToBackStack = true;
            Name = name;
            return this;
        }

        /// <summary>
        /// Runs the operations before returning; AndroidX's Commit schedules the transaction to run
        /// later on the main thread, and only the CommitNow variants run it at once.
        /// </summary>
        public int Commit()
        {
            if (_committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            foreach (var op in _ops)
                Run(op);
            if (_addToBackStack)
                _manager.AddToBackStack(this);
            return _addToBackStack ? _manager.BackStackEntryCount - 1 : -1;
        }

        public int CommitAllowingStateLoss() => Commit();
        public void CommitNow() => Commit();
        public void CommitNowAllowingStateLoss() => Commit();

        /// <summary>Undoes the operations in reverse order (popping this transaction from the back stack).</summary>
        internal void Reverse()
        {
            for (var i = _ops.Count - 1; i >= 0; i--)
            {
                var op = _ops[i];
                switch (op.Command)
                {
                    case Command.Add:
                    case Command.Replace:
                        _manager.RemoveFragment(op.Fragment);
                        foreach (var removed in op.Removed)
                            _manager.AddFragment(removed, removed.ContainerId, removed.Tag);
                        break;
                    case Command.Remove:
                        _manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                        break;
                    case Command.Hide:
                        SetHidden(op.Fragment, false);
                        break;
                    case Command.Show:
                        SetHidden(op.Fragment, true);
                        break;
                }
            }
        }

        private FragmentTransaction AddOp(Command command, int containerId, Fragment fragment, string tag)
        {
            _ops.Add(new Op { Command = command, ContainerId = containerId, Fragment = fragment, Tag = tag });
            return this;
        }

        private void Run(Op op)
        {
            switch (op.Command)
            {
                case Command.Add:
                    _manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                    break;
                case Command.Replace:
                    foreach (var old in _manager.InContainer(op.ContainerId))
                    {
                        if (old == op.Fragment)
                            continue;
                        op.Removed.Add(old);
                        _manager.RemoveFragment(old);
                    }
                    _manager.AddFragment(op.Fragment, op.ContainerId, op.Tag);
                    break;
                case Command.Remove:
                    op.ContainerId = op.Fragment.ContainerId;
                    op.Tag = op.Fragment.Tag;
                    _manager.RemoveFragment(op.Fragment);
                    break;
                case Command.Hide:
                    SetHidden(op.Fragment, true);
                    break;
                case Command.Show:
                    SetHidden(op.Fragment, false);
                    break;
            }
        }

        private static void SetHidden(Fragment fragment, bool hidden)
        {
            if (fragment.IsHidden == hidden)
                return;
            fragment.IsHidden = hidden;
            if (fragment.View != null)
                fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.OnHiddenChanged(hidden);
        }
    }
}
