// Stand-in for DevExpress.XtraGrid views and columns: GridView fills its GridControl's DataGridView
// with one row per DataSource item and one column per visible GridColumn (FieldName, Caption, display
// format, image-combo editor). A row handle is the item's index in the DataSource. CustomDrawCell is
// raised as each cell is formatted; its Appearance.Font is used for the cell.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class GridColumn : Component
    {
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();

        // The text the column shows for a value.
        internal string TextOf(object value)
        {
            RepositoryItemImageComboBox combo = ColumnEdit as RepositoryItemImageComboBox;
            ImageComboBoxItem item = combo == null ? null : combo.Items.FirstOrDefault(i => DataMember.Same(i.Value, value));
            return item != null ? item.Description : DisplayFormat.Format(value);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        internal abstract void Attach(GridControl control);

        internal abstract void Fill();

        public void BeginInit() { }
        public void EndInit() { Fill(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public class GridOptionsBehavior { public bool Editable { get; set; } = true; }
    public class GridOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; }
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class GridView : BaseView
    {
        private GridControl gridControl;
        private List<object> rows = new List<object>();

        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public ImageList Images { get; set; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event EventHandler DoubleClick;

        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                gridControl = value;
                if (value != null && value.MainView == null) value.MainView = this;
            }
        }

        private DataGridView Grid { get { return gridControl == null ? null : gridControl.Grid; } }

        internal override void Attach(GridControl control)
        {
            if (gridControl == control && Grid.Tag == this) return;
            gridControl = control;
            Grid.Tag = this;
            Grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DoubleClick?.Invoke(this, EventArgs.Empty); };
            Grid.CellFormatting += OnCellFormatting;
            Grid.CellPainting += OnCellPainting;
            Fill();
        }

        // Rebuilds the columns and rows from the columns and the control's DataSource.
        internal override void Fill()
        {
            DataGridView grid = Grid;
            if (grid == null) return;
            grid.Rows.Clear();
            grid.Columns.Clear();
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            foreach (GridColumn column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex))
            {
                DataGridViewTextBoxColumn shown = new DataGridViewTextBoxColumn();
                shown.HeaderText = column.Caption ?? column.FieldName;
                shown.Tag = column;
                if (column.Width > 0) shown.Width = column.Width;
                grid.Columns.Add(shown);
            }
            rows = DataMember.Rows(gridControl.DataSource);
            for (int handle = 0; handle < rows.Count; handle++)
            {
                int index = grid.Rows.Add(CellTexts(handle));
                grid.Rows[index].Tag = handle;
            }
        }

        private object[] CellTexts(int handle)
        {
            return Grid.Columns.Cast<DataGridViewColumn>()
                .Select(c => (object)((GridColumn)c.Tag).TextOf(DataMember.Get(rows[handle], ((GridColumn)c.Tag).FieldName)))
                .ToArray();
        }

        private DataGridViewRow RowOf(int handle)
        {
            return Grid == null ? null : Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (int)r.Tag == handle);
        }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        // The handle of the row shown at this position.
        public int GetRowHandle(int visibleIndex)
        {
            return Grid != null && visibleIndex >= 0 && visibleIndex < Grid.Rows.Count ? (int)Grid.Rows[visibleIndex].Tag : -1;
        }

        public int[] GetSelectedRows()
        {
            if (Grid == null) return new int[0];
            return Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => (int)r.Tag).OrderBy(h => h).ToArray();
        }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        // Shows the row's item again (after the code changed it).
        public void RefreshRow(int rowHandle)
        {
            DataGridViewRow row = RowOf(rowHandle);
            if (row == null) return;
            row.SetValues(CellTexts(rowHandle));
            Grid.InvalidateRow(row.Index);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || CustomDrawCell == null) return;
            Font font = e.CellStyle.Font ?? Grid.Font;
            AppearanceObject appearance = new AppearanceObject();
            appearance.Font = font;
            CustomDrawCell(this, new RowCellCustomDrawEventArgs((int)Grid.Rows[e.RowIndex].Tag, (GridColumn)Grid.Columns[e.ColumnIndex].Tag, appearance));
            if (appearance.Font != font) e.CellStyle.Font = appearance.Font;
        }

        // An image-combo column draws the item's icon before its text.
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            GridColumn column = (GridColumn)Grid.Columns[e.ColumnIndex].Tag;
            RepositoryItemImageComboBox combo = column.ColumnEdit as RepositoryItemImageComboBox;
            if (combo == null || combo.SmallImages == null) return;
            object value = DataMember.Get(rows[(int)Grid.Rows[e.RowIndex].Tag], column.FieldName);
            ImageComboBoxItem item = combo.Items.FirstOrDefault(i => DataMember.Same(i.Value, value));
            if (item == null || item.ImageIndex < 0 || item.ImageIndex >= combo.SmallImages.Images.Count) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            Image image = combo.SmallImages.Images[item.ImageIndex];
            Rectangle cell = e.CellBounds;
            e.Graphics.DrawImage(image, cell.X + 2, cell.Y + (cell.Height - image.Height) / 2, image.Width, image.Height);
            Rectangle textBounds = new Rectangle(cell.X + image.Width + 4, cell.Y, Math.Max(0, cell.Width - image.Width - 4), cell.Height);
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, textBounds,
                selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.Handled = true;
        }
    }
}
