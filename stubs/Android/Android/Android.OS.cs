// Stand-in for Android (host): Android.OS, Android.Util, Android.Preferences, Android.Provider, Android.Database,
// Android.Net. Plain holders of what they are given.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>API level the stand-in reports (env var ANDROID_STUB_SDK_INT, default 29).</summary>
            public static BuildVersionCodes SdkInt =>
                int.TryParse(Environment.GetEnvironmentVariable("ANDROID_STUB_SDK_INT"), out var sdk) ? (BuildVersionCodes)sdk : BuildVersionCodes.Q;
        }
    }

    public interface IParcelable : IJavaObject
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    /// <summary>Saved state; nothing in the app reads or writes it, so it carries nothing.</summary>
    public class Bundle : Java.Lang.Object
    {
    }

    public class Vibrator : Java.Lang.Object
    {
        /// <summary>Vibrations asked for, in order (the stand-in has no motor).</summary>
        public List<long[]> Vibrations { get; } = new List<long[]>();

        /// <summary>
        /// Always false here, whatever the host has. On a device it reports whether vibrator
        /// hardware is present.
        /// </summary>
        public virtual bool HasVibrator => false;

        public virtual void Vibrate(long milliseconds) => Vibrations.Add(new[] { milliseconds });

        /// <summary>
        /// The repeat index is dropped. Only the pattern is recorded, so a repeating pattern is
        /// logged once and never loops.
        /// </summary>
        public virtual void Vibrate(long[] pattern, int repeat) => Vibrations.Add(pattern);

        public virtual void Vibrate(VibrationEffect vibe) => Vibrations.Add(vibe.Timings);

        public virtual void Cancel()
        {
        }
    }

    public class VibrationEffect : Java.Lang.Object
    {
        private VibrationEffect(long[] timings, int repeat)
        {
            Timings = timings;
            Repeat = repeat;
        }

        public long[] Timings { get; }
        public int Repeat { get; }

        public static VibrationEffect CreateWaveform(long[] timings, int repeat) => new VibrationEffect(timings, repeat);

        /// <summary>
        /// The amplitude is ignored and nothing is checked. Android throws IllegalArgumentException
        /// for a duration that is not positive or an amplitude outside 1..255 other than
        /// DEFAULT_AMPLITUDE.
        /// </summary>
        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) => new VibrationEffect(new[] { milliseconds }, -1);
    }

    public sealed class StrictMode : Java.Lang.Object
    {
        public static VmPolicy CurrentVmPolicy { get; private set; }

        public static void SetVmPolicy(VmPolicy policy) => CurrentVmPolicy = policy;

        public sealed class VmPolicy : Java.Lang.Object
        {
            public static VmPolicy Lax { get; } = new VmPolicy();

            public sealed class Builder : Java.Lang.Object
            {
                public Builder()
                {
                }

                /// <summary>
                /// The base policy is ignored, so Build gives a fresh policy that carries none of
                /// its settings.
                /// </summary>
                public Builder(VmPolicy @base)
                {
                }

                public VmPolicy Build() => new VmPolicy();
            }
        }
    }

}

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
    }

    public class TypedValue : Java.Lang.Object
    {
        public int ResourceId { get; set; }
        public int Data { get; set; }
        public int Type { get; set; }
    }


}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}

namespace Android.Provider
{
    /// <summary>Placeholder: imported by the app (using static ...CommonDataKinds), nothing in it is used.</summary>
    public sealed class ContactsContract
    {
        public sealed class CommonDataKinds
        {
        }
    }

    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name";
        public const string Size = "_size";
    }

}

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        long GetLong(int columnIndex);
        int GetInt(int columnIndex);
        void Close();
    }

    /// <summary>A cursor over rows held in memory (the content resolver of the stand-in returns one).</summary>
    public class RowCursor : Java.Lang.Object, ICursor
    {
        private readonly string[] _columns;
        private readonly List<string[]> _rows = new List<string[]>();
        private int _position = -1;

        public RowCursor(string[] columns, params string[][] rows)
        {
            _columns = columns;
            _rows.AddRange(rows);
        }

        public int Count => _rows.Count;

        public bool MoveToFirst()
        {
            _position = 0;
            return _rows.Count > 0;
        }

        public bool MoveToNext()
        {
            _position++;
            return _position < _rows.Count;
        }

        public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);
        public string GetString(int columnIndex) => _rows[_position][columnIndex];
        public long GetLong(int columnIndex) => long.Parse(GetString(columnIndex), System.Globalization.CultureInfo.InvariantCulture);
        public int GetInt(int columnIndex) => int.Parse(GetString(columnIndex), System.Globalization.CultureInfo.InvariantCulture);
        public void Close() { }
    }

}

namespace Android.Net
{
    /// <summary>A URI; file URIs (file://, or a plain path) map to paths of this machine.</summary>
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly System.Uri _uri;
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
            System.Uri.TryCreate(text, UriKind.Absolute, out _uri);
        }

        public string Scheme => _uri?.Scheme ?? "file";
        public string Path => _uri == null ? _text : (_uri.IsFile ? _uri.LocalPath : System.Uri.UnescapeDataString(_uri.AbsolutePath));
        public string LastPathSegment => System.IO.Path.GetFileName(Path);
        public string Host => _uri?.Host;

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public override string ToString() => _text;
        public override bool Equals(object obj) => obj is Uri other && other._text == _text;
        public override int GetHashCode() => _text?.GetHashCode() ?? 0;
    }
}

namespace Android.Net.Sip
{
    /// <summary>Placeholder: the namespace is imported by the app, nothing in it is used.</summary>
    public class SipManager : Java.Lang.Object
    {
    }
}

namespace Android.Media
{
    /// <summary>Placeholder: the namespace is imported by the app, nothing in it is used.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
    }
}

namespace Android.Animation
{
    /// <summary>Placeholder: the namespace is imported by the app, nothing in it is used.</summary>
    public class Animator : Java.Lang.Object
    {
    }
}
