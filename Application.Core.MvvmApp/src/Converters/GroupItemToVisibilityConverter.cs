/*
 * Decides whether a list group item is shown. A ModelGroup is collapsed when its group id is the
 * smallest in UsedGroupIds. Any other item is collapsed when its group id is 0.
 */
using MvvmCross.Plugin.Visibility;
using System;
using System.Globalization;
using MvvmCross.UI;
using System.Linq;
using Application.Core.Domain;
using Application.Core.Models;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class GroupItemToVisibilityConverter : MvxBaseVisibilityValueConverter<IListGroupItem>
    {
        protected override MvxVisibility Convert(IListGroupItem value, object parameter, CultureInfo culture)
        {
            ModelGroup modelGroup = value as ModelGroup;
            if(modelGroup != null)
            {
                // Example: with UsedGroupIds {2, 5, 7}, the group with id 2 collapses and the
                // groups with ids 5 and 7 show.
                return modelGroup.UsedGroupIds.Min() != value.GroupId ? MvxVisibility.Visible : MvxVisibility.Collapsed;
            }
            else
            {
                return value.GroupId != 0 ? MvxVisibility.Visible : MvxVisibility.Collapsed;
            }            
        }
    }
}
