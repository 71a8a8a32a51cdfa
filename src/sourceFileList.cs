/*
 * Describes one opened source file. It holds its path, name and a temp path, plus an open
 * SevenZipSharp extractor and three lists: folder lists and the file and folder entries found in
 * the archive. The properties are plain field accessors, and the constructor creates nothing.
 * Callers therefore must assign the extractor and each list before using them. Nothing here
 * disposes the extractor, so whoever creates it decides when it is released.
 */
using SevenZip;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GardaBex
{
    public class sourceFileList
    {
        private string _filePath;

        private string _fileName;

        /// <summary>
        /// A separate location from FilePath, held as given; this class neither creates nor deletes
        /// anything at it.
        /// </summary>
        private string _tempPath;

        /// <summary>
        /// SevenZipExtractor is IDisposable; this class only stores the reference, so replacing it
        /// through the setter drops the old instance without disposing it.
        /// </summary>
        private SevenZipExtractor _zipfile;

        /// <summary>
        /// Null until assigned; it holds clsFolderList objects, each carrying its own FolderInfo,
        /// TreeNode and header list.
        /// </summary>
        private List<clsFolderList> _folderList;

        /// <summary>
        /// Null until assigned; duplicate entries are not checked for, so the same OLMFileInfo can
        /// be added more than once.
        /// </summary>
        private List<OLMFileInfo> _olmfileInfo;

        /// <summary>
        /// Null until assigned, kept apart from olmfileInfo, so file and folder entries live in two
        /// separate lists.
        /// </summary>
        private List<OLMFolderInfo> _olmfolderInfo;

        public string FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._filePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._filePath = value;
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

        public string tempPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._tempPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._tempPath = value;
            }
        }

        public SevenZipExtractor zipfile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._zipfile;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._zipfile = value;
            }
        }

        public List<clsFolderList> FolderList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._folderList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._folderList = value;
            }
        }

        public List<OLMFileInfo> olmfileInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._olmfileInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._olmfileInfo = value;
            }
        }

        public List<OLMFolderInfo> olmfolderInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._olmfolderInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._olmfolderInfo = value;
            }
        }

        /// <summary>
        /// Creates the object with every string, the extractor and all three lists set to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public sourceFileList()
        {
        }
    }
}
