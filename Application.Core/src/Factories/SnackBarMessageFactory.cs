/*
 * Builds snack bar messages for alert, warning and success states. Each one sets the text and
 * pairs it with a fixed icon name and colour.
 */
using Application.Core.Models;

namespace Application.Core.Factories
{
   public static class SnackBarMessageFactory
   {
      public static SnackBarMessageModel AlertMessage(string message)
      {
         return new SnackBarMessageModel
         {
            Message = message,
            IconForeground = "#f45c41",
            IconName = "AlertCircle"
         };
      }

      /// <summary>
      /// Uses the same icon as AlertMessage, so only the colour tells a warning from an alert.
      /// </summary>
      public static SnackBarMessageModel WarringMessage(string message)
      {
         return new SnackBarMessageModel
         {
            Message = message,
            IconForeground = "#FFA500",
            IconName = "AlertCircle"
         };
      }

      public static SnackBarMessageModel CorrectMessage(string message)
      {
         return new SnackBarMessageModel
         {
            Message = message,
            IconForeground = "#68f442",
            IconName = "CheckboxMarkedCircle"
         };
      }
   }
}
