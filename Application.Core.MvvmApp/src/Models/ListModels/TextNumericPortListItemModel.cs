/*
 * A digits-only text row for a port number, with bounds of 0 to 65535 exposed through MinValue and
 * MaxValue.
 */
using System;
using MvvmCross.Plugin.Messenger;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class TextNumericPortListItemModel : TextNumericListItemModel
    {
        public TextNumericPortListItemModel(int maxLength, IMvxMessenger _messenger)
            : base(maxLength)
        {
            ValueRegexAction = Functions.IsOnlyDigits;
            // Invoking ValueRestored publishes an alert snack bar through the given messenger.
            // Assigning the property with = later discards this handler instead of adding to it.
            ValueRestored += () => _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.WrongPortPreviousRestored)));
        }

        public Action ValueRestored { get; set; }

        public int MaxValue { get { return 65535; } }
        
        public int MinValue { get { return 0; } }
    }
}
