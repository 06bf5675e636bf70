/*
 * Smart tag that can be assigned to a user, placed in a fixed list group and cloned back to a
 * domain tag through the factory.
 */
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Users;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartTagObservable : UserAssignableDeviceObservable, ISmartTag
    {
        /// <summary>
        /// Group 4, titled from the SmartTag group type's description.
        /// </summary>
        public override Application.Core.Models.ModelGroup Group { get; set; } = new Application.Core.Models.ModelGroup { GroupId = 4, GroupTitle = Application.Core.Utils.Functions.EnumDescriptionToString(ViewModels.GroupType.SmartTag) };

        public SmartTagObservable(ICollection<IUser> users, ISmartTag smartTag) : base(smartTag, users) { }

        public override object Clone()
        {
            return Application.Core.Factories.SmartTagFactory.GetSmartTag(this);
        }
    }
}
