/*
 * Links an Aspose PST FolderInfo to a type string, a WinForms TreeNode, a full path and a list of
 * message headers for that folder. The properties are plain field accessors that only store and
 * return values. Because the list is not created here, the caller must assign MessageHeaderList
 * before adding headers to it.
 */
using Aspose.Email.Storage.Pst;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GardaBex
{
    public class clsFolderList
    {
        /// <summary>
        /// Holds the Aspose folder object as given; this class reads no data from it and does not
        /// dispose it.
        /// </summary>
        private FolderInfo _folderInfo;

        private string _type;

        private TreeNode _treeNode;

        /// <summary>
        /// Null after construction, because the constructor does not create the list; calling Add
        /// before assigning a list throws NullReferenceException.
        /// </summary>
        private List<clsMessageHeader> _messageHeaderList;

        /// <summary>
        /// Stored independently of folderInfo and TreeNode, so nothing here keeps it in step with
        /// either.
        /// </summary>
        private string _fullPath;

        public FolderInfo folderInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._folderInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._folderInfo = value;
            }
        }

        public string type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._type = value;
            }
        }

        public TreeNode TreeNode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._treeNode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._treeNode = value;
            }
        }

        public List<clsMessageHeader> MessageHeaderList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._messageHeaderList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._messageHeaderList = value;
            }
        }

        public string FullPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._fullPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._fullPath = value;
            }
        }

        /// <summary>
        /// Sets no field, so every reference starts as null until a caller fills it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public clsFolderList()
        {
        }
    }
}
