/*
 * Describes one stored file: its path, name, description, edit time and extension, shared by the
 * configuration, firmware and history-event file types.
 */
using System;
using Application.Core.Models;

namespace VALNOTEC.Config.Two.Android.Models
{
    public abstract class FileBase
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string FileDictionary { get; set; }
        public string Description { get; set; }
        public DateTime EditedTime { get; set; }
        /// <summary>
        /// The "g" pattern is the current culture's short date plus short time.
        /// </summary>
        public string EditedTimeText => EditedTime.ToString("g");
        public FileExtension Extention { get; set; }
    }
}
