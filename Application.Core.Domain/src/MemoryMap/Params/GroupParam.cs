/*
 * Base for parameters that hold a list of child parameters in Items, with the group itself created
 * at index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Utils;

namespace Application.Core.Domain.MemoryMap.Params
{
    public abstract class GroupParam : Param, IEquatable<GroupParam>
    {
        public List<Param> Items { get; set; }

        public GroupParam() : base (0)
        {
            Items = new List<Param>();
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as GroupParam);
        }

        public bool Equals(GroupParam other)
        {
            // base.Equals runs first, so a null other returns false before other.Items is touched.
            return (base.Equals(other) &&
                    this.Items != null && this.Items.DifferenceWith(other.Items).Count() == 0);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
