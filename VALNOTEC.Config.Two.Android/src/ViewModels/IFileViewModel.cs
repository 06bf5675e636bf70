/*
 * View-model contract for opening one file and removing a collection of files.
 */
using System.Collections.Generic;
using VALNOTEC.Config.Two.Android.Models;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    public interface IFileViewModel
    {
        void Open(FileBase file);

        void Remove(ICollection<FileBase> files);
    }
}
