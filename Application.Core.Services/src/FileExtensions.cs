/*
 * Holds two lookup tables between file suffixes, written with a leading dot, and FileExtension
 * values. Both hold the same seven pairs, so a lookup in one direction can be reversed in the
 * other. Keys use the default case-sensitive string comparer, so ".EMI" is not found.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Application.Core.Models;
using Application.Core.Services.EventsMonitoringService.Utils;

namespace Application.Core.Services {
    public static class FileExtensions {
        /// <summary>
        /// Builds a new dictionary on every read, so a caller doing many lookups can keep the
        /// returned instance.
        /// </summary>
        public static ReadOnlyDictionary<string, FileExtension> StringToType =>
            new ReadOnlyDictionary<string, FileExtension>(new Dictionary<string, FileExtension>
            {
                {".emi", FileExtension.Emi },
                {".cmi", FileExtension.Cmi },
                {".efi", FileExtension.Efi },
                {".efi2", FileExtension.Efi2 },
                {".tmp", FileExtension.Tmp },
                {".elg", FileExtension.Elg },
                {".csv", FileExtension.Csv }
            });

        /// <summary>
        /// Must stay in step with StringToType when a FileExtension value is added.
        /// </summary>
        public static ReadOnlyDictionary<FileExtension, string> TypeToString =>
            new ReadOnlyDictionary<FileExtension, string>(new Dictionary<FileExtension, string>
            {
                {FileExtension.Emi, ".emi"},
                {FileExtension.Cmi, ".cmi"},
                {FileExtension.Efi, ".efi"},
                {FileExtension.Efi2, ".efi2"},
                {FileExtension.Tmp, ".tmp"},
                {FileExtension.Elg, ".elg"},
                {FileExtension.Csv, ".csv"}
            });
    }
}
