/*
 * Caps the byte length of an edited text at Max as an Android input filter. On each edit it
 * measures the bytes kept left of the replaced range, the bytes kept right of it, and the bytes of
 * the incoming text. If the sum fits, the edit goes through unchanged. Otherwise the incoming text
 * is cut down to the bytes left over. Byte sizes come from the ToBytes extension, so the limit
 * counts bytes, not characters.
 */
using Android.Text;
using Application.Core.Utils;
using ICharSequence = Java.Lang.ICharSequence;
using String = Java.Lang.String;
using StringBuilder = Java.Lang.StringBuilder;

namespace Android.Text
{
  public class InputFilterByteLengthFilter : Java.Lang.Object, IInputFilter
  {
    public int Max { get; private set; }
    public InputFilterByteLengthFilter(int max)
    {
      Max = max;
    }

    protected InputFilterByteLengthFilter(nint javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
    {
      var existingValue = dest.SubSequence(0, dstart);
      var rightValue = dest.SubSequence(dend, dest.Length());

      var subSequence = source.SubSequence(start, end);
      
      var destKeep = existingValue.ToBytes().Length;
      var rightKeep = rightValue.ToBytes().Length;
      var sourceKeep = subSequence.ToBytes().Length;
      
      // Deletions insert nothing and are always allowed; returning null tells Android to keep the
      // proposed text as is.
      if (sourceKeep == 0)
      {
        return null;
      }
      else if (destKeep + rightKeep + sourceKeep <= Max)
      {
        return null;
      }
      else
      {
        // Bytes still free for the insertion. For example, with Max 10, 4 bytes on the left and 3
        // on the right, 3 bytes may be inserted. A text already over the limit gives a negative
        // value, which is clamped to 0 and rejects the insertion with an empty string.
        var lenDescrPerDevice = Max - destKeep - rightKeep;
        if (lenDescrPerDevice < 0)
          lenDescrPerDevice = 0;
        if (lenDescrPerDevice == 0)
          return new String("");

        StringBuilder repInd = new StringBuilder();
        bool overflow = true;
        int reslen = 0;
        // Keeps the longest prefix that fits: the loop stops at the first character that would
        // overflow, even if later ones are smaller.
        for (int i = 0, l = subSequence.Length; i < l && overflow; i++)
        {
          var add = subSequence.Substring(i, 1);
          var change = add.ToBytes().Length;
          if (reslen + change <= lenDescrPerDevice)
          {
            repInd.Append(add);
            reslen += change;
          }
          else
          {
            overflow = false;
          }
        }
        // Copies the source's spans onto the trimmed text so its styling survives the cut.
        if (source is ISpannable)
        {
          SpannableString sp = new SpannableString(repInd);
          TextUtils.CopySpansFrom((ISpanned)source, start, repInd.Length(), null, sp, 0);
          return sp;
        }
        else
        {
          return repInd;
        }
      }
    }
  }
}
