/*
 * Binds the Java FastScrollBar class so managed code can set its thumb colours and Java calls to
 * those setters can reach managed overrides. Calls go out through SetThumbActiveColor and
 * SetThumbInactiveColor, which look up the Java method by name and JNI signature in the shared
 * _members table and invoke it on this object's handle. Calls come in through the handler named in
 * each method's Register attribute: it returns a cached delegate over an n_ method, which finds
 * the managed peer and calls the virtual method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace SyviZo.FastScrollRecyclerViewLib {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollBar']"
	[global::Android.Runtime.Register ("com/syvizo/fastscrollrecyclerview/FastScrollBar", DoNotGenerateAcw=true)]
	public class FastScrollBar : global::Java.Lang.Object {

		/// <summary>
		/// Starts null and is set on the first handler request; later requests reuse the same
		/// delegate.
		/// </summary>
		static Delegate cb_setThumbActiveColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Its name matches the connector string in the Register attribute on SetThumbActiveColor,
		/// which is how the binding for the Java method is found.
		/// </summary>
		static Delegate GetSetThumbActiveColor_IHandler ()
		{
			if (cb_setThumbActiveColor_I == null)
				cb_setThumbActiveColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetThumbActiveColor_I);
			return cb_setThumbActiveColor_I;
		}

		/// <summary>
		/// Java-side entry point: DoNotTransfer finds or wraps the managed peer without taking
		/// ownership of the reference, and the virtual call lets a subclass override run.
		/// </summary>
		static void n_SetThumbActiveColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollBar __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetThumbActiveColor (color);
		}
#pragma warning restore 0169

		static Delegate cb_setThumbInactiveColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy caching as the active-colour handler, for setThumbInactiveColor.
		/// </summary>
		static Delegate GetSetThumbInactiveColor_IHandler ()
		{
			if (cb_setThumbInactiveColor_I == null)
				cb_setThumbInactiveColor_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetThumbInactiveColor_I);
			return cb_setThumbInactiveColor_I;
		}

		static void n_SetThumbInactiveColor_I (IntPtr jnienv, IntPtr native__this, int color)
		{
			global::SyviZo.FastScrollRecyclerViewLib.FastScrollBar __this = global::Java.Lang.Object.GetObject<global::SyviZo.FastScrollRecyclerViewLib.FastScrollBar> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetThumbInactiveColor (color);
		}
#pragma warning restore 0169

		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override unsafe global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override unsafe global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor: wraps the bar the Java view already owns (returned by
		/// FastScrollRecyclerView.getFastScrollBar); it creates no Java object.
		/// </summary>
		protected FastScrollBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One JNI class lookup shared by every instance and by both setters.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/syvizo/fastscrollrecyclerview/FastScrollBar", typeof (FastScrollBar));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollBar']/method[@name='setThumbActiveColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setThumbActiveColor", "(I)V", "GetSetThumbActiveColor_IHandler")]
		public virtual unsafe void SetThumbActiveColor (int color)
		{
			// Method name plus JNI signature: one int parameter (I), void return (V).
			const string __id = "setThumbActiveColor.(I)V";
			try {
				// One stack-allocated argument slot, so no heap allocation per call; this is why
				// the method is unsafe.
				var __a = stackalloc JniArgumentValue[1];
				// Packed ARGB colour of the thumb while it is being dragged.
				__a [0] = new JniArgumentValue (color);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syvizo.fastscrollrecyclerview']/class[@name='FastScrollBar']/method[@name='setThumbInactiveColor' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setThumbInactiveColor", "(I)V", "GetSetThumbInactiveColor_IHandler")]
		public virtual unsafe void SetThumbInactiveColor (int color)
		{
			// Same lookup key scheme as setThumbActiveColor.
			const string __id = "setThumbInactiveColor.(I)V";
			try {
				var __a = stackalloc JniArgumentValue[1];
				// Packed ARGB colour of the thumb at rest.
				__a [0] = new JniArgumentValue (color);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __a);
			} finally {
			}
		}
	}
}
