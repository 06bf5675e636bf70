/*
 * A list of connection step items, with removal by step object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Utils;

namespace Application.Core.Models
{
    public class ConnectionSteps : List<ConnectionStepItem>
    {
        /// <summary>
        /// Matches by reference, not by value. Two items holding the same step make SingleOrDefault
        /// throw; the catch then leaves the list unchanged, as does no match.
        /// </summary>
        public void Remove(UniversalValue value)
        {
            ConnectionStepItem item = null;
            try
            {
                item = this.SingleOrDefault(i => ReferenceEquals(i.Step, value));
            }
            catch (Exception)
            {
                item = null;
            }
            if (item != null)
                base.Remove(item);
        }
    }
}
