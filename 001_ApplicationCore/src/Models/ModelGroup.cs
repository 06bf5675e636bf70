using System.Collections.Generic;
using Application.Core.Domain;

namespace Application.Core.Models
{
    /// <summary>
    /// Group whose equality uses GroupId only.
    /// </summary>
    public class ModelGroup : IListGroupItem
    {
        public long GroupId { get; set; }
        public string GroupTitle { get; set; }

        public List<long> UsedGroupIds { get; set; }

        public ModelGroup()
        {
            // Runs before any initializer sets GroupId, so the list holds 0.
            UsedGroupIds = new List<long> { GroupId };
        }

        public ModelGroup(long groupId, string groupTitle, IEnumerable<long> usedGroups)
        {
            GroupId = groupId;
            GroupTitle = groupTitle;
            UsedGroupIds = new List<long>(usedGroups);
        }

        public override bool Equals(object obj)
        {
            var group = obj as ModelGroup;
            if (group != null)
                return group.GroupId == GroupId;
            return base.Equals(obj);
        }

        /// <summary>
        /// Uses the reference hash while Equals compares GroupId, so equal groups can hash
        /// differently in sets or dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
