/*
 * Answers slot questions about remote controllers on the observed device, all derived from the
 * device's configured maximum and the ids already in use.
 */
using Application.Core.DataContext;
using Application.Core.Domain.RemoteController;
using Application.Core.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Services
{
    public class RemoteControllerService : IRemoteControllerService
    {
        private readonly IDataContext _context;

        public RemoteControllerService(IDataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// With a maximum of 3 and one controller at id 1, the free ids are 0 and 2, so this
        /// returns 0; with no free id it throws MissingFieldException.
        /// </summary>
        public uint GetFirstIndex()
        {
            var avialableIndexes = GetAvialableIndexes();

            if (avialableIndexes.Any())
            {
                return (uint)avialableIndexes.First();
            }

            throw new System.MissingFieldException(Resource.AllRemoteControllersAreOccupied);
        }

        public bool CanAddRemoteController()
        {
            var avialableIndexes = GetAvialableIndexes();

            return avialableIndexes.Any();
        }

        public int GetMaxCountRemotes()
        {
            return _context.ObservableDevice.Counts.RemoteControllers;
        }

        public int GetCurrentCountRemotes()
        {
            // A null controller collection counts as zero here.
            return _context.ObservableDevice.RemoteControllers?.Count ?? 0;
        }

        /// <summary>
        /// Rebuilt from the current device on every call, so results follow additions and removals.
        /// </summary>
        private IEnumerable<int> GetAvialableIndexes()
        {
            return Enumerable.Range(0, _context.ObservableDevice.Counts.RemoteControllers).Except(_context.ObservableDevice.RemoteControllers.Select(e => (int)e.Id));
        }
    }
}
