// Stand-in for ObjectListView (renamed Paravit here): a System.Windows.Forms.ListView that shows model objects.
// Each row is an OLVListItem holding its model; each OLVColumn shows the model's AspectName property or field,
// and the image its ImageGetter gives (an index or a key of SmallImageList; the list draws the cells of the
// other columns that have one). Rows are real ListView items: VirtualMode is only kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Paravit
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public bool FillsFreeSpace { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        /// <summary>
        /// Only a public property or field named exactly AspectName on the model's own type is
        /// read, and a miss gives an empty cell; a dotted name, which ObjectListView follows
        /// through nested objects, finds nothing here.
        /// </summary>
        internal string GetText(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
            {
                return "";
            }
            object value = null;
            PropertyInfo property = rowObject.GetType().GetProperty(AspectName);
            if (property != null)
            {
                value = property.GetValue(rowObject, null);
            }
            else
            {
                FieldInfo field = rowObject.GetType().GetField(AspectName);
                if (field != null)
                {
                    value = field.GetValue(rowObject);
                }
            }
            return value == null ? "" : value.ToString();
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        private readonly List<OLVColumn> allColumns = new List<OLVColumn>();
        private bool selectionChangedPending;

        public event EventHandler SelectionChanged;

        public List<OLVColumn> AllColumns
        {
            get { return allColumns; }
        }

        /// <summary>
        /// These settings are only stored, and nothing in this stub reads them, while
        /// ObjectListView acts on each one: cell editing, header theming and wrapping, selection
        /// colors, copying and sub-item images. Here, sub-item images are drawn whenever a later
        /// column has an ImageGetter, whatever ShowImagesOnSubItems says.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool ShowImagesOnSubItems { get; set; }

        // The stand-in always holds real items; the designer's setting is kept but not passed to ListView.
        public new bool VirtualMode { get; set; }

        public IEnumerable Objects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (OLVListItem item in Items)
                {
                    list.Add(item.RowObject);
                }
                return list;
            }
            set { SetObjects(value); }
        }

        public IList CheckedObjects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (ListViewItem item in CheckedItems)
                {
                    list.Add(((OLVListItem)item).RowObject);
                }
                return list;
            }
        }

        public object SelectedObject
        {
            get { return SelectedItem == null ? null : SelectedItem.RowObject; }
            set { SelectedItem = FindItem(value); }
        }

        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count == 0 ? null : (OLVListItem)SelectedItems[0]; }
            set
            {
                SelectedItems.Clear();
                if (value != null)
                {
                    value.Selected = true;
                    value.Focused = true;
                    value.EnsureVisible();
                }
            }
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count == 0 ? -1 : SelectedIndices[0]; }
            set { SelectedItem = value >= 0 && value < Items.Count ? (OLVListItem)Items[value] : null; }
        }

        /// <summary>
        /// The alwaysCreate argument is ignored and a new ArrayList is always built, whereas
        /// ObjectListView hands back the collection itself when it is already an ArrayList and
        /// alwaysCreate is false.
        /// </summary>
        public static ArrayList EnumerableToArray(IEnumerable collection, bool alwaysCreate)
        {
            ArrayList list = new ArrayList();
            foreach (object modelObject in collection)
            {
                list.Add(modelObject);
            }
            return list;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // The list is filled from worker threads too (as ObjectListView allows): each change runs on the UI thread.
        private bool OnUiThread(MethodInvoker action)
        {
            if (InvokeRequired)
            {
                Invoke(action);
                return false;
            }
            return true;
        }

        public void SetObjects(IEnumerable collection)
        {
            if (!OnUiThread(delegate { SetObjects(collection); }))
            {
                return;
            }
            BeginUpdate();
            Items.Clear();
            AddRows(collection);
            EndUpdate();
        }

        public void AddObject(object modelObject)
        {
            AddObjects(new object[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            if (modelObjects == null || !OnUiThread(delegate { AddObjects(modelObjects); }))
            {
                return;
            }
            BeginUpdate();
            AddRows(modelObjects);
            EndUpdate();
        }

        public void ClearObjects()
        {
            SetObjects(null);
        }

        public void RefreshObject(object modelObject)
        {
            if (!OnUiThread(delegate { RefreshObject(modelObject); }))
            {
                return;
            }
            OLVListItem item = FindItem(modelObject);
            if (item != null)
            {
                FillItem(item);
            }
        }

        public void UncheckObjects(IEnumerable modelObjects)
        {
            foreach (object modelObject in modelObjects)
            {
                OLVListItem item = FindItem(modelObject);
                if (item != null)
                {
                    item.Checked = false;
                }
            }
        }

        private void AddRows(IEnumerable collection)
        {
            if (collection == null)
            {
                return;
            }
            UseOwnerDrawForCellImages();
            foreach (object modelObject in collection)
            {
                OLVListItem item = new OLVListItem(modelObject);
                FillItem(item);
                Items.Add(item);
            }
        }

        private void FillItem(OLVListItem item)
        {
            item.SubItems.Clear();
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : column.GetText(item.RowObject);
                if (i == 0)
                {
                    item.Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
            OLVColumn first = Columns.Count > 0 ? Columns[0] as OLVColumn : null;
            if (first != null && first.ImageGetter != null)
            {
                object image = first.ImageGetter(item.RowObject);
                if (image is int)
                {
                    item.ImageIndex = (int)image;
                }
                else if (image is string)
                {
                    item.ImageKey = (string)image;
                }
            }
        }

        private OLVListItem FindItem(object modelObject)
        {
            foreach (OLVListItem item in Items)
            {
                if (Equals(item.RowObject, modelObject))
                {
                    return item;
                }
            }
            return null;
        }

        // Images of the other columns: such a list draws those cells itself, the rest as ListView does.
        private void UseOwnerDrawForCellImages()
        {
            for (int i = 1; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                if (column != null && column.ImageGetter != null)
                {
                    OwnerDraw = true;
                }
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            OLVColumn column = e.Header as OLVColumn;
            object key = e.ColumnIndex > 0 && column != null && column.ImageGetter != null && SmallImageList != null
                ? column.ImageGetter(((OLVListItem)e.Item).RowObject) : null;
            Image image = null;
            if (key is int && (int)key >= 0 && (int)key < SmallImageList.Images.Count)
            {
                image = SmallImageList.Images[(int)key];
            }
            else if (key is string)
            {
                image = SmallImageList.Images[(string)key];
            }
            if (image == null)
            {
                e.DrawDefault = true;
                return;
            }
            bool selected = e.Item.Selected && (FullRowSelect || e.ColumnIndex == 0);
            using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : e.Item.BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            e.Graphics.DrawImage(image, e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2);
            Rectangle textBounds = new Rectangle(e.Bounds.X + image.Width + 4, e.Bounds.Y, Math.Max(0, e.Bounds.Width - image.Width - 4), e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, textBounds, selected ? SystemColors.HighlightText : e.Item.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        // One SelectionChanged after the ListView's SelectedIndexChanged events of one change.
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!IsHandleCreated)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                return;
            }
            if (!selectionChangedPending)
            {
                selectionChangedPending = true;
                BeginInvoke(new MethodInvoker(delegate
                {
                    selectionChangedPending = false;
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
                }));
            }
        }

        /// <summary>
        /// Only the first column marked FillsFreeSpace takes the free width, and only when more
        /// than 20 pixels are left, whereas ObjectListView shares the free space among every column
        /// so marked.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int others = 0;
            OLVColumn filler = null;
            foreach (ColumnHeader column in Columns)
            {
                OLVColumn olvColumn = column as OLVColumn;
                if (filler == null && olvColumn != null && olvColumn.FillsFreeSpace)
                {
                    filler = olvColumn;
                }
                else
                {
                    others += column.Width;
                }
            }
            if (filler != null && ClientSize.Width - others > 20)
            {
                filler.Width = ClientSize.Width - others;
            }
        }
    }

    /// <summary>
    /// Here it is the same plain list as ObjectListView, while the library's FastObjectListView
    /// runs in virtual mode and keeps its model objects in a fast data source.
    /// </summary>
    public class FastObjectListView : ObjectListView
    {
    }
}
