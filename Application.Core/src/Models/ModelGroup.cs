/*
 * A list group with an id, a title and the ids of the groups it uses. Two groups are equal when
 * their GroupId matches, whatever their titles or used ids.
 */
using System.Collections.Generic;
using Application.Core.Domain;

namespace Application.Core.Models
{
    public class ModelGroup : IListGroupItem
    {
        public long GroupId { get; set; }
        public string GroupTitle { get; set; }

        public List<long> UsedGroupIds { get; set; }

        public ModelGroup()
        {
            // GroupId is still 0 at this point, so the list starts as a single 0.
            UsedGroupIds = new List<long> { GroupId };
        }

        public ModelGroup(long groupId, string groupTitle, IEnumerable<long> usedGroups)
        {
            GroupId = groupId;
            GroupTitle = groupTitle;
            // Copies the sequence into a new list; a null sequence throws ArgumentNullException.
            UsedGroupIds = new List<long>(usedGroups);
        }

        public override bool Equals(object obj)
        {
            var group = obj as ModelGroup;
            if (group != null)
                return group.GroupId == GroupId;
            // Here obj is not a ModelGroup, so reference equality can't match and the result is
            // false.
            return base.Equals(obj);
        }

        /// <summary>
        /// Hashes GroupId, matching Equals, so equal groups hash alike in sets or dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return GroupId.GetHashCode();
        }
    }
}
