using Application.Core.DataContext;
using Application.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Services
{
    public class SmartTagService : ISmartTagService
    {
        private readonly IDataContext _context;

        public SmartTagService(IDataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns the lowest free slot. When every slot is taken it throws with a resource
        /// message, so callers should check CanAddSmartTag first.
        /// </summary>
        public uint GetFirstIndex()
        {
            var availableIndexes = GetAvialableIndexes();
            if (availableIndexes.Any())
            {
                return (uint)availableIndexes.First();
            }
            throw new System.MissingFieldException(Resource.AllSmartTagsAreOccupied);
        }

        public bool CanAddSmartTag()
        {
            return GetAvialableIndexes().Any();
        }

        public int GetMaxCountSmartTags()
        {
            return _context.ObservableDevice.Counts.SmartTags;
        }

        public int GetCurrentCountSmartTags()
        {
            return _context.ObservableDevice.SmartTags?.Count ?? 0;
        }

        /// <summary>
        /// Free slots are 0 to Counts.SmartTags - 1, minus the ids already in use. Ids outside that
        /// range are ignored, and a null SmartTags collection means no ids are in use, as
        /// GetCurrentCountSmartTags treats it as 0.
        /// </summary>
        private IEnumerable<int> GetAvialableIndexes()
        {
            return Enumerable.Range(0, _context.ObservableDevice.Counts.SmartTags)
                .Except(_context.ObservableDevice.SmartTags?.Select(e => (int)e.Id) ?? Enumerable.Empty<int>());
        }
    }
}
