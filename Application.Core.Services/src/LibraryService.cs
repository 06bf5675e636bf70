/*
 * Implements ILibraryService with only an empty public constructor and no members of its own.
 */
using System.Dynamic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Localization;
using Application.Core.Services.EventsMonitoringService.Utils;
using Application.Core.Utils;

namespace Application.Core.Services {
    public class LibraryService : ILibraryService {
        public LibraryService() { }
    }
}
