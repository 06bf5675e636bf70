// Stand-in for Android (host): the Java.Interop surface the generated bindings (002, 011) call. There is no JVM:
// members keep what they are given and return defaults.
using System;

namespace Java.Interop
{
    /// <summary>
    /// Java.Interop types shaped as the bindings need them, with no JVM behind them: JniPeerMembers
    /// bundles a method table and a field table for each Java type name, method calls do nothing,
    /// and field values live in a dictionary.
    /// </summary>
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public bool IsValid => Handle != IntPtr.Zero;
    }

    public sealed class JniType
    {
        public JniType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; } = new JniObjectReference(IntPtr.Zero);
    }

    /// <summary>One JNI argument (a jvalue union), unmanaged so that bindings can stackalloc it.</summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly bool _z;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly sbyte _b;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly char _c;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly short _s;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly int _i;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly long _j;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly float _f;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly double _d;
        [System.Runtime.InteropServices.FieldOffset(0)] private readonly IntPtr _l;

        public JniArgumentValue(bool value) : this() { _z = value; }
        public JniArgumentValue(sbyte value) : this() { _b = value; }
        public JniArgumentValue(char value) : this() { _c = value; }
        public JniArgumentValue(short value) : this() { _s = value; }
        public JniArgumentValue(int value) : this() { _i = value; }
        public JniArgumentValue(long value) : this() { _j = value; }
        public JniArgumentValue(float value) : this() { _f = value; }
        public JniArgumentValue(double value) : this() { _d = value; }
        public JniArgumentValue(IntPtr value) : this() { _l = value; }
        public JniArgumentValue(JniObjectReference value) : this() { _l = value.Handle; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniInstanceFields InstanceFields { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        internal JniInstanceMethods(JniPeerMembers members)
        {
            DeclaringType = members;
        }

        public JniPeerMembers DeclaringType { get; }

        /// <summary>
        /// Every member of this class does nothing and returns default. A created instance
        /// therefore has a zero handle, so IsValid is false. Java.Interop instead calls the Java
        /// method through JNI.
        /// </summary>
        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => default;
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { }
        public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => default;
    }

    public sealed class JniInstanceFields
    {
        /// <summary>
        /// Field values are kept for each member name and peer in this dictionary. A field that was
        /// never set reads as default, where Java.Interop reads the field of the Java object.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<(string, IJavaPeerable), object> _values =
            new System.Collections.Generic.Dictionary<(string, IJavaPeerable), object>();

        internal JniInstanceFields(JniPeerMembers members)
        {
            DeclaringType = members;
        }

        public JniPeerMembers DeclaringType { get; }

        public int GetInt32Value(string encodedMember, IJavaPeerable self) => Get<int>(encodedMember, self);
        public float GetSingleValue(string encodedMember, IJavaPeerable self) => Get<float>(encodedMember, self);
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => Get<bool>(encodedMember, self);
        public long GetInt64Value(string encodedMember, IJavaPeerable self) => Get<long>(encodedMember, self);
        public void SetValue(string encodedMember, IJavaPeerable self, int value) => _values[(encodedMember, self)] = value;
        public void SetValue(string encodedMember, IJavaPeerable self, float value) => _values[(encodedMember, self)] = value;
        public void SetValue(string encodedMember, IJavaPeerable self, bool value) => _values[(encodedMember, self)] = value;
        public void SetValue(string encodedMember, IJavaPeerable self, long value) => _values[(encodedMember, self)] = value;

        private T Get<T>(string encodedMember, IJavaPeerable self)
        {
            return _values.TryGetValue((encodedMember, self), out var value) ? (T)value : default;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters)
        {
            TypeParameters = typeParameters;
        }

        public string[] TypeParameters { get; }
    }

    public static class TypeManager
    {
        /// <summary>
        /// Both arguments are ignored in this stub, and nothing is registered.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            if (mappings == null)
                return null;
            foreach (var mapping in mappings)
            {
                var parts = mapping.Split(':');
                if (parts.Length == 2 && parts[0] == javaType)
                    return parts[1];
            }
            return null;
        }
    }
}
