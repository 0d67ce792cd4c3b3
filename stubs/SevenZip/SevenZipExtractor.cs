// Stand-in for the outside 7-Zip wrapper library (built as OdpService.dll): only the members that
// FormMain calls, with the decoding handed to SharpCompress instead of the native odp64.dll.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;
using SharpCompress.Readers;

namespace SevenZip
{
    public static class SevenZipBase
    {
        private static string libraryPath;

        /// <summary>
        /// Keeps the path of the native library; the stand-in decodes without it.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
            SevenZipBase.libraryPath = libraryPath;
        }
    }

    /// <summary>
    /// Only the name and directory flag are carried; SevenZipSharp's ArchiveFileInfo also holds the
    /// entry's size, times, CRC, attributes and encryption flag.
    /// </summary>
    public struct ArchiveFileInfo
    {
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(byte percentDelta)
        {
            PercentDelta = percentDelta;
        }

        /// <summary>
        /// Only the change in percent is carried; SevenZipSharp's ProgressEventArgs also has
        /// PercentDone.
        /// </summary>
        public byte PercentDelta { get; private set; }
    }

    public class FileInfoEventArgs : EventArgs
    {
        public FileInfoEventArgs(ArchiveFileInfo fileInfo)
        {
            FileInfo = fileInfo;
        }

        public ArchiveFileInfo FileInfo { get; private set; }
    }

    public class FileOverwriteEventArgs : EventArgs
    {
        public FileOverwriteEventArgs(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Only the name is carried, and ExtractEntry overwrites the file whatever the handlers do;
        /// SevenZipSharp's FileOverwriteEventArgs also has a Cancel flag a handler can set to skip
        /// the file.
        /// </summary>
        public string FileName { get; private set; }
    }

    public sealed class SevenZipExtractor : IDisposable
    {
        private const string OpenReadError = "Invalid archive: open/read error! Is it encrypted and a wrong password was provided?\nIf your archive is an exotic one, it is possible that SevenZipSharp has no signature for its format and thus decided it is TAR by mistake.";
        private readonly string fileName;
        private readonly string password;
        private SevenZipArchive archive;
        private ReadOnlyCollection<string> fileNames;
        private ReadOnlyCollection<ArchiveFileInfo> fileData;
        private SynchronizationContext context;

        public event EventHandler<ProgressEventArgs> Extracting;
        public event EventHandler<FileInfoEventArgs> FileExtractionStarted;
        public event EventHandler<FileInfoEventArgs> FileExtractionFinished;
        public event EventHandler<FileOverwriteEventArgs> FileExists;
        public event EventHandler<EventArgs> ExtractionFinished;

        public SevenZipExtractor(string archiveFullName) : this(archiveFullName, null)
        {
        }

        public SevenZipExtractor(string archiveFullName, string password)
        {
            fileName = archiveFullName;
            this.password = password;
        }

        public uint FilesCount
        {
            get { Open(); return (uint)fileNames.Count; }
        }

        public ReadOnlyCollection<string> ArchiveFileNames
        {
            get { Open(); return fileNames; }
        }

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData
        {
            get { Open(); return fileData; }
        }

        /// <summary>
        /// Opens the archive and reads its entries on first use; a file that is not a readable
        /// archive, or whose names can't be decrypted with the password, gives the wrapper's
        /// open/read error.
        /// </summary>
        private void Open()
        {
            if (archive == null)
            {
                Stream stream = File.OpenRead(fileName);
                try
                {
                    archive = SevenZipArchive.Open(stream, new ReaderOptions { Password = password, LeaveStreamOpen = false });
                    SevenZipArchiveEntry[] entries = archive.Entries.ToArray();
                    fileNames = Array.AsReadOnly(entries.Select(entry => entry.Key).ToArray());
                    fileData = Array.AsReadOnly(entries.Select(entry => ToFileInfo(entry)).ToArray());
                }
                catch (Exception)
                {
                    Dispose();
                    stream.Dispose();
                    // A plain Exception carries the message here, where SevenZipSharp throws its
                    // SevenZipArchiveException.
                    throw new Exception(OpenReadError);
                }
            }
        }

        /// <summary>
        /// Extracts every entry into directory on another thread; the events are raised through
        /// the caller's SynchronizationContext and each waits for its handlers.
        /// </summary>
        public void BeginExtractArchive(string directory)
        {
            Open();
            context = SynchronizationContext.Current;
            new Thread(() => ExtractArchive(directory)) { IsBackground = true }.Start();
        }

        private void ExtractArchive(string directory)
        {
            try
            {
                using (IReader reader = archive.ExtractAllEntries())
                {
                    while (reader.MoveToNextEntry())
                    {
                        ExtractEntry(reader, directory);
                    }
                }
            }
            catch (Exception)
            {
                // A damaged entry or a wrong password ends the run; ExtractionFinished still follows.
            }
            Raise(ExtractionFinished, EventArgs.Empty);
        }

        private void ExtractEntry(IReader reader, string directory)
        {
            IEntry entry = reader.Entry;
            ArchiveFileInfo info = ToFileInfo(entry);
            string path = Path.Combine(directory, entry.Key);
            Raise(FileExtractionStarted, new FileInfoEventArgs(info));
            if (entry.IsDirectory)
            {
                Directory.CreateDirectory(path);
            }
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (File.Exists(path))
                {
                    Raise(FileExists, new FileOverwriteEventArgs(path));
                }
                using (Stream input = reader.OpenEntryStream())
                using (FileStream output = File.Create(path))
                {
                    byte[] buffer = new byte[81920];
                    long written = 0;
                    int percent = 0;
                    int count;
                    while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, count);
                        written += count;
                        int done = (int)(written * 100 / Math.Max(entry.Size, written));
                        if (done > percent)
                        {
                            Raise(Extracting, new ProgressEventArgs((byte)(done - percent)));
                            percent = done;
                        }
                    }
                }
                if (entry.LastModifiedTime.HasValue)
                {
                    File.SetLastWriteTime(path, entry.LastModifiedTime.Value);
                }
            }
            Raise(FileExtractionFinished, new FileInfoEventArgs(info));
        }

        private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler == null)
            {
                return;
            }
            if (context == null)
            {
                handler(this, e);
            }
            else
            {
                context.Send(state => handler(this, e), null);
            }
        }

        private static ArchiveFileInfo ToFileInfo(IEntry entry)
        {
            return new ArchiveFileInfo { FileName = entry.Key, IsDirectory = entry.IsDirectory };
        }

        public void Dispose()
        {
            if (archive != null)
            {
                archive.Dispose();
                archive = null;
            }
        }
    }
}
