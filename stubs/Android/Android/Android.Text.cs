// Stand-in for Android (host): Android.Text (+ .Method, .Style, .Format). Spanned text is its plain string plus
// the spans set on it; input filters work on plain strings.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextFlagCapCharacters = 4096,
        TextFlagNoSuggestions = 524288,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        NumberVariationPassword = 16
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34
    }

    public interface ISpanned : ICharSequence
    {
        IReadOnlyList<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans { get; }
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    public interface IEditable : ISpannable
    {
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(ICharSequence text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string _text;
        private readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> _spans =
            new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public SpannableString(ICharSequence source)
        {
            _text = source?.ToString() ?? string.Empty;
            if (source is ISpanned spanned)
                _spans.AddRange(spanned.Spans);
        }

        public IReadOnlyList<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans => _spans;
        public int Length() => _text.Length;
        public char CharAt(int index) => _text[index];
        /// <summary>
        /// The copy keeps no spans, whereas Android's SpannableString.subSequence carries over the
        /// spans that fall inside the range.
        /// </summary>
        public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(_text.Substring(start, end - start));
        /// <summary>
        /// Setting a span object that is already attached adds a second entry here; Android moves
        /// that span to the new range instead.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add((what, start, end, flags));
        public override string ToString() => _text;
        public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        private readonly System.Text.StringBuilder _builder = new System.Text.StringBuilder();
        private readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> _spans =
            new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public SpannableStringBuilder()
        {
        }

        public SpannableStringBuilder(string text)
        {
            _builder.Append(text);
        }

        public IReadOnlyList<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans => _spans;

        public SpannableStringBuilder Append(string text)
        {
            _builder.Append(text);
            return this;
        }

        public SpannableStringBuilder Append(ICharSequence text)
        {
            var offset = _builder.Length;
            _builder.Append(text?.ToString());
            if (text is ISpanned spanned)
            {
                foreach (var span in spanned.Spans)
                    _spans.Add((span.What, span.Start + offset, span.End + offset, span.Flags));
            }
            return this;
        }

        public int Length() => _builder.Length;
        public char CharAt(int index) => _builder[index];
        /// <summary>
        /// Returns a SpannableString with no spans; Android's SpannableStringBuilder.subSequence
        /// returns a builder that keeps the spans in the range.
        /// </summary>
        public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(_builder.ToString(start, end - start));
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => _spans.Add((what, start, end, flags));
        public override string ToString() => _builder.ToString();
        public IEnumerator<char> GetEnumerator() => _builder.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Keeps at most Max characters (as Android's LengthFilter).</summary>
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0)
                return new Java.Lang.String(string.Empty);
            if (keep >= end - start)
                return null;
            // The cut at start + keep can split a surrogate pair; Android's LengthFilter keeps one
            // character fewer in that case.
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    /// <summary>Turns lower-case letters into capitals (as Android's AllCaps filter).</summary>
    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var text = source.ToString().Substring(start, end - start);
            // The result is a plain string, so the source's spans are lost; Android's AllCaps
            // copies them onto the upper-cased text.
            var upper = text.ToUpperInvariant();
            return upper == text ? null : new Java.Lang.String(upper);
        }
    }

    public static class ICharSequenceExtensions
    {
        public static string SubSequence(this ICharSequence text, int start, int end) => text?.ToString().Substring(start, end - start);
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);

        /// <summary>Copies the spans of source in [start, end) to dest, shifted by destoff.</summary>
        public static void CopySpansFrom(ISpanned source, int start, int end, Type kind, ISpannable dest, int destoff)
        {
            foreach (var span in source.Spans)
            {
                if (span.End <= start || span.Start >= end)
                    continue;
                if (kind != null && !kind.IsInstanceOfType(span.What))
                    continue;
                var spanStart = Math.Max(span.Start, start) - start + destoff;
                var spanEnd = Math.Min(span.End, end) - start + destoff;
                dest.SetSpan(span.What, spanStart, spanEnd, span.Flags);
            }
        }
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod : IJavaObject
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }

    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod();
    }
}

namespace Android.Text.Style
{
    public class CharacterStyle : Java.Lang.Object
    {
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public Color ForegroundColor { get; }
    }

    public class StyleSpan : CharacterStyle
    {
        public StyleSpan(TypefaceStyle style)
        {
            Style = style;
        }

        public TypefaceStyle Style { get; }
    }

    public class UnderlineSpan : CharacterStyle
    {
    }
}

namespace Android.Text.Format
{
    public static class DateFormat
    {
        /// <summary>24-hour clock unless the current culture's short time pattern uses AM/PM.</summary>
        public static bool Is24HourFormat(Context context) =>
            !System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern.Contains("t");
    }
}

namespace Android.Text.Util
{
    [Flags]
    public enum MatchOptions
    {
        WebUrls = 1
    }

    public static class Linkify
    {
        /// <summary>Makes no link spans (text is plain here); tells whether the text holds a web address.</summary>
        public static bool AddLinks(Android.Widget.TextView text, MatchOptions mask) =>
            (mask & MatchOptions.WebUrls) != 0 && text?.Text != null &&
            System.Text.RegularExpressions.Regex.IsMatch(text.Text, @"(https?://|www\.)\S+", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    }
}
