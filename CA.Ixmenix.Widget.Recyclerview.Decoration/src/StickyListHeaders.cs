/*
 * Lets C# code and Java objects from a sticky-header RecyclerView decoration library call each
 * other through JNI. Each of the two adapter interfaces has an internal invoker class that wraps a
 * Java object implementing that interface. Calls from C# resolve a Java method ID once, pack the
 * arguments into a stack-allocated JValue array and call through JNIEnv. Calls from Java arrive in
 * static n_ methods; delegates for these are built on demand by the handler methods named in each
 * Register attribute, and they forward to the managed object behind the Java handle.
 * StickyHeaderDecoration wraps the Java ItemDecoration class, and its virtual methods make
 * nonvirtual calls when the instance is a managed subclass.
 */
using System;
using Android.Database;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace CA.Ixmenix.Widget.Recyclerview.Decoration
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']"
    [global::Android.Runtime.Register ("ca/ixmenix/widget/recyclerview/decoration/DoubleHeaderAdapter", "", "CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker")]
    [global::Java.Interop.JavaTypeParameters (new string[]{"H extends android.support.v7.widget.RecyclerView.ViewHolder", "S extends android.support.v7.widget.RecyclerView.ViewHolder"})]
    public partial interface IDoubleHeaderAdapter : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']/method[@name='getHeaderId' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("getHeaderId", "(I)J", "GetGetHeaderId_IHandler:CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker, StickyHeadersBinding")]
        long GetHeaderId (int p0);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']/method[@name='getSubHeaderId' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("getSubHeaderId", "(I)J", "GetGetSubHeaderId_IHandler:CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker, StickyHeadersBinding")]
        long GetSubHeaderId (int p0);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']/method[@name='onBindHeaderHolder' and count(parameter)=2 and parameter[1][@type='H'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register ("onBindHeaderHolder", "(Landroidx/recyclerview/widget/RecyclerView$ViewHolder;I)V", "GetOnBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler:CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker, StickyHeadersBinding")]
        void OnBindHeaderHolder (global::Java.Lang.Object p0, int p1);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']/method[@name='onBindSubHeaderHolder' and count(parameter)=2 and parameter[1][@type='S'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register ("onBindSubHeaderHolder", "(Landroidx/recyclerview/widget/RecyclerView$ViewHolder;I)V", "GetOnBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler:CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker, StickyHeadersBinding")]
        void OnBindSubHeaderHolder (global::Java.Lang.Object p0, int p1);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']/method[@name='onCreateHeaderHolder' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
        [global::Android.Runtime.Register ("onCreateHeaderHolder", "(Landroid/view/ViewGroup;)Landroidx/recyclerview/widget/RecyclerView$ViewHolder;", "GetOnCreateHeaderHolder_Landroid_view_ViewGroup_Handler:CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker, StickyHeadersBinding")]
        global::Java.Lang.Object OnCreateHeaderHolder (global::Android.Views.ViewGroup p0);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='DoubleHeaderAdapter']/method[@name='onCreateSubHeaderHolder' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
        [global::Android.Runtime.Register ("onCreateSubHeaderHolder", "(Landroid/view/ViewGroup;)Landroidx/recyclerview/widget/RecyclerView$ViewHolder;", "GetOnCreateSubHeaderHolder_Landroid_view_ViewGroup_Handler:CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapterInvoker, StickyHeadersBinding")]
        global::Java.Lang.Object OnCreateSubHeaderHolder (global::Android.Views.ViewGroup p0);
    }

    [global::Android.Runtime.Register ("ca/ixmenix/widget/recyclerview/decoration/DoubleHeaderAdapter", DoNotGenerateAcw=true)]
    internal partial class IDoubleHeaderAdapterInvoker : global::Java.Lang.Object, IDoubleHeaderAdapter
    {
        /// <summary>
        /// Resolved once, when the type is first initialized, and shared by all invokers. Validate
        /// checks incoming handles against it, so it must be the interface class rather than the
        /// implementing class.
        /// </summary>
        static IntPtr java_class_ref = global::Android.Runtime.JNIEnv.FindClass ("ca/ixmenix/widget/recyclerview/decoration/DoubleHeaderAdapter");

        /// <summary>
        /// Global reference to the concrete Java class of the wrapped object. It is taken in the
        /// constructor and released in Dispose, and every GetMethodID in this class resolves
        /// against it, so method IDs come from the implementing class.
        /// </summary>
        IntPtr class_ref;
        /// <summary>
        /// Reports the wrapped object's concrete class, not the interface, to the Java.Lang.Object
        /// base.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IDoubleHeaderAdapterInvoker); }
        }

        /// <summary>
        /// Returns the managed object for a Java handle, typed as the interface. The transfer value
        /// decides whether the handle's reference is taken over or left with the caller.
        /// </summary>
        public static IDoubleHeaderAdapter? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IDoubleHeaderAdapter?> (handle, transfer);
        }

        /// <summary>
        /// Runs inside the constructor's base call, before the base class takes the handle. A Java
        /// object that lacks the interface therefore fails with an InvalidCastException naming both
        /// classes, instead of producing a wrapper whose method lookups would fail later.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ca.ixmenix.widget.recyclerview.decoration.DoubleHeaderAdapter"));
            return handle;
        }

        /// <summary>
        /// The class reference is deleted before base disposal. Zeroing it afterwards means a
        /// second Dispose call skips DeleteGlobalRef, so the same global reference is never deleted
        /// twice.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs in the base call, so class_ref is only set for handles that passed the
        /// instance check.
        /// </summary>
        public IDoubleHeaderAdapterInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass yields a local reference, which is only valid in the current JNI
            // frame. It is promoted to a global reference so later calls on other frames can use
            // it, and the local one is deleted right away so it does not occupy a slot in the
            // local reference table.
            IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
            this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// One delegate per process, shared by every instance and built on first request. The
        /// Register attribute on IDoubleHeaderAdapter.GetHeaderId names GetGetHeaderId_IHandler as
        /// the place the runtime fetches it from.
        /// </summary>
        static Delegate? cb_getHeaderId_I;
        /// <summary>
        /// Creates the delegate lazily on the first request, then returns the same object on every
        /// later request.
        /// </summary>
        static Delegate GetGetHeaderId_IHandler ()
        {
            if (cb_getHeaderId_I == null)
                cb_getHeaderId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetHeaderId_I);
            return cb_getHeaderId_I;
        }

        /// <summary>
        /// Runs when Java calls getHeaderId on an object implemented in C#. The managed object is
        /// looked up with DoNotTransfer because the reference in native__this still belongs to the
        /// JNI call. Its long result is returned unchanged as the jlong.
        /// </summary>
        static long n_GetHeaderId_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return __this.GetHeaderId (p0);
        }

        /// <summary>
        /// Cached delegate for getSubHeaderId, filled the same way as cb_getHeaderId_I.
        /// </summary>
        static Delegate? cb_getSubHeaderId_I;
        static Delegate GetGetSubHeaderId_IHandler ()
        {
            if (cb_getSubHeaderId_I == null)
                cb_getSubHeaderId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetSubHeaderId_I);
            return cb_getSubHeaderId_I;
        }

        /// <summary>
        /// Incoming path for getSubHeaderId; it resolves the managed object just as n_GetHeaderId_I
        /// does.
        /// </summary>
        static long n_GetSubHeaderId_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return __this.GetSubHeaderId (p0);
        }

        /// <summary>
        /// Per-instance method ID caches, zero until their method is first called. They are per
        /// instance because IDs are resolved against each instance's own class_ref.
        /// </summary>
        IntPtr id_getHeaderId_I;
        IntPtr id_getSubHeaderId_I;
        IntPtr id_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        /// <summary>
        /// Cached delegate for Java calls to onBindHeaderHolder.
        /// </summary>
        static Delegate? cb_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        static Delegate GetOnBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler ()
        {
            if (cb_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == null)
                cb_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I);
            return cb_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        }

        /// <summary>
        /// The holder and the receiver are both wrapped without taking ownership, since Java owns
        /// these references for the duration of the call. p1 is forwarded unchanged.
        /// </summary>
        static void n_OnBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            __this.OnBindHeaderHolder (p0, p1);
        }

        IntPtr id_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        /// <summary>
        /// Cached delegate for Java calls to onBindSubHeaderHolder, built like the one for
        /// onBindHeaderHolder.
        /// </summary>
        static Delegate? cb_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        static Delegate GetOnBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler ()
        {
            if (cb_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == null)
                cb_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I);
            return cb_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        }

        /// <summary>
        /// Same path as n_OnBindHeaderHolder, but it ends in OnBindSubHeaderHolder.
        /// </summary>
        static void n_OnBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            __this.OnBindSubHeaderHolder (p0, p1);
        }

        IntPtr id_onCreateHeaderHolder_Landroid_view_ViewGroup_;
        /// <summary>
        /// Cached delegate for Java calls to onCreateHeaderHolder.
        /// </summary>
        static Delegate? cb_onCreateHeaderHolder_Landroid_view_ViewGroup_;
        static Delegate GetOnCreateHeaderHolder_Landroid_view_ViewGroup_Handler ()
        {
            if (cb_onCreateHeaderHolder_Landroid_view_ViewGroup_ == null)
                cb_onCreateHeaderHolder_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCreateHeaderHolder_Landroid_view_ViewGroup_);
            return cb_onCreateHeaderHolder_Landroid_view_ViewGroup_;
        }

        /// <summary>
        /// The managed implementation builds the holder, and ToLocalJniHandle returns it to Java as
        /// a new local reference. Java receives that reference as the method's return value, so it
        /// is not deleted here.
        /// </summary>
        static IntPtr n_OnCreateHeaderHolder_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var __ret = __this.OnCreateHeaderHolder (p0);
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
        }

        IntPtr id_onCreateSubHeaderHolder_Landroid_view_ViewGroup_;
        /// <summary>
        /// Cached delegate for Java calls to onCreateSubHeaderHolder.
        /// </summary>
        static Delegate? cb_onCreateSubHeaderHolder_Landroid_view_ViewGroup_;
        static Delegate GetOnCreateSubHeaderHolder_Landroid_view_ViewGroup_Handler ()
        {
            if (cb_onCreateSubHeaderHolder_Landroid_view_ViewGroup_ == null)
                cb_onCreateSubHeaderHolder_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCreateSubHeaderHolder_Landroid_view_ViewGroup_);
            return cb_onCreateSubHeaderHolder_Landroid_view_ViewGroup_;
        }

        /// <summary>
        /// Mirrors n_OnCreateHeaderHolder and returns the sub-header holder as a local reference.
        /// </summary>
        static IntPtr n_OnCreateSubHeaderHolder_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IDoubleHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var __ret = __this.OnCreateSubHeaderHolder (p0);
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
        }

        /// <summary>
        /// The JNI signature (I)J means one int argument and a long result. For example,
        /// GetHeaderId(3) places jint 3 in the single JValue slot and returns whatever long the
        /// Java implementation computes for 3. The stackalloc buffer lasts only for this call.
        /// </summary>
        public unsafe long GetHeaderId (int p0)
        {
            // The lookup happens only while the cached ID is zero, so each instance calls
            // GetMethodID at most once per method.
            if (id_getHeaderId_I == IntPtr.Zero)
                id_getHeaderId_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getHeaderId", "(I)J");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return global::Android.Runtime.JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getHeaderId_I, __args);
        }

        /// <summary>
        /// Same call pattern as GetHeaderId, against getSubHeaderId.
        /// </summary>
        public unsafe long GetSubHeaderId (int p0)
        {
            if (id_getSubHeaderId_I == IntPtr.Zero)
                id_getSubHeaderId_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getSubHeaderId", "(I)J");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return global::Android.Runtime.JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getSubHeaderId_I, __args);
        }

        /// <summary>
        /// The holder is lent to Java as a new local reference that is freed after the call.
        /// </summary>
        public unsafe void OnBindHeaderHolder (global::Java.Lang.Object p0, int p1)
        {
            if (id_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == IntPtr.Zero)
                id_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onBindHeaderHolder", "(Landroidx/recyclerview/widget/RecyclerView$ViewHolder;I)V");
            // This new local reference is owned by this method rather than by p0. It must be
            // deleted after the call, which is why DeleteLocalRef follows CallVoidMethod.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (p1);
            global::Android.Runtime.JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBindHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I, __args);
            // Without this delete, every bind made from a thread that stays in managed code would
            // leave a reference in the local table until that thread returns to Java. A long run
            // of binds could then overflow the table.
            global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// The holder is lent to Java as a new local reference that is freed after the call.
        /// </summary>
        public unsafe void OnBindSubHeaderHolder (global::Java.Lang.Object p0, int p1)
        {
            // Resolves onBindSubHeaderHolder once; the rest follows OnBindHeaderHolder step for
            // step.
            if (id_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == IntPtr.Zero)
                id_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onBindSubHeaderHolder", "(Landroidx/recyclerview/widget/RecyclerView$ViewHolder;I)V");
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (p1);
            global::Android.Runtime.JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBindSubHeaderHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I, __args);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// The ViewGroup goes in as a JValue built from its existing handle, so no new reference is
        /// made or freed. The local reference that Java returns is passed to GetObject with
        /// TransferLocalRef, so the wrapper takes it over and callers must not delete it.
        /// </summary>
        public unsafe global::Java.Lang.Object OnCreateHeaderHolder (global::Android.Views.ViewGroup p0)
        {
            if (id_onCreateHeaderHolder_Landroid_view_ViewGroup_ == IntPtr.Zero)
                id_onCreateHeaderHolder_Landroid_view_ViewGroup_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onCreateHeaderHolder", "(Landroid/view/ViewGroup;)Landroidx/recyclerview/widget/RecyclerView$ViewHolder;");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_onCreateHeaderHolder_Landroid_view_ViewGroup_, __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Same reference handling as OnCreateHeaderHolder, for the sub-header holder.
        /// </summary>
        public unsafe global::Java.Lang.Object OnCreateSubHeaderHolder (global::Android.Views.ViewGroup p0)
        {
            if (id_onCreateSubHeaderHolder_Landroid_view_ViewGroup_ == IntPtr.Zero)
                id_onCreateSubHeaderHolder_Landroid_view_ViewGroup_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onCreateSubHeaderHolder", "(Landroid/view/ViewGroup;)Landroidx/recyclerview/widget/RecyclerView$ViewHolder;");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_onCreateSubHeaderHolder_Landroid_view_ViewGroup_, __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='StickyHeaderAdapter']"
    [global::Android.Runtime.Register ("ca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter", "", "CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapterInvoker")]
    [global::Java.Interop.JavaTypeParameters (new string[]{"T extends android.support.v7.widget.RecyclerView.ViewHolder"})]
    public partial interface IStickyHeaderAdapter : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='StickyHeaderAdapter']/method[@name='getHeaderId' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("getHeaderId", "(I)J", "GetGetHeaderId_IHandler:CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapterInvoker, StickyHeadersBinding")]
        long GetHeaderId (int p0);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='StickyHeaderAdapter']/method[@name='onBindHeaderViewHolder' and count(parameter)=2 and parameter[1][@type='T'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register ("onBindHeaderViewHolder", "(Landroidx/recyclerview/widget/RecyclerView$ViewHolder;I)V", "GetOnBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler:CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapterInvoker, StickyHeadersBinding")]
        void OnBindHeaderViewHolder (global::Java.Lang.Object p0, int p1);
        // Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/interface[@name='StickyHeaderAdapter']/method[@name='onCreateHeaderViewHolder' and count(parameter)=1 and parameter[1][@type='android.view.ViewGroup']]"
        [global::Android.Runtime.Register ("onCreateHeaderViewHolder", "(Landroid/view/ViewGroup;)Landroidx/recyclerview/widget/RecyclerView$ViewHolder;", "GetOnCreateHeaderViewHolder_Landroid_view_ViewGroup_Handler:CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapterInvoker, StickyHeadersBinding")]
        global::Java.Lang.Object OnCreateHeaderViewHolder (global::Android.Views.ViewGroup p0);
    }

    [global::Android.Runtime.Register ("ca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter", DoNotGenerateAcw=true)]
    internal partial class IStickyHeaderAdapterInvoker : global::Java.Lang.Object, IStickyHeaderAdapter
    {
        /// <summary>
        /// Interface class for StickyHeaderAdapter, used by Validate. The rest of this invoker
        /// follows IDoubleHeaderAdapterInvoker but covers three methods.
        /// </summary>
        static IntPtr java_class_ref = global::Android.Runtime.JNIEnv.FindClass ("ca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter");

        /// <summary>
        /// Global reference to the wrapped object's concrete class, released in Dispose; all method
        /// IDs here resolve against it.
        /// </summary>
        IntPtr class_ref;
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (IStickyHeaderAdapterInvoker); }
        }

        /// <summary>
        /// Returns the managed IStickyHeaderAdapter for a Java handle, with ownership governed by
        /// transfer.
        /// </summary>
        public static IStickyHeaderAdapter? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IStickyHeaderAdapter?> (handle, transfer);
        }

        /// <summary>
        /// Rejects handles whose object does not implement StickyHeaderAdapter, before the base
        /// constructor takes them.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "ca.ixmenix.widget.recyclerview.decoration.StickyHeaderAdapter"));
            return handle;
        }

        /// <summary>
        /// The same one-time release of the class reference as in the other invoker.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Promotes the object's class from a local to a global reference, as the other invoker's
        /// constructor does.
        /// </summary>
        public IStickyHeaderAdapterInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
            this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Delegate for incoming getHeaderId calls. It is separate from the static in
        /// IDoubleHeaderAdapterInvoker because each class has its own statics.
        /// </summary>
        static Delegate? cb_getHeaderId_I;
        static Delegate GetGetHeaderId_IHandler ()
        {
            if (cb_getHeaderId_I == null)
                cb_getHeaderId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetHeaderId_I);
            return cb_getHeaderId_I;
        }

        /// <summary>
        /// Forwards Java's getHeaderId to the managed IStickyHeaderAdapter without taking over
        /// native__this.
        /// </summary>
        static long n_GetHeaderId_I (IntPtr jnienv, IntPtr native__this, int p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            return __this.GetHeaderId (p0);
        }

        IntPtr id_getHeaderId_I;
        IntPtr id_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        /// <summary>
        /// Cached delegate for Java calls to onBindHeaderViewHolder.
        /// </summary>
        static Delegate? cb_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        static Delegate GetOnBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_IHandler ()
        {
            if (cb_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == null)
                cb_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I);
            return cb_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I;
        }

        /// <summary>
        /// Wraps the holder and the receiver without ownership, then forwards the int unchanged.
        /// </summary>
        static void n_OnBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            __this.OnBindHeaderViewHolder (p0, p1);
        }

        IntPtr id_onCreateHeaderViewHolder_Landroid_view_ViewGroup_;
        /// <summary>
        /// Cached delegate for Java calls to onCreateHeaderViewHolder.
        /// </summary>
        static Delegate? cb_onCreateHeaderViewHolder_Landroid_view_ViewGroup_;
        static Delegate GetOnCreateHeaderViewHolder_Landroid_view_ViewGroup_Handler ()
        {
            if (cb_onCreateHeaderViewHolder_Landroid_view_ViewGroup_ == null)
                cb_onCreateHeaderViewHolder_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCreateHeaderViewHolder_Landroid_view_ViewGroup_);
            return cb_onCreateHeaderViewHolder_Landroid_view_ViewGroup_;
        }

        /// <summary>
        /// Returns the managed holder to Java as a fresh local reference that Java receives as the
        /// result.
        /// </summary>
        static IntPtr n_OnCreateHeaderViewHolder_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            var __ret = __this.OnCreateHeaderViewHolder (p0);
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__ret);
        }

        /// <summary>
        /// Calls getHeaderId (int in, long out) on the wrapped Java adapter, resolving the method
        /// ID on first use.
        /// </summary>
        public unsafe long GetHeaderId (int p0)
        {
            if (id_getHeaderId_I == IntPtr.Zero)
                id_getHeaderId_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getHeaderId", "(I)J");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return global::Android.Runtime.JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getHeaderId_I, __args);
        }

        /// <summary>
        /// The holder is lent to Java as a new local reference that is freed after the call.
        /// </summary>
        public unsafe void OnBindHeaderViewHolder (global::Java.Lang.Object p0, int p1)
        {
            if (id_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I == IntPtr.Zero)
                id_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onBindHeaderViewHolder", "(Landroidx/recyclerview/widget/RecyclerView$ViewHolder;I)V");
            // This local reference is deleted after the call so repeated binds do not fill the
            // local reference table.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (native_p0);
            __args [1] = new JValue (p1);
            global::Android.Runtime.JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onBindHeaderViewHolder_Landroid_support_v7_widget_RecyclerView_ViewHolder_I, __args);
            global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// The Java result's local reference is taken over by the returned wrapper through
        /// TransferLocalRef.
        /// </summary>
        public unsafe global::Java.Lang.Object OnCreateHeaderViewHolder (global::Android.Views.ViewGroup p0)
        {
            if (id_onCreateHeaderViewHolder_Landroid_view_ViewGroup_ == IntPtr.Zero)
                id_onCreateHeaderViewHolder_Landroid_view_ViewGroup_ = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "onCreateHeaderViewHolder", "(Landroid/view/ViewGroup;)Landroidx/recyclerview/widget/RecyclerView$ViewHolder;");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (global::Android.Runtime.JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_onCreateHeaderViewHolder_Landroid_view_ViewGroup_, __args), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/class[@name='StickyHeaderDecoration']"
    [global::Android.Runtime.Register ("ca/ixmenix/widget/recyclerview/decoration/StickyHeaderDecoration", DoNotGenerateAcw=true)]
    public partial class StickyHeaderDecoration : global::AndroidX.RecyclerView.Widget.RecyclerView.ItemDecoration {

        // Metadata.xml XPath field reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/class[@name='StickyHeaderDecoration']/field[@name='NO_HEADER_ID']"
        [Register ("NO_HEADER_ID")]
        public const long NoHeaderId = (long) -1;

        /// <summary>
        /// Cache slot that FindClass fills on first use. The new modifier hides the base class's
        /// member of the same name, so code in this class resolves against StickyHeaderDecoration
        /// rather than ItemDecoration.
        /// </summary>
        internal static new IntPtr java_class_handle;
        /// <summary>
        /// Every read goes through FindClass with the ref cache, so the class lookup runs only
        /// until java_class_handle is set.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return JNIEnv.FindClass ("ca/ixmenix/widget/recyclerview/decoration/StickyHeaderDecoration", ref java_class_handle);
            }
        }

        /// <summary>
        /// Used when the runtime wraps a Java object that already exists; the base class takes the
        /// reference according to transfer.
        /// </summary>
        protected StickyHeaderDecoration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        /// <summary>
        /// The virtual methods below compare GetType() with ThresholdType and make nonvirtual calls
        /// against this class when the two differ.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (StickyHeaderDecoration); }
        }

        /// <summary>
        /// Shared cache for the ID of the one-argument Java constructor, filled on the first direct
        /// construction.
        /// </summary>
        static IntPtr id_ctor_Lca_ixmenix_widget_recyclerview_decoration_StickyHeaderAdapter_;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/class[@name='StickyHeaderDecoration']/constructor[@name='StickyHeaderDecoration' and count(parameter)=1 and parameter[1][@type='ca.ixmenix.widget.recyclerview.decoration.StickyHeaderAdapter']]"
		static IntPtr id_ctor_Lca_ixmenix_widget_recyclerview_decoration_StickyHeaderAdapter_Z;

		[Register (".ctor", "(Lca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter;)V", "")]
		public unsafe StickyHeaderDecoration (global::CA.Ixmenix.Widget.Recyclerview.Decoration.IStickyHeaderAdapter p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means Java created the object first and is activating this peer.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The handle is set between StartCreateInstance, which allocates the Java object, and
			// FinishCreateInstance, which runs its constructor. The managed peer is therefore
			// already bound if the Java constructor calls back into overridden methods.
			try {
				JValue* __args = stackalloc JValue [1];
				// The adapter is passed by reference; the decoration asks it for header ids and
				// header views while drawing.
				__args [0] = new JValue (p0);
				// A managed subclass gets its own generated Java class, created by signature.
				if (((object) this).GetType () != typeof (StickyHeaderDecoration)) {
					// For a subclass, the class and constructor are found from the managed type
					// and the signature string, so the subclass's own Java class is instantiated
					// rather than StickyHeaderDecoration.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (((object) this).GetType (), "(Lca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// The early return keeps the subclass path from falling through and creating a
					// second Java object.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "(Lca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter;)V", __args);
					return;
				}

				// Direct construction of StickyHeaderDecoration itself uses the cached constructor
				// ID on class_ref.
				if (id_ctor_Lca_ixmenix_widget_recyclerview_decoration_StickyHeaderAdapter_ == IntPtr.Zero)
					id_ctor_Lca_ixmenix_widget_recyclerview_decoration_StickyHeaderAdapter_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lca/ixmenix/widget/recyclerview/decoration/StickyHeaderAdapter;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lca_ixmenix_widget_recyclerview_decoration_StickyHeaderAdapter_, __args),
						JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the adapter argument on the object whose handle
				// was just set.
				JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, class_ref, id_ctor_Lca_ixmenix_widget_recyclerview_decoration_StickyHeaderAdapter_, __args);
			} finally {
			}
		}
	
		/// <summary>
		/// Delegate used when a managed subclass overrides ClearHeaderCache and Java calls
		/// clearHeaderCache on that instance.
		/// </summary>
		static Delegate? cb_clearHeaderCache;
		static Delegate GetClearHeaderCacheHandler ()
		{
			if (cb_clearHeaderCache == null)
				cb_clearHeaderCache = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearHeaderCache);
			return cb_clearHeaderCache;
		}

		/// <summary>
		/// Routes Java's call to the C# ClearHeaderCache, so a managed override runs even when the
		/// Java library makes the call.
		/// </summary>
		static void n_ClearHeaderCache (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.StickyHeaderDecoration>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ClearHeaderCache ();
		}

		/// <summary>
		/// The ID is cached for the virtual path only; the subclass path looks it up on every call.
		/// </summary>
		static IntPtr id_clearHeaderCache;
		[Register ("clearHeaderCache", "()V", "GetClearHeaderCacheHandler")]
		public virtual void ClearHeaderCache ()
		{
			if (id_clearHeaderCache == IntPtr.Zero)
				id_clearHeaderCache = JNIEnv.GetMethodID (class_ref, "clearHeaderCache", "()V");
			// An exact StickyHeaderDecoration takes a normal virtual call. For a managed subclass,
			// the nonvirtual call against ThresholdClass runs the Java library's own
			// implementation. A virtual call would dispatch back into the managed override, so an
			// override calling base would recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clearHeaderCache);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearHeaderCache", "()V"));
		}

		/// <summary>
		/// Delegate for Java calls to findHeaderViewUnder on managed subclasses.
		/// </summary>
		static Delegate? cb_findHeaderViewUnder_FF;
		static Delegate GetFindHeaderViewUnder_FFHandler ()
		{
			if (cb_findHeaderViewUnder_FF == null)
				cb_findHeaderViewUnder_FF = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, float, IntPtr>) n_FindHeaderViewUnder_FF);
			return cb_findHeaderViewUnder_FF;
		}

		/// <summary>
		/// Gives the managed override's view to Java as a new local reference, which becomes the
		/// method's return value. The two floats pass through unchanged.
		/// </summary>
		static IntPtr n_FindHeaderViewUnder_FF (IntPtr jnienv, IntPtr native__this, float p0, float p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::CA.Ixmenix.Widget.Recyclerview.Decoration.StickyHeaderDecoration>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.FindHeaderViewUnder (p0, p1));
		}

		/// <summary>
		/// Method ID for findHeaderViewUnder, with signature (FF)Landroid/view/View;: two floats
		/// in, a View out.
		/// </summary>
		static IntPtr id_findHeaderViewUnder_FF;
		// Metadata.xml XPath method reference: path="/api/package[@name='ca.ixmenix.widget.recyclerview.decoration']/class[@name='StickyHeaderDecoration']/method[@name='findHeaderViewUnder' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("findHeaderViewUnder", "(FF)Landroid/view/View;", "GetFindHeaderViewUnder_FFHandler")]
		public virtual unsafe global::Android.Views.View FindHeaderViewUnder (float p0, float p1)
		{
			// Resolves the ID once for the virtual path; the nonvirtual branch below repeats the
			// lookup against ThresholdClass on each call.
			if (id_findHeaderViewUnder_FF == IntPtr.Zero)
				id_findHeaderViewUnder_FF = JNIEnv.GetMethodID (class_ref, "findHeaderViewUnder", "(FF)Landroid/view/View;");
			try {
				// Two slots hold p0 and p1 in argument order; swapping them would pass the
				// coordinates to Java in the wrong positions.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);

				// Same virtual/nonvirtual choice as ClearHeaderCache. The returned local reference
				// is handed to the wrapper; no header under the point gives null.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod (Handle, id_findHeaderViewUnder_FF, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "findHeaderViewUnder", "(FF)Landroid/view/View;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}

namespace Java.Interop {
	/// <summary>
	/// Holds the type-mapping hooks used by Java.Interop's TypeManager.
	/// </summary>
	internal class __TypeRegistrations {
		/// <summary>
		/// Passes two empty arrays, so this assembly adds no package names and no converters to the
		/// TypeManager.
		/// </summary>
		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
				new string[] {},
				new global::System.Converter<string, global::System.Type>[] {}
			);
		}

		/// <summary>
		/// Looks javaType up in mappings and loads the managed type named by the result. It returns
		/// null when there is no mapping, and Type.GetType also gives null when the named type
		/// cannot be loaded.
		/// </summary>
		static global::System.Type? Lookup (string[] mappings, string javaType)
		{
			var type = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			// A missing mapping stops here, before Type.GetType is called with a null name.
			if (type == null)
				return null;
			return global::System.Type.GetType (type);
		}
	}
}
