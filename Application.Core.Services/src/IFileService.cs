/*
 * Defines file access by path: append text, load or save text and binary content, and map a path
 * to a FileExtension value.
 */
using Application.Core.Models;

namespace Application.Core.Services
{
    public interface IFileService
    {
        void Append(string filePath, string text);
        byte[] LoadBinaryFile(string path);
        string LoadTextFile(string path);
        void SaveTextFile(string path, string data);
        void SaveBinaryFile(string path, byte[] data);
        FileExtension GetExtensionFromPath(string path);
    }
}
