/*
 * Validation helpers for list-row fields. ValidateFields publishes a ValidateMessage carrying
 * fresh error lists, and the AddIfWrong extensions add an entry for each visible text or password
 * row that fails validation. If anything was collected, ValidateFields logs the messages and shows
 * an alert snackbar. When a navigator was also given and a wrong field exists, it records the
 * first wrong field and its view model in static properties and raises ValidationFailed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using NLog;

namespace Application.Core.MvvmApp.Utils
{
    public static class ValidatorAssistant
    {
        public static event Action ValidationFailed;

        /// <summary>
        /// ValidateFields sets this together with FirstWrongField when a failure has error fields
        /// and a navigator is given.
        /// </summary>
        public static BaseViewModel FirstWrongModel { get; private set; }

        public static ListItemModel FirstWrongField { get; private set; }

        public static void AddIfWrong(this ValidateMessage message, TextListItemModel model, string field, BaseViewModel baseModel = null)
        {
            // Hidden rows are never reported, even when their value does not validate.
            if (!model.Validates && model.IsVisible)
            {
                message.ErrorMessages.Add($"{field} : {model.Text}");
                message.ErrorFields.Add(model, baseModel);
            }
        }

        public static void AddIfWrong(this ValidateMessage message, PasswordTextListItemModel model, string field, BaseViewModel baseModel = null)
        {
            if (!model.Validates && model.IsVisible)
            {
                message.ErrorMessages.Add($"{field} : {model.Text}");
                message.ErrorFields.Add(model, baseModel);
            }
        }

        public static bool FieldValidates(this PasswordTextListItemModel model)
        {
            // A hidden field always passes.
            return !model.IsVisible || model.Validates;
        }

        public static bool FieldValidates(this TextListItemModel model)
        {
            return !model.IsVisible || model.Validates;
        }


        /// <summary>
        /// Rows that are neither text nor password rows are skipped, and a call with no arguments
        /// returns true. The &amp;= checks every field instead of stopping at the first failure.
        /// </summary>
        public static bool AllFieldsValidates(params ListItemModel[] fields)
        {
            var result = true;
            foreach (var field in fields)
            {
                
                if (field is TextListItemModel t)
                {
                    result &= FieldValidates(t);
                }
                else if (field is PasswordTextListItemModel pt)
                {
                    result &= FieldValidates(pt);
                }
            }
            return result;
        }


        public static bool ValidateFields(
            object sender,
            IMvxMessenger messenger,
            IMvxNavigationService navigator)
        {
            FirstWrongModel = null;
            var errorMessages = new List<string>();
            var errorFields = new Dictionary<ListItemModel, BaseViewModel>();
            messenger.Publish(new ValidateMessage(sender, errorMessages, errorFields));

            // The outcome comes from the two lists as they stand after publishing.
            if (errorMessages.Count + errorFields.Count == 0)
                return true;

            var logMessage = new StringBuilder();
            foreach (var msg in errorMessages)
            {
                // Example: the message 'Name : x' becomes '*  Name : x ' followed by a newline,
                // because Join puts a space between each part.
                logMessage.Append(string.Join(" ", "* ", msg, Environment.NewLine));
            }
            LogManager.GetCurrentClassLogger().Error(logMessage);

            // ValidationFailed needs both a navigator and at least one wrong field. Messages alone
            // still get logged and still show the snackbar.
            if (navigator != null && errorFields.Count > 0)
            {
                var model = errorFields.Values.First();
                var field = errorFields.Keys.First();
                FirstWrongModel = model;
                FirstWrongField = field;

                ValidationFailed?.Invoke();
            }


            var errorMessageFormat = string.Format(Resource.ValidationErrorMessage, errorMessages.Count);

            messenger.Publish(new SnackBarMessage(sender, SnackBarMessageFactory.AlertMessage(errorMessageFormat + "\n" + Resource.ErrorFieldSelected)));

            return false;
        }

      
    }
}
