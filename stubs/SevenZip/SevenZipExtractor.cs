// Stand-in for SevenZipSharp's SevenZip namespace: reads the archive with System.IO.Compression.ZipArchive
// (an OLM file is a ZIP archive); no 7-Zip library is loaded. Entry names are given as 7-Zip gives them on
// Windows: `\`-separated, directories without a trailing separator.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        // The stand-in needs no native library: the path is accepted and ignored.
        public static void SetLibraryPath(string libraryPath)
        {
        }
    }

    public struct ArchiveFileInfo
    {
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly ZipArchive archive;
        private readonly List<ArchiveFileInfo> files = new List<ArchiveFileInfo>();
        private readonly Dictionary<string, ZipArchiveEntry> entries = new Dictionary<string, ZipArchiveEntry>(StringComparer.Ordinal);

        public SevenZipExtractor(string archiveFullName)
        {
            archive = new ZipArchive(new FileStream(archiveFullName, FileMode.Open, FileAccess.Read, FileShare.Read), ZipArchiveMode.Read);
            var directories = new HashSet<string>(StringComparer.Ordinal);
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
                {
                    directories.Add(ToFileName(entry.FullName));
                }
            }
            // Every entry in archive order; a parent folder that has no entry of its own is listed
            // before the first entry inside it, so that the folder tree is whole.
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                string name = ToFileName(entry.FullName);
                bool isDirectory = entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\");
                for (int i = name.IndexOf('\\'); i > 0; i = name.IndexOf('\\', i + 1))
                {
                    string parent = name.Substring(0, i);
                    if (directories.Add(parent))
                    {
                        files.Add(new ArchiveFileInfo { FileName = parent, IsDirectory = true });
                    }
                }
                if (name.Length == 0 || (!isDirectory && entries.ContainsKey(name)))
                {
                    continue;
                }
                files.Add(new ArchiveFileInfo { FileName = name, IsDirectory = isDirectory });
                if (!isDirectory)
                {
                    entries[name] = entry;
                }
            }
        }

        private static string ToFileName(string fullName)
        {
            return fullName.Replace('/', '\\').Trim('\\');
        }

        public ReadOnlyCollection<ArchiveFileInfo> ArchiveFileData
        {
            get { return files.AsReadOnly(); }
        }

        // Writes the bytes of the file entry named fileName (as in ArchiveFileInfo.FileName) into the stream,
        // which stays open. One archive is read from several threads: reads are serialised on it.
        public void ExtractFile(string fileName, Stream stream)
        {
            ZipArchiveEntry entry;
            if (fileName == null || !entries.TryGetValue(fileName, out entry))
            {
                throw new ArgumentOutOfRangeException("fileName", "The archive has no file named " + fileName + ".");
            }
            lock (archive)
            {
                using (Stream input = entry.Open())
                {
                    input.CopyTo(stream);
                }
            }
        }

        // Extracts each named file to directory + its archive path, creating the sub-folders.
        public void ExtractFiles(string directory, params string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                if (fileName == null || !entries.ContainsKey(fileName))
                {
                    throw new ArgumentOutOfRangeException("fileNames", "The archive has no file named " + fileName + ".");
                }
                string target = Path.Combine(directory, fileName.Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using (FileStream output = new FileStream(target, FileMode.Create, FileAccess.Write))
                {
                    ExtractFile(fileName, output);
                }
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
