/*
 * Holds the details of one file entry as three strings plus a SevenZipSharp ArchiveFileInfo. Every
 * property is a plain get/set over its backing field with no checks or side effects, so whatever a
 * caller assigns, null included, is stored and returned unchanged.
 */
using SevenZip;
using System.Runtime.CompilerServices;

namespace GardaBex
{
    public class OLMFileInfo
    {
        private string _folderPath;

        private string _fullFilePath;

        private string _fileName;

        /// <summary>
        /// Nothing in this class ties this entry to FullFilePath, FolderPath or FileName, so
        /// callers must keep the four values consistent when they set them.
        /// </summary>
        private ArchiveFileInfo _entry;

        public string FolderPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._folderPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._folderPath = value;
            }
        }

        public string FullFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._fullFilePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._fullFilePath = value;
            }
        }

        public string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._fileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._fileName = value;
            }
        }

        public ArchiveFileInfo entry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entry;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entry = value;
            }
        }

        /// <summary>
        /// Assigns nothing, so the three strings start as null and the entry holds its type's
        /// default value until a caller sets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLMFileInfo()
        {
        }
    }
}
