// Stand-in for Android (host): Java.IO and Java.Util over the files of this machine (System.IO).
using System;
using System.IO;

namespace Java.IO
{
    /// <summary>
    /// Java.IO and Java.Util types mapped onto System.IO, Guid and CultureInfo: File wraps a path
    /// string and asks the disk on each call, and the stream classes forward to a System.IO.Stream
    /// they are given.
    /// </summary>
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, System.Exception innerException) : base(message, innerException) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>A path of this machine, with java.io.File's semantics (booleans instead of exceptions).</summary>
    public class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname;
        }

        public File(File parent, string child)
            : this(parent?.Path, child)
        {
        }

        public File(string parent, string child)
        {
            Path = parent == null ? child : System.IO.Path.Combine(parent, child ?? string.Empty);
        }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        /// <summary>
        /// Parent comes from the absolute path, so new File("a").Parent is the current directory
        /// here, whereas java.io.File.getParent gives null for a name with no separator.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public File ParentFile => Parent == null ? null : new File(Parent);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public long Length() => System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0L;

        public bool CreateNewFile()
        {
            if (Exists())
                return false;
            if (!Directory.Exists(Parent))
                throw new IOException("No such file or directory: " + AbsolutePath);
            using (System.IO.File.Create(Path))
            {
            }
            return true;
        }

        /// <summary>Deletes a file or an empty directory.</summary>
        public bool Delete()
        {
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (Directory.Exists(Path) && Directory.GetFileSystemEntries(Path).Length == 0)
            {
                Directory.Delete(Path);
                return true;
            }
            return false;
        }

        public bool Mkdir()
        {
            if (Exists() || !Directory.Exists(Parent))
                return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Mkdirs()
        {
            if (Exists())
                return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public string[] List() => Directory.Exists(Path) ? Array.ConvertAll(Directory.GetFileSystemEntries(Path), System.IO.Path.GetFileName) : null;

        public File[] ListFiles() => Directory.Exists(Path) ? Array.ConvertAll(Directory.GetFileSystemEntries(Path), p => new File(p)) : null;

        public override string ToString() => Path;
    }

    public class InputStream : Java.Lang.Object, IDisposable
    {
        private readonly Stream _stream;

        protected InputStream(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>Reads up to count bytes; -1 at the end of the stream (Java style).</summary>
        public virtual int Read(byte[] buffer, int offset, int count)
        {
            var read = _stream.Read(buffer, offset, count);
            return read == 0 && count > 0 ? -1 : read;
        }

        public virtual int Read(byte[] buffer) => Read(buffer, 0, buffer.Length);

        public virtual int Read()
        {
            return _stream.ReadByte();
        }

        public virtual int Available() => _stream.CanSeek ? (int)(_stream.Length - _stream.Position) : 0;

        public virtual void Close() => _stream.Dispose();
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(File file)
            : base(Open(file))
        {
        }

        public FileInputStream(string name)
            : this(new File(name))
        {
        }

        private static Stream Open(File file)
        {
            if (!System.IO.File.Exists(file.Path))
                throw new FileNotFoundException(file.AbsolutePath + " (No such file or directory)");
            return System.IO.File.OpenRead(file.Path);
        }
    }

    public class OutputStream : Java.Lang.Object
    {
        private readonly Stream _stream;

        protected OutputStream(Stream stream)
        {
            _stream = stream;
        }

        public virtual void Write(byte[] buffer) => Write(buffer, 0, buffer.Length);
        public virtual void Write(byte[] buffer, int offset, int count) => _stream.Write(buffer, offset, count);
        public virtual void Write(int oneByte) => _stream.WriteByte((byte)oneByte);
        public virtual void Flush() => _stream.Flush();
        public virtual void Close() => _stream.Dispose();
        internal Stream BaseStream => _stream;
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(File file)
            : this(file, false)
        {
        }

        /// <summary>
        /// A missing folder or denied access raises the System.IO exception from FileStream here,
        /// not the FileNotFoundException that java.io.FileOutputStream throws.
        /// </summary>
        public FileOutputStream(File file, bool append)
            : base(new FileStream(file.Path, append ? FileMode.Append : FileMode.Create, FileAccess.Write))
        {
        }

        public FileOutputStream(string name)
            : this(new File(name))
        {
        }
    }

    public class ByteArrayOutputStream : OutputStream, IDisposable
    {
        private readonly MemoryStream _memory;

        public ByteArrayOutputStream()
            : this(new MemoryStream())
        {
        }

        private ByteArrayOutputStream(MemoryStream memory)
            : base(memory)
        {
            _memory = memory;
        }

        public int Size() => (int)_memory.Length;
        public byte[] ToByteArray() => _memory.ToArray();
        public override string ToString() => System.Text.Encoding.UTF8.GetString(_memory.ToArray());
    }

    /// <summary>Writes text as UTF-8 to a stream (System.IO.Stream, as the app passes a FileStream).</summary>
    public class OutputStreamWriter : Java.Lang.Object
    {
        private readonly StreamWriter _writer;

        public OutputStreamWriter(Stream stream)
        {
            _writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false));
        }

        public OutputStreamWriter(OutputStream stream)
            : this(stream.BaseStream)
        {
        }

        public void Write(string str) => _writer.Write(str);
        public void Flush() => _writer.Flush();
        public void Close() => _writer.Dispose();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _writer.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private readonly Guid _value;

        private UUID(Guid value)
        {
            _value = value;
        }

        /// <summary>
        /// A malformed string raises FormatException from Guid.Parse here, unlike
        /// java.util.UUID.fromString, which throws IllegalArgumentException.
        /// </summary>
        public static UUID FromString(string name) => new UUID(Guid.Parse(name));
        public static UUID RandomUUID() => new UUID(Guid.NewGuid());

        public override string ToString() => _value.ToString();
        public override bool Equals(object obj) => obj is UUID other && other._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
    }

    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language)
        {
            Language = language?.ToLowerInvariant() ?? string.Empty;
        }

        /// <summary>The default locale: the current culture of this machine.</summary>
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);

        public string Language { get; }

        public override string ToString() => Language;
    }
}
