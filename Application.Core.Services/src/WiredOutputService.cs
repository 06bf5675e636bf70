/*
 * Finds a free wired output number and reports the limit and current count of wired outputs, all
 * read from the device the data context currently holds.
 */
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Resources;

namespace Application.Core.Services
{
    public class WiredOutputService : IWiredOutputService
    {
        private readonly IDataContext _context;

        public WiredOutputService(IDataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The first wired output number not used yet; throws MissingFieldException when every wired output is taken.
        /// </summary>
        public ushort GetFirstIndex()
        {
            var usedIds = _context.ObservableDevice.WiredOutputs.Select(o => (int)o.Id);
            // Candidates run from 0 up to the device limit minus one, so a limit of 4 with ids 0
            // and 2 used yields 1; a limit of 0 leaves nothing free.
            var availableIds = Enumerable.Range(0, GetMaxCountWired()).Except(usedIds);
            if (availableIds.Any())
            {
                return (ushort)availableIds.First();
            }
            throw new System.MissingFieldException(Resource.AllWiredOutputsAreOccupied);
        }

        public int GetMaxCountWired() => _context.ObservableDevice.Counts.WiredOutputs;

        public int GetCurrentCountWired() => _context.ObservableDevice.WiredOutputs.Count;
    }
}
