/*
 * Messenger payload for appending several colored text items at once; it carries the collection as
 * given and a flag telling receivers whether to auto-scroll afterwards.
 */
using Application.Core.Models;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class AppendCollectionOfTextMessage : MvxMessage
    {
        public ICollection<ColoredText> ColoredTextCollection { get; }
        public bool IsAutoScrolling { get; }
        public AppendCollectionOfTextMessage(object sender, ICollection<ColoredText> coloredTextCollection, bool isAutoScrolling) : base(sender)
        {
            ColoredTextCollection = coloredTextCollection;
            IsAutoScrolling = isAutoScrolling;
        }
    }
}
