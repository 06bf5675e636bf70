/*
 * Static factories build the list item models of the SMS settings page: check boxes, combo boxes,
 * a slider, a time combo box and group headers, each captioned from the localized resources. Every
 * call returns a new model, so a page never shares an item with another page. Choice lists of the
 * enum-based combo boxes are the enum values boxed as objects, so their order follows the enum
 * declaration. The factories set only captions, ranges, defaults and choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Sms;
using Application.Core.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Core.Factories
{
    /// <summary>
    /// Check boxes of the SMS settings page; the page fills their state from the configuration.
    /// </summary>
    public static class CheckableListItemFactory
    {
        public static CheckableListItemModel IsCallBeforeSendingSms() => new CheckableListItemModel { Text = Resource.CallBeforeSendingSms };

        public static CheckableListItemModel IsRemoveUnsentSms() => new CheckableListItemModel { Text = Resource.RemoveUnsentSmsMessagesOnPartitionDisarming };

        public static CheckableListItemModel IsLimits() => new CheckableListItemModel { Text = Resource.Limits };

        public static CheckableListItemModel IsCyclicTestsSentToServer() => new CheckableListItemModel { Text = Resource.TestsSentToServerPeriodically };

        public static CheckableListItemModel IsEventsSentToServer() => new CheckableListItemModel { Text = Resource.EventsSentToServer };

        public static CheckableListItemModel IsEventsSentToUser() => new CheckableListItemModel { Text = Resource.EventsSentToUser };

        public static CheckableListItemModel IsAnswersForSMSCommands() => new CheckableListItemModel { Text = Resource.AnswersForSMSCommands };
    }

    /// <summary>
    /// Combo boxes of the SMS settings page. The period boxes offer every SmsPeriodType, the value
    /// the page compares with the stored period.
    /// </summary>
    public static class ComboBoxListItemFactory
    {
        /// <summary>
        /// Which restriction kinds the box offers.
        /// </summary>
        public enum SmsRestrictionKindTypes
        {
            All
        }

        public static ComboBoxListItemModel SmsRestrictionKind(SmsRestrictionKindTypes types)
        {
            // The choices are all RestrictionKind values, boxed and in declaration order, so a box
            // item can be compared with the stored kind only after casting it back to
            // RestrictionKind.
            return new ComboBoxListItemModel
            {
                Text = Resource.AcceptSMSCommands,
                ComboBoxItems = Enum.GetValues(typeof(RestrictionKind)).Cast<object>().ToList()
            };
        }

        /// <summary>
        /// These four period boxes differ only in their caption; each goes through Period, so a
        /// change to the period choices applies to all of them.
        /// </summary>
        public static ComboBoxListItemModel TestsSentToServerPeriodically() => Period(Resource.TestsSentToServerPeriodically);

        public static ComboBoxListItemModel EventsSentToServerPeriod() => Period(Resource.EventsSentToServer);

        public static ComboBoxListItemModel EventsSentToUserPeriod() => Period(Resource.EventsSentToUser);

        public static ComboBoxListItemModel AnswersForSMSCommandsPeriod() => Period(Resource.AnswersForSMSCommands);

        /// <summary>
        /// Builds a fresh list on every call, so the four period boxes never share one list and
        /// changing one box's items leaves the others as they are.
        /// </summary>
        private static ComboBoxListItemModel Period(string text)
        {
            return new ComboBoxListItemModel
            {
                Text = text,
                ComboBoxItems = Enum.GetValues(typeof(SmsPeriodType)).Cast<object>().ToList()
            };
        }
    }

    public static class SliderListItemFactory
    {
        /// <summary>
        /// Maximum number of SMS messages sent before the counter resets.
        /// </summary>
        public static SliderListItemModel SmsMaxQuantity()
        {
            // The range 1 to byte.MaxValue (255) keeps the value inside one byte, and a quantity
            // of zero cannot be chosen. The slider starts at the default quantity until the page
            // sets the stored value.
            return new SliderListItemModel
            {
                Text = Resource.MaximumQuantity,
                Min = 1,
                Max = byte.MaxValue,
                Value = TalrolorSmsLimitsMaxQuantity.Default
            };
        }
    }

    public static class ComboBoxTimeItemFactory
    {
        /// <summary>
        /// Time after which the SMS counter resets; the page reads and writes it in minutes.
        /// </summary>
        public static ComboBoxTimeItemModel SmsCounterReset()
        {
            // The presets run from five minutes up to seven days in ascending order, with CUSTOM
            // last for a time outside the presets. CustomValueType marks that custom value as a
            // count of minutes.
            return new ComboBoxTimeItemModel
            {
                Text = Resource.CounterReset,
                CustomValueType = TimeValue.TimeType.MIN,
                ComboBoxItems = new List<object>
                {
                    TimeElement.MIN_5,
                    TimeElement.MIN_10,
                    TimeElement.MIN_15,
                    TimeElement.MIN_30,
                    TimeElement.HOUR_1,
                    TimeElement.HOUR_2,
                    TimeElement.HOUR_6,
                    TimeElement.HOUR_12,
                    TimeElement.DAY_1,
                    TimeElement.DAY_7,
                    TimeElement.CUSTOM
                }
            };
        }
    }

    /// <summary>
    /// Header items that carry only a caption; they hold no value of their own.
    /// </summary>
    public static class GroupListItemFactory
    {
        public static GroupListItemModel Options() => new GroupListItemModel { Text = Resource.SmsSettings };

        public static GroupListItemModel ValidityPeriod() => new GroupListItemModel { Text = Resource.ValidityPeriodOfOutgoingSmsMessages };

        public static GroupListItemModel Limits() => new GroupListItemModel { Text = Resource.Limits };

        public static GroupListItemModel SmsEvents() => new GroupListItemModel { Text = Resource.Events };
    }
}
