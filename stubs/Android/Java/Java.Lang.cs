// Stand-in for Android (host): Java.Lang types the app and the bindings use, as plain managed classes.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    /// <summary>
    /// Java.Lang types as plain managed classes: Object keeps only a handle number, String and
    /// StringBuilder wrap .NET strings, and Throwable derives from System.Exception.
    /// </summary>
    public interface ICharSequence : IJavaObject, System.Collections.Generic.IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public partial class Object : IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>
        /// No Java instance is created, so Handle stays zero, unlike Xamarin's Java.Lang.Object,
        /// which makes one through JNI.
        /// </summary>
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => typeof(Object);

        public bool IsDisposed { get; private set; }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            // This always returns null in this stub, whereas Xamarin's GetObject returns the
            // managed wrapper for the handle.
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return null;
        }

        public void Dispose()
        {
            Dispose(true);
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This is empty here, so no JNI reference is released, unlike Xamarin's Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new Integer(value);
        public static explicit operator int(Object value) => ((Integer)value).Value;
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public int Length() => _value.Length;
        public char CharAt(int index) => _value[index];
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));
        public override string ToString() => _value;
        public override bool Equals(object obj) => obj is String other && other._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public System.Collections.Generic.IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder _builder = new System.Text.StringBuilder();

        public StringBuilder()
        {
        }

        public StringBuilder(string value)
        {
            _builder.Append(value);
        }

        public StringBuilder Append(string value)
        {
            _builder.Append(value);
            return this;
        }

        public StringBuilder Append(char value)
        {
            _builder.Append(value);
            return this;
        }

        public StringBuilder Append(ICharSequence value)
        {
            _builder.Append(value?.ToString());
            return this;
        }

        public int Length() => _builder.Length;
        public char CharAt(int index) => _builder[index];
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_builder.ToString(start, end - start));
        public override string ToString() => _builder.ToString();
        public System.Collections.Generic.IEnumerator<char> GetEnumerator() => _builder.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Integer : Object
    {
        public Integer(int value)
        {
            Value = value;
        }

        public int Value { get; }

        public override string ToString() => Value.ToString();
        public override bool Equals(object obj) => obj is Integer other && other.Value == Value;
        public override int GetHashCode() => Value;
    }

    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        public Throwable()
        {
        }

        public Throwable(string message)
            : base(message)
        {
        }

        public Throwable(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public IntPtr Handle => IntPtr.Zero;
        public JniObjectReference PeerReference => default;
        public virtual JniPeerMembers JniPeerMembers => null;
        public string LocalizedMessage => Message;
        public virtual void PrintStackTrace() => Console.Error.WriteLine(ToString());
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception innerException) : base(message, innerException) { }
    }

    public class IllegalStateException : Exception
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public static class JavaSystem
    {
        public static void Exit(int status) => Environment.Exit(status);
    }

}
