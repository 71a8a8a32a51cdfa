/*
 * Wires an OLMItemReader to the sample archive for derived test classes: a fresh temp working
 * folder, every non-directory entry as an OLMFileInfo, and the extractor. Load picks a file by the
 * end of its path, and LoadChanged first points the reader at an edited copy. Dispose closes the
 * extractors before deleting the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GardaBex;
using OLMParsing;
using SevenZip;

namespace OLMConverter.Tests
{
    // OLMItemReader on Data/test.olm, fed the way Form1.ReadOLMFile feeds it; shared by the reader's and the Aspose.Email stand-in's tests.
    public abstract class ArchiveReaderTests : IDisposable
    {
        protected readonly string work;
        private static readonly string archive = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");
        private protected readonly SevenZipExtractor zip = new SevenZipExtractor(archive);
        private SevenZipExtractor changedZip;
        private protected readonly OLMItemReader reader = new OLMItemReader();

        protected ArchiveReaderTests(string prefix)
        {
            work = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            List<OLMFileInfo> files = new List<OLMFileInfo>();
            foreach (ArchiveFileInfo entry in zip.ArchiveFileData)
            {
                if (!entry.IsDirectory)
                {
                    files.Add(new OLMFileInfo { FullFilePath = entry.FileName, FileName = Path.GetFileName(entry.FileName), entry = entry });
                }
            }
            reader.WorkingFolder = work;
            reader.Extractor = zip;
            reader.Files = files;
        }

        public void Dispose()
        {
            // changedZip keeps changed.olm inside work open, and on Windows an open file cannot be
            // deleted, hence this order.
            zip.Dispose();
            changedZip?.Dispose();
            Directory.Delete(work, true);
        }

        private protected OLMMessageInfo Load(string fileName)
        {
            ArchiveFileInfo entry = reader.Files.First(f => f.FullFilePath.EndsWith(fileName)).entry;
            return reader.LoadMessage(entry, entry.FileName);
        }

        // Loads fileName from a copy of test.olm in which its text has oldText replaced by newText.
        private protected OLMMessageInfo LoadChanged(string fileName, string oldText, string newText)
        {
            string copy = Path.Combine(work, "changed.olm");
            // Copying without overwrite throws if changed.olm already exists, so LoadChanged can
            // run only once per test instance.
            File.Copy(archive, copy);
            using (ZipArchive changed = ZipFile.Open(copy, ZipArchiveMode.Update))
            {
                ZipArchiveEntry entry = changed.Entries.First(e => e.FullName.EndsWith(fileName));
                string name = entry.FullName, text;
                using (StreamReader input = new StreamReader(entry.Open()))
                {
                    text = input.ReadToEnd();
                }
                // Re-creating the entry replaces its content whole, so a newText shorter than
                // oldText leaves no old bytes behind.
                entry.Delete();
                using (StreamWriter output = new StreamWriter(changed.CreateEntry(name).Open()))
                {
                    output.Write(text.Replace(oldText, newText));
                }
            }
            // The using block has already written the copy, and the reader keeps this extractor,
            // so later Load calls in the same test read the copy too.
            reader.Extractor = changedZip = new SevenZipExtractor(copy);
            return Load(fileName);
        }
    }
}
