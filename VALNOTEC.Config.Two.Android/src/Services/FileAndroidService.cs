/*
 * Reads and writes files under the app's private FilesDir. Each path passed in is relative to that
 * directory. Text is loaded by reading the bytes and decoding them as UTF-8. The save methods
 * replace any existing file, while Append adds to the end and creates the file and its folders
 * when missing.
 */
using Java.IO;
using System.IO;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using Application.Core.Services;
using Application.Core.Models;
using File = Java.IO.File;

namespace VALNOTEC.Config.Two.Android.Services
{
    public class FileAndroidService : IFileService
    {
        private readonly IAndroidApplicationContext _androidApplicationContext;

        public FileAndroidService(IAndroidApplicationContext androidApplicationContext)
        {
            _androidApplicationContext = androidApplicationContext;
        }

        public void Append(string filePath, string text)
        {
            var file = new File(_androidApplicationContext.Context.FilesDir, filePath);

            // This takes everything before the last slash. For example, ".../files/logs/a.txt"
            // gives ".../files/logs", which is created if it is missing.
            var path = file.AbsolutePath.Substring(0, file.AbsolutePath.LastIndexOf("/"));

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            if (!file.Exists())
            {
                file.CreateNewFile();
            }

            using (var stream = new FileStream(file.AbsolutePath, FileMode.Append))
            using (var writer = new StreamWriter(stream))
            {
                // StreamWriter writes UTF-8 by default, and disposing it flushes the text to the
                // file.
                writer.Write(text);
            }
        }

        public byte[] LoadBinaryFile(string path)
        {
            byte[] bytes = null;

            var inputStream = new FileInputStream(new File(_androidApplicationContext.Context.FilesDir, path));

            using (var byteBuffer = new ByteArrayOutputStream())
            {
                var buffer = new byte[1024];
                int readCount;
                // Read returns -1 at the end and otherwise the count actually read, so only that
                // many bytes are copied. A 2500-byte file is read in passes of 1024, 1024 and 452.
                while ((readCount = inputStream.Read(buffer, 0, buffer.Length)) != -1)
                {
                    byteBuffer.Write(buffer, 0, readCount);
                }

                bytes = byteBuffer.ToByteArray();
            }

            return bytes;
        }

        public string LoadTextFile(string path)
        {
            return Application.Core.Utils.Converters.ToUTF8String(LoadBinaryFile(path));
        }

        public void SaveTextFile(string path, string data)
        {
            var file = new File(_androidApplicationContext.Context.FilesDir, path);
            // Mkdirs on the file's own path also creates a folder named like the file. The
            // Exists/Delete step that follows removes that empty folder, so CreateNewFile can make
            // the file while the parent folders stay.
            file.Mkdirs();

            if (file.Exists())
            {
                file.Delete();
            }

            file.CreateNewFile();

            // Open suffices because the empty file was just created, so the data is written from
            // the start with nothing left over.
            using (var stream = new FileStream(file.AbsolutePath, FileMode.Open))
            using (var outputStreamWriter = new OutputStreamWriter(stream))
            {
                outputStreamWriter.Write(data);
                outputStreamWriter.Flush();
            }
        }

        public void SaveBinaryFile(string path, byte[] data)
        {
            var file = new File(_androidApplicationContext.Context.FilesDir, path);
            file.Mkdirs();

            if (file.Exists())
            {
                file.Delete();
            }

            file.CreateNewFile();

            // The whole array is written in one call. The stream is then flushed and closed.
            var outputStreamWriter = new FileOutputStream(file);

            outputStreamWriter.Write(data);
            outputStreamWriter.Flush();
            outputStreamWriter.Close();
        }

        /// <summary>
        /// Reads the extension after the last dot, case-insensitively; a path with no extension or
        /// an extension the enum does not name gives Unknown.
        /// </summary>
        public FileExtension GetExtensionFromPath(string path)
        {
            var extension = Path.GetExtension(path)?.TrimStart('.');

            // IsDefined is needed because TryParse also accepts numeric text. For example, a file
            // named "x.5" parses to the value 5 even when no enum member has that value.
            if (string.IsNullOrEmpty(extension) || !System.Enum.TryParse(extension, true, out FileExtension fileExtension) || !System.Enum.IsDefined(typeof(FileExtension), fileExtension))
            {
                return FileExtension.Unknown;
            }

            return fileExtension;
        }
    }
}
