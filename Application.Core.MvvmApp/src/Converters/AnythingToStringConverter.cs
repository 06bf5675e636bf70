/*
 * Turns any bound value into display text: a list group item shows its group title, null becomes
 * an empty string, and any other value uses its own ToString. Converting back returns the value
 * unchanged.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Application.Core.Resources;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Domain;
using Application.Core.Models;

namespace Application.Core.MvvmApp.Converters
{
    public class AnythingToStringConverter : IMvxValueConverter
    {
        #region IMvxValueConverter impelementation
        #region IMvxValueConverter required members        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The group check comes before ToString so that a group item shows its title and not
            // its type's default text.
            IListGroupItem groupItem = value as IListGroupItem;
            if(groupItem != null)
            {
                return groupItem.GroupTitle;
            }

            return value == null ? string.Empty : value.ToString();            
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
        #endregion
        #endregion
    }
}
