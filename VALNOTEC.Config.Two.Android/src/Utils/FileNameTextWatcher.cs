/*
 * Filters special characters out of a file-name EditText as the user types, using
 * RemoveSpecialCharacters, and keeps the cursor where the user was typing.
 */
using System;
using Android.Text;
using Android.Widget;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public class FileNameTextWatcher : Java.Lang.Object, ITextWatcher
    {
        private readonly EditText _editText;

        public FileNameTextWatcher(EditText editText)
        {
            _editText = editText;
        }

        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        public void OnTextChanged(Java.Lang.ICharSequence sequence, int start, int before, int count)
        {
            var sequenceString = sequence.ToString();
            var sequenceFormated = Application.Core.Utils.Functions.RemoveSpecialCharacters(sequenceString);

            // SetText fires OnTextChanged again, but the text is already filtered then, so this
            // check stops the loop after one pass.
            if (sequenceString != sequenceFormated)
            {
                // Replacing the text moves the cursor, so it is put back after the filtered input.
                var cursorEnd = Math.Min(start + count, sequenceString.Length);
                // The cursor goes after the filtered prefix. If RemoveSpecialCharacters drops "/",
                // then typing "/" into "ab|c" gives start 2 and count 1, so cursorEnd is 3. The
                // prefix "ab/" filters to "ab", and the cursor lands at 2 in "abc".
                var cursorFormated = Application.Core.Utils.Functions.RemoveSpecialCharacters(sequenceString.Substring(0, cursorEnd)).Length;
                _editText.SetText(sequenceFormated, TextView.BufferType.Editable);
                _editText.SetSelection(Math.Min(cursorFormated, sequenceFormated.Length));
            }
        }
    }
}
