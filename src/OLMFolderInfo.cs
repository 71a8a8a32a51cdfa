/*
 * Pairs a folder entry from a SevenZipSharp archive with a WinForms TreeNode, so a folder found in
 * an archive can be linked to the tree control that shows it. The four properties are plain field
 * accessors with no validation. As a result the object never keeps FolderPath, FolderTreePath and
 * TreeNode in step on its own.
 */
using SevenZip;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GardaBex
{
    public class OLMFolderInfo
    {
        private string _folderPath;

        private ArchiveFileInfo _entry;

        /// <summary>
        /// Held separately from FolderPath, so the path shown in the tree can differ from the
        /// entry's path; callers set each one themselves.
        /// </summary>
        private string _folderTreePath;

        /// <summary>
        /// Holds a reference to the node, not a copy, so later changes to the node's text or
        /// children are visible through this property.
        /// </summary>
        private TreeNode _treeNode;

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

        public string FolderTreePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._folderTreePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._folderTreePath = value;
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

        /// <summary>
        /// Creates an empty object whose strings and TreeNode are null until a caller assigns them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLMFolderInfo()
        {
        }
    }
}
