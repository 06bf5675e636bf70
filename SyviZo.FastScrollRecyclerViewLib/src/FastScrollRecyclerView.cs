/*
 * Exposes the Java class com.syvizo.fastscrollrecyclerview.FastScrollRecyclerView to C# through
 * JNI. It is a RecyclerView subclass that also serves as its own item-touch listener. Calls from
 * C# go out through the shared static _members table, which looks up each Java method by an id
 * made of its name and JNI signature. Calls from Java come back in through a connector that hands
 * Java a delegate and an n_ callback that finds the managed peer and calls the C# virtual member,
 * so overrides in C# subclasses receive calls made from Java. ScrollPositionState wraps a Java
 * object whose three fields are read and written in place, and ISectionedAdapterInvoker lets a
 * Java object implementing the section-name interface be called from C#.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Java.Interop;

namespace SyviZo.FastScrollRecyclerViewLib {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']"
	[global::Android.Runtime.Register ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView", DoNotGenerateAcw=true)]
	public class FastScrollRecyclerView : global::AndroidX.RecyclerView.Widget.RecyclerView, global::AndroidX.RecyclerView.Widget.RecyclerView.IOnItemTouchListener {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView.ScrollPositionState']"
		[global::Android.Runtime.Register ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$ScrollPositionState", DoNotGenerateAcw=true)]
		public class ScrollPositionState : global::Java.Lang.Object {
			/// <summary>
			/// Each get or set goes straight to the Java field rowHeight, and no managed copy is
			/// kept. The ".I" suffix is the JNI type code for int and must agree with the field's
			/// Java type, or the field lookup does not resolve.
			/// </summary>
			[global::Android.Runtime.Register ("rowHeight")]
			public int RowHeight {
				get { return _members.InstanceFields.GetInt32Value ("rowHeight.I", this); }
				set { _members.InstanceFields.SetValue ("rowHeight.I", this, value); }
			}

			/// <summary>
			/// Reads and writes the Java int field rowIndex in place, so a value set here is what
			/// Java code sees on its next read of the field.
			/// </summary>
			[global::Android.Runtime.Register ("rowIndex")]
			public int RowIndex {
				get { return _members.InstanceFields.GetInt32Value ("rowIndex.I", this); }
				set { _members.InstanceFields.SetValue ("rowIndex.I", this, value); }
			}

			/// <summary>
			/// Backed by the Java float field rowTopOffset. ".F" is the JNI code for float, which
			/// is why this uses GetSingleValue rather than the Int32 accessor used by the two
			/// fields above.
			/// </summary>
			[global::Android.Runtime.Register ("rowTopOffset")]
			public float RowTopOffset {
				get { return _members.InstanceFields.GetSingleValue ("rowTopOffset.F", this); }
				set { _members.InstanceFields.SetValue ("rowTopOffset.F", this, value); }
			}

			/// <summary>
			/// Handle of the Java class, resolved once through _members, for other code in this
			/// assembly that needs the class reference without an instance.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Hands the runtime this nested type's own member table, so field and method lookups
			/// resolve against the ScrollPositionState Java class and not against java.lang.Object.
			/// </summary>
			public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the Java class of this peer type to the Java.Lang.Object machinery, which
			/// uses it together with ThresholdType when dispatching calls.
			/// </summary>
			protected override unsafe global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type registered with _members, paired with ThresholdClass above.
			/// </summary>
			protected override unsafe global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when an existing Java object is wrapped rather than created. transfer says
			/// whether this peer takes over the given reference or only borrows it.
			/// </summary>
			protected ScrollPositionState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView.ScrollPositionState']/constructor[@name='FastScrollRecyclerView.ScrollPositionState' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe ScrollPositionState () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle is already attached when the Java object exists first and this managed
				// peer is being activated for it. Returning here stops a second Java object from
				// being created.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// JNI signature of the Java no-argument constructor; it must match the Register
				// attribute above.
				const string __id = "()V";
				// Passing the runtime type, and not typeof(ScrollPositionState), lets a C#
				// subclass be backed by its own Java class. No arguments are needed, so null is
				// passed as the argument pointer.
				var __jobj = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// Attaches the new Java object to this peer before the Java constructor runs, so
				// any callback made during construction finds a peer with a handle.
				// TransferLocalRef means the peer takes over and replaces the local reference.
				SetHandle (__jobj.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object allocated above. It must come after
				// SetHandle and use the same id and arguments as StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			}

			/// <summary>
			/// The one member table shared by every ScrollPositionState access. The Java class name
			/// must match the Register attribute, or no field or constructor lookup resolves.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$ScrollPositionState", typeof (ScrollPositionState));
		}

		/// <summary>
		/// Cached delegate for the Java getAvailableScrollBarHeight callback. It is filled on the
		/// first request and returned on later ones.
		/// </summary>
		static Delegate cb_getAvailableScrollBarHeight;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on the AvailableScrollBarHeight getter. The
		/// runtime calls it by that name to get the native function Java invokes when its
		/// getAvailableScrollBarHeight is dispatched to a C# subclass.
		/// </summary>
		static Delegate GetGetAvailableScrollBarHeightHandler ()
		{
			// The wrapper is built only while the cache is null; later requests return the same
			// delegate.
			if (cb_getAvailableScrollBarHeight == null)
				cb_getAvailableScrollBarHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAvailableScrollBarHeight);
			return cb_getAvailableScrollBarHeight;
		}

		/// <summary>
		/// Entry point Java calls with the JNI environment and the handle of the Java object; the
		/// int result goes back to Java unchanged.
		/// </summary>
		static int n_GetAvailableScrollBarHeight (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the handle belongs to the current JNI call, so the peer found
			// or created here must not take ownership of it or delete it.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property lets a C# override supply the value Java receives.
			return __this.AvailableScrollBarHeight;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getBackgroundPadding callback, filled once on first use.
		/// </summary>
		static Delegate cb_getBackgroundPadding;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on the BackgroundPadding getter.
		/// </summary>
		static Delegate GetGetBackgroundPaddingHandler ()
		{
			if (cb_getBackgroundPadding == null)
				cb_getBackgroundPadding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBackgroundPadding);
			return cb_getBackgroundPadding;
		}

		/// <summary>
		/// Returns an object handle, not a Rect, because JNI passes Java objects back as
		/// references.
		/// </summary>
		static IntPtr n_GetBackgroundPadding (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer without taking ownership of the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the Rect that Java then owns;
			// a null Rect becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.BackgroundPadding);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getFastScrollBar callback.
		/// </summary>
		static Delegate cb_getFastScrollBar;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on the FastScrollBar getter.
		/// </summary>
		static Delegate GetGetFastScrollBarHandler ()
		{
			if (cb_getFastScrollBar == null)
				cb_getFastScrollBar = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFastScrollBar);
			return cb_getFastScrollBar;
		}

		/// <summary>
		/// Java-to-C# path for getFastScrollBar; the result is returned as an object reference.
		/// </summary>
		static IntPtr n_GetFastScrollBar (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the FastScrollRecyclerView peer for the incoming handle without owning it.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed FastScrollBar to a new local reference for the Java caller, or
			// zero when the property returns null.
			return JNIEnv.ToLocalJniHandle (__this.FastScrollBar);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the isFastScrollAlwaysEnabled callback.
		/// </summary>
		static Delegate cb_isFastScrollAlwaysEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on IsFastScrollAlwaysEnabled.
		/// </summary>
		static Delegate GetIsFastScrollAlwaysEnabledHandler ()
		{
			if (cb_isFastScrollAlwaysEnabled == null)
				cb_isFastScrollAlwaysEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFastScrollAlwaysEnabled);
			return cb_isFastScrollAlwaysEnabled;
		}

		/// <summary>
		/// The JNI boolean crosses as a C# bool in both directions.
		/// </summary>
		static bool n_IsFastScrollAlwaysEnabled (IntPtr jnienv, IntPtr native__this)
		{
			// Borrowed handle, so DoNotTransfer.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual property so a C# subclass can force the answer Java receives.
			return __this.IsFastScrollAlwaysEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getMaxScrollbarWidth callback.
		/// </summary>
		static Delegate cb_getMaxScrollbarWidth;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on MaxScrollbarWidth.
		/// </summary>
		static Delegate GetGetMaxScrollbarWidthHandler ()
		{
			if (cb_getMaxScrollbarWidth == null)
				cb_getMaxScrollbarWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxScrollbarWidth);
			return cb_getMaxScrollbarWidth;
		}

		/// <summary>
		/// Returns the managed width to Java as a plain int.
		/// </summary>
		static int n_GetMaxScrollbarWidth (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A C# override of MaxScrollbarWidth supplies this value.
			return __this.MaxScrollbarWidth;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/constructor[@name='FastScrollRecyclerView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe FastScrollRecyclerView (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, as happens when Java created
			// the view first and is activating this peer for it.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Selects the Java constructor that takes only a Context; the id must match the
			// Register attribute on this constructor.
			const string __id = "(Landroid/content/Context;)V";
			// One argument slot for the single constructor parameter; stack memory is enough
			// because the call completes before this method returns.
			var __a = stackalloc JniArgumentValue[1];
			// A null context becomes IntPtr.Zero, which the Java constructor receives as null.
			__a [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// The runtime type is passed so a C# subclass gets its own Java class instead of the
			// base Java view class.
			var __jobj = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __a);
			// The peer takes over the new local reference before the Java constructor runs, so
			// callbacks made during construction can find it.
			SetHandle (__jobj.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor with the same id and arguments used to allocate the
			// object.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __a);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/constructor[@name='FastScrollRecyclerView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe FastScrollRecyclerView (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the one-argument constructor; this overload is the one used
			// when the view is described by layout attributes.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Selects the Java constructor taking a Context and an AttributeSet.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			// Two slots, filled in the order of the JNI signature: context first, then attrs.
			var __a = stackalloc JniArgumentValue[2];
			// A null context is passed to Java as null.
			__a [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// attrs is an interface, so it is cast to Java.Lang.Object to reach its handle; null
			// becomes IntPtr.Zero.
			__a [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			// Allocates the Java object for this peer's runtime type with the two arguments.
			var __jobj = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __a);
			// The peer takes ownership of the allocated object's reference before construction
			// completes.
			SetHandle (__jobj.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the two-argument Java constructor.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __a);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/constructor[@name='FastScrollRecyclerView' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public unsafe FastScrollRecyclerView (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the handle is already set, exactly as the other overloads do.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;I)V";
			// Three slots, in signature order: context, attrs, defStyleAttr.
			var __a = stackalloc JniArgumentValue[3];
			// Null context passes through as Java null.
			__a [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Null attrs passes through as Java null.
			__a [1] = new JniArgumentValue (attrs == null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			// The style attribute id is passed by value unchanged.
			__a [2] = new JniArgumentValue (defStyleAttr);
			// Allocates the Java object for the runtime type with all three arguments.
			var __jobj = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __a);
			// The peer takes over the new reference before the Java constructor runs.
			SetHandle (__jobj.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes construction with the three-argument Java constructor.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __a);
		}

		/// <summary>
		/// Cached delegate for the calculateRowHeight(int) callback; the _I suffix records the int
		/// parameter.
		/// </summary>
		static Delegate cb_calculateRowHeight_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on CalculateRowHeight.
		/// </summary>
		static Delegate GetCalculateRowHeight_IHandler ()
		{
			if (cb_calculateRowHeight_I == null)
				cb_calculateRowHeight_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_CalculateRowHeight_I);
			return cb_calculateRowHeight_I;
		}

		/// <summary>
		/// Java passes fallbackHeight as a plain int, and the int result goes back unchanged.
		/// </summary>
		static int n_CalculateRowHeight_I (IntPtr jnienv, IntPtr native__this, int fallbackHeight)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method so a C# override computes the height Java receives.
			return __this.CalculateRowHeight (fallbackHeight);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for getAvailableScrollHeight(int, int).
		/// </summary>
		static Delegate cb_getAvailableScrollHeight_II;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on GetAvailableScrollHeight.
		/// </summary>
		static Delegate GetGetAvailableScrollHeight_IIHandler ()
		{
			if (cb_getAvailableScrollHeight_II == null)
				cb_getAvailableScrollHeight_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int>) n_GetAvailableScrollHeight_II);
			return cb_getAvailableScrollHeight_II;
		}

		/// <summary>
		/// The two ints arrive in JNI signature order, rowCount then rowHeight.
		/// </summary>
		static int n_GetAvailableScrollHeight_II (IntPtr jnienv, IntPtr native__this, int rowCount, int rowHeight)
		{
			// Borrowed handle, so the peer does not take ownership.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Arguments are forwarded in the same order, so a call with rowCount 50 and rowHeight
			// 40 reaches the override as (50, 40).
			return __this.GetAvailableScrollHeight (rowCount, rowHeight);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for getCurScrollState, which takes a ScrollPositionState to fill.
		/// </summary>
		static Delegate cb_getCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on GetCurScrollState.
		/// </summary>
		static Delegate GetGetCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_Handler ()
		{
			if (cb_getCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_ == null)
				cb_getCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GetCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_);
			return cb_getCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_;
		}

		/// <summary>
		/// Void callback; any result travels back through the fields of the stateOut object, not
		/// through a return value.
		/// </summary>
		static void n_GetCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stateOut)
		{
			// Resolves the view peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java state object without owning it. The C# override works on the same
			// Java object, so values written through RowIndex, RowTopOffset and RowHeight are what
			// the Java caller reads afterwards; a zero handle gives null.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ScrollPositionState stateOut = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ScrollPositionState> (native_stateOut, JniHandleOwnership.DoNotTransfer);
			// Hands the wrapped state to the virtual method.
			__this.GetCurScrollState (stateOut);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the hideScrollBar callback.
		/// </summary>
		static Delegate cb_hideScrollBar;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on HideScrollBar.
		/// </summary>
		static Delegate GetHideScrollBarHandler ()
		{
			if (cb_hideScrollBar == null)
				cb_hideScrollBar = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideScrollBar);
			return cb_hideScrollBar;
		}

		/// <summary>
		/// No arguments and no result beyond the object handle.
		/// </summary>
		static void n_HideScrollBar (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual method so a C# override runs.
			__this.HideScrollBar ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the onFastScrollCompleted callback.
		/// </summary>
		static Delegate cb_onFastScrollCompleted;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on OnFastScrollCompleted.
		/// </summary>
		static Delegate GetOnFastScrollCompletedHandler ()
		{
			if (cb_onFastScrollCompleted == null)
				cb_onFastScrollCompleted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFastScrollCompleted);
			return cb_onFastScrollCompleted;
		}

		/// <summary>
		/// Void callback with no arguments.
		/// </summary>
		static void n_OnFastScrollCompleted (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer without taking ownership.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Lets a C# subclass react when Java signals this event.
			__this.OnFastScrollCompleted ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the item-touch-listener onInterceptTouchEvent callback.
		/// </summary>
		static Delegate cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		/// <summary>
		/// Connector whose name is the one listed in the Register attribute on
		/// OnInterceptTouchEvent; the two must stay identical or Java cannot bind the callback.
		/// </summary>
		static Delegate GetOnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ == null)
				cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_OnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_);
			return cb_onInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Receives three Java handles: this view, the RecyclerView the event came from, and the
		/// MotionEvent.
		/// </summary>
		static bool n_OnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rv, IntPtr native_ev)
		{
			// Resolves this view's peer without owning the handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The rv argument may be a different RecyclerView from this one, so it is resolved on
			// its own.
			global::AndroidX.RecyclerView.Widget.RecyclerView rv = global::Java.Lang.Object.GetObject<global::AndroidX.RecyclerView.Widget.RecyclerView> (native_rv, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed MotionEvent without taking ownership, since Java still owns it
			// after the call returns.
			global::Android.Views.MotionEvent ev = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_ev, JniHandleOwnership.DoNotTransfer);
			// Under the RecyclerView item-touch-listener contract, returning true claims the
			// gesture so the rest of it goes to OnTouchEvent.
			bool __ret = __this.OnInterceptTouchEvent (rv, ev);
			// Hands the interception decision back to Java.
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for onRequestDisallowInterceptTouchEvent(boolean).
		/// </summary>
		static Delegate cb_onRequestDisallowInterceptTouchEvent_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on OnRequestDisallowInterceptTouchEvent.
		/// </summary>
		static Delegate GetOnRequestDisallowInterceptTouchEvent_ZHandler ()
		{
			if (cb_onRequestDisallowInterceptTouchEvent_Z == null)
				cb_onRequestDisallowInterceptTouchEvent_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_OnRequestDisallowInterceptTouchEvent_Z);
			return cb_onRequestDisallowInterceptTouchEvent_Z;
		}

		/// <summary>
		/// The boolean flag arrives as a C# bool.
		/// </summary>
		static void n_OnRequestDisallowInterceptTouchEvent_Z (IntPtr jnienv, IntPtr native__this, bool disallowIntercept)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the flag to the virtual method.
			__this.OnRequestDisallowInterceptTouchEvent (disallowIntercept);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the item-touch-listener onTouchEvent callback.
		/// </summary>
		static Delegate cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		/// <summary>
		/// Connector whose name must match the one in the Register attribute on OnTouchEvent.
		/// </summary>
		static Delegate GetOnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ == null)
				cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_);
			return cb_onTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Void callback receiving this view, the source RecyclerView and the event.
		/// </summary>
		static void n_OnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rv, IntPtr native_ev)
		{
			// Resolves this view's peer.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the source RecyclerView without owning its handle.
			global::AndroidX.RecyclerView.Widget.RecyclerView rv = global::Java.Lang.Object.GetObject<global::AndroidX.RecyclerView.Widget.RecyclerView> (native_rv, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed MotionEvent.
			global::Android.Views.MotionEvent ev = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_ev, JniHandleOwnership.DoNotTransfer);
			// Delivers the event to the virtual method; nothing is returned to Java.
			__this.OnTouchEvent (rv, ev);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for onUpdateScrollbar(int).
		/// </summary>
		static Delegate cb_onUpdateScrollbar_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on OnUpdateScrollbar.
		/// </summary>
		static Delegate GetOnUpdateScrollbar_IHandler ()
		{
			if (cb_onUpdateScrollbar_I == null)
				cb_onUpdateScrollbar_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnUpdateScrollbar_I);
			return cb_onUpdateScrollbar_I;
		}

		/// <summary>
		/// dy arrives as a signed int and is forwarded unchanged.
		/// </summary>
		static void n_OnUpdateScrollbar_I (IntPtr jnienv, IntPtr native__this, int dy)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes dy to the virtual method.
			__this.OnUpdateScrollbar (dy);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the reset callback.
		/// </summary>
		static Delegate cb_reset;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on Reset.
		/// </summary>
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Void callback with no arguments.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the peer without taking ownership.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual Reset so a C# override runs.
			__this.Reset ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for scrollToPositionAtProgress(float).
		/// </summary>
		static Delegate cb_scrollToPositionAtProgress_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on ScrollToPositionAtProgress.
		/// </summary>
		static Delegate GetScrollToPositionAtProgress_FHandler ()
		{
			if (cb_scrollToPositionAtProgress_F == null)
				cb_scrollToPositionAtProgress_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_ScrollToPositionAtProgress_F);
			return cb_scrollToPositionAtProgress_F;
		}

		/// <summary>
		/// Takes the touch fraction as a float and returns a Java string reference.
		/// </summary>
		static IntPtr n_ScrollToPositionAtProgress_F (IntPtr jnienv, IntPtr native__this, float touchFraction)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString turns the managed result into a new Java string reference for the caller,
			// and a null result becomes IntPtr.Zero, which Java reads as null.
			return JNIEnv.NewString (__this.ScrollToPositionAtProgress (touchFraction));
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setPopupBackgroundColor(int).
		/// </summary>
		static Delegate cb_setPopupBackgroundColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on SetPopupBackgroundColor.
		/// </summary>
		static Delegate GetSetPopupBackgroundColor_IHandler ()
		{
			if (cb_setPopupBackgroundColor_I == null)
				cb_setPopupBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPopupBackgroundColor_I);
			return cb_setPopupBackgroundColor_I;
		}

		/// <summary>
		/// color is an Android color int and is forwarded as is.
		/// </summary>
		static void n_SetPopupBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			// Resolves the peer without owning the handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual setter so a C# override sees the color.
			__this.SetPopupBackgroundColor (color);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setPopupTextColor(int).
		/// </summary>
		static Delegate cb_setPopupTextColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on SetPopupTextColor.
		/// </summary>
		static Delegate GetSetPopupTextColor_IHandler ()
		{
			if (cb_setPopupTextColor_I == null)
				cb_setPopupTextColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetPopupTextColor_I);
			return cb_setPopupTextColor_I;
		}

		/// <summary>
		/// Android color int, passed through unchanged.
		/// </summary>
		static void n_SetPopupTextColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches the color to the virtual setter.
			__this.SetPopupTextColor (color);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setThumbActiveColor(int).
		/// </summary>
		static Delegate cb_setThumbActiveColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on SetThumbActiveColor.
		/// </summary>
		static Delegate GetSetThumbActiveColor_IHandler ()
		{
			if (cb_setThumbActiveColor_I == null)
				cb_setThumbActiveColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetThumbActiveColor_I);
			return cb_setThumbActiveColor_I;
		}

		/// <summary>
		/// Android color int, passed through unchanged.
		/// </summary>
		static void n_SetThumbActiveColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual setter.
			__this.SetThumbActiveColor (color);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setTrackInactiveColor(int).
		/// </summary>
		static Delegate cb_setTrackInactiveColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on SetTrackInactiveColor.
		/// </summary>
		static Delegate GetSetTrackInactiveColor_IHandler ()
		{
			if (cb_setTrackInactiveColor_I == null)
				cb_setTrackInactiveColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTrackInactiveColor_I);
			return cb_setTrackInactiveColor_I;
		}

		/// <summary>
		/// Android color int, passed through unchanged.
		/// </summary>
		static void n_SetTrackInactiveColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			// Resolves the peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual setter.
			__this.SetTrackInactiveColor (color);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for shouldStopScroll(MotionEvent).
		/// </summary>
		static Delegate cb_shouldStopScroll_Landroid_view_MotionEvent_;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on ShouldStopScroll.
		/// </summary>
		static Delegate GetShouldStopScroll_Landroid_view_MotionEvent_Handler ()
		{
			if (cb_shouldStopScroll_Landroid_view_MotionEvent_ == null)
				cb_shouldStopScroll_Landroid_view_MotionEvent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ShouldStopScroll_Landroid_view_MotionEvent_);
			return cb_shouldStopScroll_Landroid_view_MotionEvent_;
		}

		/// <summary>
		/// Receives the view and event handles and returns a boolean decision.
		/// </summary>
		static bool n_ShouldStopScroll_Landroid_view_MotionEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ev)
		{
			// Resolves the view peer.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed MotionEvent without owning it.
			global::Android.Views.MotionEvent ev = global::Java.Lang.Object.GetObject<global::Android.Views.MotionEvent> (native_ev, JniHandleOwnership.DoNotTransfer);
			// A C# override decides the answer from the event.
			bool __ret = __this.ShouldStopScroll (ev);
			// Returns the decision to Java.
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for synchronizeScrollBarThumbOffsetToViewScroll(ScrollPositionState,
		/// int).
		/// </summary>
		static Delegate cb_synchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on
		/// SynchronizeScrollBarThumbOffsetToViewScroll.
		/// </summary>
		static Delegate GetSynchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_IHandler ()
		{
			if (cb_synchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_I == null)
				cb_synchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SynchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_I);
			return cb_synchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_I;
		}

		/// <summary>
		/// Receives the state object handle and the row count.
		/// </summary>
		static void n_SynchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_I (IntPtr jnienv, IntPtr native__this, IntPtr native_scrollPosState, int rowCount)
		{
			// Resolves the view peer for the borrowed handle.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java state object in place, so the override reads the same field values
			// Java set.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ScrollPositionState scrollPosState = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ScrollPositionState> (native_scrollPosState, JniHandleOwnership.DoNotTransfer);
			// Forwards the state and rowCount in signature order.
			__this.SynchronizeScrollBarThumbOffsetToViewScroll (scrollPosState, rowCount);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for updateBackgroundPadding(Rect).
		/// </summary>
		static Delegate cb_updateBackgroundPadding_Landroid_graphics_Rect_;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by the Register attribute on UpdateBackgroundPadding.
		/// </summary>
		static Delegate GetUpdateBackgroundPadding_Landroid_graphics_Rect_Handler ()
		{
			if (cb_updateBackgroundPadding_Landroid_graphics_Rect_ == null)
				cb_updateBackgroundPadding_Landroid_graphics_Rect_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UpdateBackgroundPadding_Landroid_graphics_Rect_);
			return cb_updateBackgroundPadding_Landroid_graphics_Rect_;
		}

		/// <summary>
		/// Receives the view handle and a Rect handle.
		/// </summary>
		static void n_UpdateBackgroundPadding_Landroid_graphics_Rect_ (IntPtr jnienv, IntPtr native__this, IntPtr native_padding)
		{
			// Resolves the view peer.
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed Rect; a zero handle gives null.
			global::Android.Graphics.Rect padding = global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (native_padding, JniHandleOwnership.DoNotTransfer);
			// Passes the Rect to the virtual method.
			__this.UpdateBackgroundPadding (padding);
		}
#pragma warning restore 0169

		/// <summary>
		/// Points base-class machinery at this class's member table, so ids resolve against the
		/// FastScrollRecyclerView Java class.
		/// </summary>
		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class handle of this peer type, used with ThresholdType by the runtime when
		/// dispatching.
		/// </summary>
		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type registered in _members.
		/// </summary>
		protected override unsafe global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java view that already exists, for example one handed back from Java, without
		/// creating a new one.
		/// </summary>
		protected FastScrollRecyclerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Shared member table for every call in this class; its Java class name must match the
		/// class-level Register attribute.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView", typeof (FastScrollRecyclerView));
		/// <summary>
		/// new hides the inherited RecyclerView class_ref, so code using this type gets this Java
		/// class and not the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/property[@name='AvailableScrollBarHeight']"
		protected virtual unsafe int AvailableScrollBarHeight {
			[global::Android.Runtime.Register ("getAvailableScrollBarHeight", "()I", "GetGetAvailableScrollBarHeightHandler")]
			get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getAvailableScrollBarHeight.()I", this, null); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/property[@name='BackgroundPadding']"
		public virtual unsafe global::Android.Graphics.Rect BackgroundPadding {
			// The returned local reference is taken over by the wrapper (TransferLocalRef), so it
			// is released through the peer. A Java null becomes a C# null.
			[global::Android.Runtime.Register ("getBackgroundPadding", "()Landroid/graphics/Rect;", "GetGetBackgroundPaddingHandler")]
			get { return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getBackgroundPadding.()Landroid/graphics/Rect;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/property[@name='FastScrollBar']"
		public virtual unsafe global::SyviZo.FastScrollRecyclerViewLib.FastScrollBar FastScrollBar {
			// Wraps the returned FastScrollBar reference and takes ownership of the local
			// reference; null maps to null.
			[global::Android.Runtime.Register ("getFastScrollBar", "()Lcom/syvizo/fastscrollrecyclerview/FastScrollBar;", "GetGetFastScrollBarHandler")]
			get { return global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollBar> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFastScrollBar.()Lcom/syvizo/fastscrollrecyclerview/FastScrollBar;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/property[@name='FastScrollAlwaysEnabled']"
		public virtual unsafe bool IsFastScrollAlwaysEnabled {
			// Calls the Java boolean getter; the managed name keeps the Java "is" prefix.
			[global::Android.Runtime.Register ("isFastScrollAlwaysEnabled", "()Z", "GetIsFastScrollAlwaysEnabledHandler")]
			get { return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isFastScrollAlwaysEnabled.()Z", this, null); }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/property[@name='MaxScrollbarWidth']"
		public virtual unsafe int MaxScrollbarWidth {
			// Returns the Java int result directly.
			[global::Android.Runtime.Register ("getMaxScrollbarWidth", "()I", "GetGetMaxScrollbarWidthHandler")]
			get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getMaxScrollbarWidth.()I", this, null); }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='calculateRowHeight' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("calculateRowHeight", "(I)I", "GetCalculateRowHeight_IHandler")]
		protected virtual unsafe int CalculateRowHeight (int fallbackHeight)
		{
			// Member id for the int-to-int Java method; it must match the Register attribute's
			// name and signature.
			const string __id = "calculateRowHeight.(I)I";
			try {
				// One stack slot for the single int argument.
				var __a = stackalloc JniArgumentValue[1];
				__a [0] = new JniArgumentValue (fallbackHeight);
				// Calls the Java method on this object and returns its int.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='getAvailableScrollHeight' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("getAvailableScrollHeight", "(II)I", "GetGetAvailableScrollHeight_IIHandler")]
		protected virtual unsafe int GetAvailableScrollHeight (int rowCount, int rowHeight)
		{
			// Member id for the two-int Java method.
			const string __id = "getAvailableScrollHeight.(II)I";
			try {
				// Arguments are laid out in signature order, rowCount before rowHeight.
				var __a = stackalloc JniArgumentValue[2];
				__a [0] = new JniArgumentValue (rowCount);
				__a [1] = new JniArgumentValue (rowHeight);
				// Returns the Java method's int result.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='getCurScrollState' and count(parameter)=1 and parameter[1][@type='com.syvizo.fastscrollrecyclerview.FastScrollRecyclerView.ScrollPositionState']]"
		[global::Android.Runtime.Register ("getCurScrollState", "(Lcom/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$ScrollPositionState;)V", "GetGetCurScrollState_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_Handler")]
		protected virtual unsafe void GetCurScrollState (global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ScrollPositionState stateOut)
		{
			// Member id including the nested type's JNI name, with $ separating the nested class.
			const string __id = "getCurScrollState.(Lcom/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$ScrollPositionState;)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// A null stateOut is sent as Java null; otherwise the Java method receives the
				// same object, and any fields it sets are visible through this wrapper's
				// properties afterwards.
				__a [0] = new JniArgumentValue (stateOut == null ? IntPtr.Zero : ((global::Java.Lang.Object) stateOut).Handle);
				// Void call, so the results come back only through stateOut.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='hideScrollBar' and count(parameter)=0]"
		[global::Android.Runtime.Register ("hideScrollBar", "()V", "GetHideScrollBarHandler")]
		protected virtual unsafe void HideScrollBar ()
		{
			// Member id for the no-argument void method.
			const string __id = "hideScrollBar.()V";
			try {

				// No arguments, so null is passed as the argument pointer.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='onFastScrollCompleted' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onFastScrollCompleted", "()V", "GetOnFastScrollCompletedHandler")]
		public virtual unsafe void OnFastScrollCompleted ()
		{
			// Member id for the no-argument onFastScrollCompleted method.
			const string __id = "onFastScrollCompleted.()V";
			try {

				// Calls the Java method with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='onInterceptTouchEvent' and count(parameter)=2 and parameter[1][@type='androidx.recyclerview.widget.RecyclerView'] and parameter[2][@type='android.view.MotionEvent']]"
		[global::Android.Runtime.Register ("onInterceptTouchEvent", "(Landroidx/recyclerview/widget/RecyclerView;Landroid/view/MotionEvent;)Z", "GetOnInterceptTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe bool OnInterceptTouchEvent (global::AndroidX.RecyclerView.Widget.RecyclerView rv, global::Android.Views.MotionEvent ev)
		{
			// The id uses the androidx RecyclerView type, matching this Register attribute's
			// signature.
			const string __id = "onInterceptTouchEvent.(Landroidx/recyclerview/widget/RecyclerView;Landroid/view/MotionEvent;)Z";
			try {
				// Two slots in signature order: RecyclerView, then MotionEvent.
				var __a = stackalloc JniArgumentValue[2];
				// A null rv is sent as Java null.
				__a [0] = new JniArgumentValue (rv == null ? IntPtr.Zero : ((global::Java.Lang.Object) rv).Handle);
				// A null ev is sent as Java null.
				__a [1] = new JniArgumentValue (ev == null ? IntPtr.Zero : ((global::Java.Lang.Object) ev).Handle);
				// Returns Java's interception decision.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='onRequestDisallowInterceptTouchEvent' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("onRequestDisallowInterceptTouchEvent", "(Z)V", "GetOnRequestDisallowInterceptTouchEvent_ZHandler")]
		public virtual unsafe void OnRequestDisallowInterceptTouchEvent (bool disallowIntercept)
		{
			// Member id for the method taking a Java boolean.
			const string __id = "onRequestDisallowInterceptTouchEvent.(Z)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// The bool is passed as a JNI boolean.
				__a [0] = new JniArgumentValue (disallowIntercept);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='onTouchEvent' and count(parameter)=2 and parameter[1][@type='androidx.recyclerview.widget.RecyclerView'] and parameter[2][@type='android.view.MotionEvent']]"
		[global::Android.Runtime.Register ("onTouchEvent", "(Landroidx/recyclerview/widget/RecyclerView;Landroid/view/MotionEvent;)V", "GetOnTouchEvent_Landroid_support_v7_widget_RecyclerView_Landroid_view_MotionEvent_Handler")]
		public virtual unsafe void OnTouchEvent (global::AndroidX.RecyclerView.Widget.RecyclerView rv, global::Android.Views.MotionEvent ev)
		{
			// Member id for the void onTouchEvent taking RecyclerView and MotionEvent.
			const string __id = "onTouchEvent.(Landroidx/recyclerview/widget/RecyclerView;Landroid/view/MotionEvent;)V";
			try {
				// Two slots in signature order.
				var __a = stackalloc JniArgumentValue[2];
				// Null rv becomes Java null.
				__a [0] = new JniArgumentValue (rv == null ? IntPtr.Zero : ((global::Java.Lang.Object) rv).Handle);
				// Null ev becomes Java null.
				__a [1] = new JniArgumentValue (ev == null ? IntPtr.Zero : ((global::Java.Lang.Object) ev).Handle);
				// Delivers the event to the Java implementation.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='onUpdateScrollbar' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("onUpdateScrollbar", "(I)V", "GetOnUpdateScrollbar_IHandler")]
		public virtual unsafe void OnUpdateScrollbar (int dy)
		{
			// Member id for the int-taking onUpdateScrollbar.
			const string __id = "onUpdateScrollbar.(I)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// dy is passed as is, sign included.
				__a [0] = new JniArgumentValue (dy);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='reset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			// Member id for the no-argument reset method.
			const string __id = "reset.()V";
			try {

				// Calls Java reset with no arguments.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='scrollToPositionAtProgress' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("scrollToPositionAtProgress", "(F)Ljava/lang/String;", "GetScrollToPositionAtProgress_FHandler")]
		public virtual unsafe string ScrollToPositionAtProgress (float touchFraction)
		{
			// Member id for the method that takes a float and returns a Java string.
			const string __id = "scrollToPositionAtProgress.(F)Ljava/lang/String;";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// The float fraction is passed unchanged.
				__a [0] = new JniArgumentValue (touchFraction);
				// GetString copies the Java string into a managed string and, with
				// TransferLocalRef, releases the returned local reference; a Java null gives a C#
				// null.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __a).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='setPopupBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setPopupBackgroundColor", "(I)V", "GetSetPopupBackgroundColor_IHandler")]
		public virtual unsafe void SetPopupBackgroundColor (int color)
		{
			// Member id for setPopupBackgroundColor(int).
			const string __id = "setPopupBackgroundColor.(I)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// The color int is passed unchanged.
				__a [0] = new JniArgumentValue (color);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='setPopupTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setPopupTextColor", "(I)V", "GetSetPopupTextColor_IHandler")]
		public virtual unsafe void SetPopupTextColor (int color)
		{
			// Member id for setPopupTextColor(int).
			const string __id = "setPopupTextColor.(I)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// The color int is passed unchanged.
				__a [0] = new JniArgumentValue (color);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='setThumbActiveColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setThumbActiveColor", "(I)V", "GetSetThumbActiveColor_IHandler")]
		public virtual unsafe void SetThumbActiveColor (int color)
		{
			// Member id for setThumbActiveColor(int).
			const string __id = "setThumbActiveColor.(I)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// The color int is passed unchanged.
				__a [0] = new JniArgumentValue (color);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='setTrackInactiveColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setTrackInactiveColor", "(I)V", "GetSetTrackInactiveColor_IHandler")]
		public virtual unsafe void SetTrackInactiveColor (int color)
		{
			// Member id for setTrackInactiveColor(int).
			const string __id = "setTrackInactiveColor.(I)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// The color int is passed unchanged.
				__a [0] = new JniArgumentValue (color);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='shouldStopScroll' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
		[global::Android.Runtime.Register ("shouldStopScroll", "(Landroid/view/MotionEvent;)Z", "GetShouldStopScroll_Landroid_view_MotionEvent_Handler")]
		protected virtual unsafe bool ShouldStopScroll (global::Android.Views.MotionEvent ev)
		{
			// Member id for the protected shouldStopScroll(MotionEvent).
			const string __id = "shouldStopScroll.(Landroid/view/MotionEvent;)Z";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// A null ev is sent as Java null.
				__a [0] = new JniArgumentValue (ev == null ? IntPtr.Zero : ((global::Java.Lang.Object) ev).Handle);
				// Returns Java's boolean answer.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='synchronizeScrollBarThumbOffsetToViewScroll' and count(parameter)=2 and parameter[1][@type='com.syvizo.fastscrollrecyclerview.FastScrollRecyclerView.ScrollPositionState'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("synchronizeScrollBarThumbOffsetToViewScroll", "(Lcom/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$ScrollPositionState;I)V", "GetSynchronizeScrollBarThumbOffsetToViewScroll_Lcom_syvizo_fastscrollrecyclerview_FastScrollRecyclerView_ScrollPositionState_IHandler")]
		protected virtual unsafe void SynchronizeScrollBarThumbOffsetToViewScroll (global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ScrollPositionState scrollPosState, int rowCount)
		{
			// Member id carrying the nested ScrollPositionState JNI name and the int row count.
			const string __id = "synchronizeScrollBarThumbOffsetToViewScroll.(Lcom/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$ScrollPositionState;I)V";
			try {
				// Two slots in signature order: state object, then rowCount.
				var __a = stackalloc JniArgumentValue[2];
				// A null state object is sent as Java null.
				__a [0] = new JniArgumentValue (scrollPosState == null ? IntPtr.Zero : ((global::Java.Lang.Object) scrollPosState).Handle);
				// rowCount is passed unchanged.
				__a [1] = new JniArgumentValue (rowCount);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollRecyclerView']/method[@name='updateBackgroundPadding' and count(parameter)=1 and parameter[1][@type='android.graphics.Rect']]"
		[global::Android.Runtime.Register ("updateBackgroundPadding", "(Landroid/graphics/Rect;)V", "GetUpdateBackgroundPadding_Landroid_graphics_Rect_Handler")]
		public virtual unsafe void UpdateBackgroundPadding (global::Android.Graphics.Rect padding)
		{
			// Member id for updateBackgroundPadding(Rect).
			const string __id = "updateBackgroundPadding.(Landroid/graphics/Rect;)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// A null padding is sent as Java null; otherwise Java receives this Rect object,
				// not a copy.
				__a [0] = new JniArgumentValue (padding == null ? IntPtr.Zero : ((global::Java.Lang.Object) padding).Handle);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/interface[@name='FastScrollRecyclerView.SectionedAdapter']"
		[global::Android.Runtime.Register ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$SectionedAdapter", "", "SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView/ISectionedAdapterInvoker")]
		public interface ISectionedAdapter : global::Android.Runtime.IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/interface[@name='FastScrollRecyclerView.SectionedAdapter']/method[@name='getSectionName' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("getSectionName", "(I)Ljava/lang/String;", "GetGetSectionName_IHandler:SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView/ISectionedAdapterInvoker, FastScrollRecyclerView")]
			string GetSectionName (int position);

		}

		/// <summary>
		/// The interface Register attribute names this type as its invoker, so a Java object
		/// implementing SectionedAdapter that has no managed peer is wrapped in an
		/// ISectionedAdapterInvoker.
		/// </summary>
		[global::Android.Runtime.Register ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$SectionedAdapter", DoNotGenerateAcw=true)]
		internal class ISectionedAdapterInvoker : global::Java.Lang.Object, ISectionedAdapter {

			/// <summary>
			/// Global reference to the wrapped object's concrete Java class, owned by this invoker
			/// and released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed ISectionedAdapter for a handle, reusing an existing peer when
			/// there is one.
			/// </summary>
			public static ISectionedAdapter GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ISectionedAdapter> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles whose Java object does not implement the interface. For example, a
			/// handle to a java.lang.String throws with "Unable to convert instance of type
			/// 'java.lang.String' to type
			/// 'com.syvizo.fastscrollrecyclerview.FastScrollRecyclerView.SectionedAdapter'."
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// Checks the object against the interface class from java_class_ref, not against
				// the per-instance class_ref.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.syvizo.fastscrollrecyclerview.FastScrollRecyclerView.SectionedAdapter"));
				// A valid handle is returned unchanged, so it can be used inline as the base
				// constructor argument.
				return handle;
			}

			/// <summary>
			/// Releases the class global reference before base disposal releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				// Guards against deleting a zero reference.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				// Zeroing the field makes a second Dispose skip the delete instead of freeing the
				// same global reference twice.
				this.class_ref = IntPtr.Zero;
				// Lets the base class release the object reference according to the ownership
				// given at construction.
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs as the base argument, so a wrong handle throws before the peer takes
			/// ownership of it.
			/// </summary>
			public ISectionedAdapterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Asks Java for the object's own class and gets back a local reference.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// Promotes it to a global reference so the class outlives the current JNI frame
				// and can be used by later GetSectionName calls.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is no longer needed once the global one exists.
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Member table for the interface, used here for its Java class and the managed type it
			/// is paired with.
			/// </summary>
			internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/syvizo/fastscrollrecyclerview/FastScrollRecyclerView$SectionedAdapter", typeof (ISectionedAdapterInvoker));
			/// <summary>
			/// Handle of the SectionedAdapter interface class, shared by every invoker and used by
			/// Validate.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Gives the runtime the interface's member table.
			/// </summary>
			public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the concrete class of the wrapped object rather than the interface class, so
			/// the runtime sees the class the object really has.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Managed type registered in the interface's member table.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Cached delegate for Java calls to getSectionName on a managed ISectionedAdapter
			/// implementation.
			/// </summary>
			static Delegate cb_getSectionName_I;
#pragma warning disable 0169
			/// <summary>
			/// Connector named, with its type and assembly, in the Register attribute on
			/// ISectionedAdapter.GetSectionName.
			/// </summary>
			static Delegate GetGetSectionName_IHandler ()
			{
				// The wrapper is built on the first request and reused afterwards.
				if (cb_getSectionName_I == null)
					cb_getSectionName_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetSectionName_I);
				return cb_getSectionName_I;
			}

			/// <summary>
			/// Java passes an int position and expects a Java string reference back.
			/// </summary>
			static IntPtr n_GetSectionName_I (IntPtr jnienv, IntPtr native__this, int position)
			{
				// Resolves the managed implementation behind the borrowed handle.
				global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ISectionedAdapter __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollRecyclerView.ISectionedAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the managed section name to a new Java string; a null name becomes a
				// zero handle, which Java reads as null.
				return JNIEnv.NewString (__this.GetSectionName (position));
			}
#pragma warning restore 0169

			/// <summary>
			/// Method id cached per invoker instance; it starts at zero and is looked up on first
			/// use.
			/// </summary>
			IntPtr id_getSectionName_I;
			public unsafe string GetSectionName (int position)
			{
				// Resolves the id against the wrapped object's own class, held in class_ref, and
				// only while none is cached.
				if (id_getSectionName_I == IntPtr.Zero)
					id_getSectionName_I = JNIEnv.GetMethodID (class_ref, "getSectionName", "(I)Ljava/lang/String;");
				try {
					// Single JValue slot for the int position.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (position);
					// CallObjectMethod returns a local reference that GetString copies into a
					// managed string and then releases; a null Java string gives a null result.
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getSectionName_I, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}

}
