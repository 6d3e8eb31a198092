// Stand-in for DevExpress.XtraGrid (DevExpress WinForms can't be had here): the grid control is a
// WinForms DataGridView; its views hold the columns and options and lay them onto the control.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class EmbeddedNavigator
    {
        public Padding Margin { get; set; }
    }

    public class ViewCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (var v in views) Add(v);
        }
    }

    /// <summary>Shows the rows of its data source through its main view's columns.</summary>
    public class GridControl : DataGridView
    {
        private BaseView _mainView;
        private object _dataSource;
        private string _dataMember = string.Empty;
        // A list shown with the new-item row is laid out here row by row, as Mono's DataGridView
        // bound to such a list adds its items wrongly; _pushing marks the grid's own changes to it.
        private IBindingList _rows;
        private bool _pushing;

        public GridControl()
        {
            AutoGenerateColumns = false;
        }

        public EmbeddedNavigator EmbeddedNavigator { get; } = new EmbeddedNavigator();
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public BaseView MainView
        {
            get { return _mainView; }
            set
            {
                _mainView = value;
                if (value != null) value.GridControl = this;
                Bind();
            }
        }

        public event EventHandler Load;

        public new object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; Bind(); }
        }

        public new string DataMember
        {
            get { return _dataMember; }
            set { _dataMember = value ?? string.Empty; Bind(); }
        }

        internal GridView View => _mainView as GridView;

        private void Bind()
        {
            var view = View;
            base.DataSource = null;
            if (_rows != null)
            {
                _rows.ListChanged -= RowsChanged;
                Rows.Clear();
            }
            _rows = null;
            if (view == null) return;
            view.DataSource = ResolveList(_dataSource, _dataMember);
            if (view.DataSource != null)
            {
                view.GenerateColumns(ItemProperties(view.DataSource));
            }
            _rows = AllowUserToAddRows ? view.DataSource as IBindingList : null;
            if (_rows != null)
            {
                _rows.ListChanged += RowsChanged;
            }
            RebuildColumns();
            if (_rows != null) return;
            base.DataMember = _dataMember;
            base.DataSource = _dataSource;
        }

        private void RowsChanged(object sender, ListChangedEventArgs e)
        {
            if (!_pushing) FillRows();
        }

        /// <summary>Lays the list's items as rows (the rows of a list shown with the new-item row).</summary>
        private void FillRows()
        {
            _pushing = true;
            Rows.Clear();
            var props = ItemProperties(_rows);
            foreach (var item in _rows)
            {
                Rows.Add(Columns.Cast<DataGridViewColumn>().Select(c => props.Find(c.DataPropertyName, false)?.GetValue(item)).ToArray());
            }
            _pushing = false;
        }

        /// <summary>A typed cell goes to its item; a value typed in the new-item row adds an item.</summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (_rows == null || _pushing || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // A cell of the new-item row shows its value only as the text being typed.
            var cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            var value = cell.IsInEditMode ? cell.EditedFormattedValue : cell.Value;
            var p = ItemProperties(_rows).Find(Columns[e.ColumnIndex].DataPropertyName, false);
            if (p == null || p.IsReadOnly || string.IsNullOrEmpty(value?.ToString())) return;
            _pushing = true;
            try
            {
                while (_rows.Count <= e.RowIndex) _rows.AddNew();
                p.SetValue(_rows[e.RowIndex], Convert.ChangeType(value, p.PropertyType, CultureInfo.CurrentCulture));
            }
            finally
            {
                _pushing = false;
            }
        }

        /// <summary>The list a data source and member stand for (a DataSet table gives its DataView).</summary>
        private static object ResolveList(object source, string member)
        {
            var ds = source as DataSet;
            if (ds != null)
                return member.Length == 0 ? (object)ds.DefaultViewManager : ds.Tables[member].DefaultView;
            var ls = source as IListSource;
            return ls != null ? ls.GetList() : source;
        }

        private static PropertyDescriptorCollection ItemProperties(object list)
        {
            var typed = list as ITypedList;
            if (typed != null) return typed.GetItemProperties(null);
            var indexer = list.GetType().GetProperty("Item", new[] { typeof(int) });
            return TypeDescriptor.GetProperties(indexer != null ? indexer.PropertyType : typeof(object));
        }

        /// <summary>Lays the view's visible columns and options onto the DataGridView.</summary>
        internal void RebuildColumns()
        {
            var view = View;
            if (view == null) return;
            Columns.Clear();
            foreach (var col in view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                var dgvc = new DataGridViewTextBoxColumn
                {
                    Name = string.IsNullOrEmpty(col.Name) ? col.FieldName : col.Name,
                    HeaderText = string.IsNullOrEmpty(col.Caption) ? col.FieldName : col.Caption,
                    DataPropertyName = col.FieldName,
                    Tag = col,
                    SortMode = view.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable
                };
                // FormatType is not read here, so the string applies even under FormatType.None,
                // which in DevExpress leaves the value unformatted.
                dgvc.DefaultCellStyle.Format = col.DisplayFormat.FormatString;
                Columns.Add(dgvc);
            }
            ApplyOptions();
            if (_rows != null) FillRows();
        }

        internal void ApplyOptions()
        {
            var view = View;
            if (view == null) return;
            ReadOnly = view.OptionsBehavior.ReadOnly || !view.OptionsBehavior.Editable;
            AllowUserToAddRows = !ReadOnly && (view.OptionsBehavior.AllowAddRows == DefaultBoolean.True || view.OptionsView.NewItemRowPosition != NewItemRowPosition.None);
            AllowUserToDeleteRows = !ReadOnly && view.OptionsBehavior.AllowDeleteRows != DefaultBoolean.False;
            AllowUserToOrderColumns = view.OptionsCustomization.AllowColumnMoving;
            MultiSelect = view.OptionsSelection.MultiSelect;
            SelectionMode = view.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            foreach (DataGridViewColumn c in Columns)
            {
                c.SortMode = view.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
        }

        internal GridColumn ColumnAt(int index)
        {
            return index >= 0 && index < Columns.Count ? Columns[index].Tag as GridColumn : null;
        }

        internal int IndexOf(GridColumn col)
        {
            foreach (DataGridViewColumn c in Columns)
            {
                if (c.Tag == col) return c.Index;
            }
            return -1;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Load?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _mainView?.RaiseKeyDown(e);
            if (!e.Handled) base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var args = new DXMouseEventArgs(e);
            _mainView?.RaiseMouseDown(args);
            if (!args.Handled) base.OnMouseDown(e);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            var args = new BaseContainerValidateEditorEventArgs(e.FormattedValue);
            View?.RaiseValidatingEditor(args);
            if (!args.Valid)
            {
                e.Cancel = true;
                Rows[e.RowIndex].ErrorText = args.ErrorText;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        private string _caption = string.Empty;
        private string _fieldName = string.Empty;
        private bool _visible;
        private int _visibleIndex = -1;

        public string Name { get; set; }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; Changed(); }
        }

        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; Changed(); }
        }

        public bool Visible
        {
            get { return _visible; }
            // Setting Visible leaves VisibleIndex as it is, so a column shown while at -1 is laid
            // first, unlike DevExpress, which places it after the visible columns.
            set { _visible = value; Changed(); }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            // Only the place changes here, and the column stays hidden until Visible is set,
            // unlike DevExpress, where an index of 0 or more shows the column and -1 hides it.
            set { _visibleIndex = value; Changed(); }
        }

        public Type ColumnType { get; internal set; } = typeof(object);
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridView View { get; internal set; }
        public int ColumnHandle => View == null ? -1 : View.Columns.IndexOf(this);

        /// <summary>Made by the view from the data source, not by the designer.</summary>
        internal bool Generated { get; set; }

        private void Changed()
        {
            View?.GridControl?.RebuildColumns();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView _view;

        internal GridColumnCollection(GridView view)
        {
            _view = view;
        }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (var c in columns) Add(c);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
            _view.GridControl?.RebuildColumns();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            _view.GridControl?.RebuildColumns();
        }

        protected override void ClearItems()
        {
            foreach (var c in this) c.View = null;
            base.ClearItems();
            _view.GridControl?.RebuildColumns();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        public virtual GridControl GridControl { get; set; }

        public event KeyEventHandler KeyDown;
        public event MouseEventHandler MouseDown;

        internal void RaiseKeyDown(KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        internal void RaiseMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Base of the option groups: any change is laid onto the grid at once.</summary>
    public abstract class ViewOptions
    {
        internal GridView View { get; set; }

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            View?.GridControl?.ApplyOptions();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public enum GridMultiSelectMode { RowSelect, CellSelect }

    public class GridOptionsBehavior : ViewOptions
    {
        private DefaultBoolean _allowAddRows, _allowDeleteRows;
        private bool _editable = true, _readOnly;
        public DefaultBoolean AllowAddRows { get => _allowAddRows; set => Set(ref _allowAddRows, value); }
        public DefaultBoolean AllowDeleteRows { get => _allowDeleteRows; set => Set(ref _allowDeleteRows, value); }
        public bool Editable { get => _editable; set => Set(ref _editable, value); }
        public bool ReadOnly { get => _readOnly; set => Set(ref _readOnly, value); }
    }

    public class GridOptionsCustomization : ViewOptions
    {
        private bool _allowColumnMoving = true, _allowSort = true;
        public bool AllowColumnMoving { get => _allowColumnMoving; set => Set(ref _allowColumnMoving, value); }
        /// <summary>
        /// This and the next two are only stored and change nothing on the grid, unlike DevExpress,
        /// where they let the user filter, group and drag columns away to hide them.
        /// </summary>
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get => _allowSort; set => Set(ref _allowSort, value); }
    }

    public class GridOptionsFilter : ViewOptions
    {
        /// <summary>
        /// Only stored, as there is no filter editor here, unlike DevExpress, where true lets the
        /// user open it.
        /// </summary>
        public bool AllowFilterEditor { get; set; } = true;
    }

    public class GridOptionsFind : ViewOptions
    {
        /// <summary>
        /// Only stored, as there is no find panel here, unlike DevExpress, where true lets the user
        /// show it.
        /// </summary>
        public bool AllowFindPanel { get; set; } = true;
    }

    public class GridOptionsSelection : ViewOptions
    {
        private bool _multiSelect;
        private GridMultiSelectMode _mode;
        public bool MultiSelect { get => _multiSelect; set => Set(ref _multiSelect, value); }
        public GridMultiSelectMode MultiSelectMode { get => _mode; set => Set(ref _mode, value); }
    }

    public class GridOptionsView : ViewOptions
    {
        private bool _columnAutoWidth = true;
        private NewItemRowPosition _newItemRowPosition;
        public bool ColumnAutoWidth { get => _columnAutoWidth; set => Set(ref _columnAutoWidth, value); }
        public NewItemRowPosition NewItemRowPosition { get => _newItemRowPosition; set => Set(ref _newItemRowPosition, value); }
        /// <summary>
        /// This and ShowGroupPanel, ShowBands and ShowFilterPanelMode are only stored: no group
        /// panel, bands or filter panel is drawn here, unlike DevExpress, which shows them as set.
        /// </summary>
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowBands { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }

    /// <summary>Rows and columns of a grid: the columns, the options and the selection.</summary>
    public class GridView : BaseView
    {
        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsBehavior = new GridOptionsBehavior { View = this };
            OptionsCustomization = new GridOptionsCustomization { View = this };
            OptionsFilter = new GridOptionsFilter { View = this };
            OptionsFind = new GridOptionsFind { View = this };
            OptionsSelection = new GridOptionsSelection { View = this };
            OptionsView = new GridOptionsView { View = this };
        }

        public GridColumnCollection Columns { get; }
        public GridOptionsBehavior OptionsBehavior { get; }
        public GridOptionsCustomization OptionsCustomization { get; }
        public GridOptionsFilter OptionsFilter { get; }
        public GridOptionsFind OptionsFind { get; }
        public GridOptionsSelection OptionsSelection { get; }
        public GridOptionsView OptionsView { get; }
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public int DetailHeight { get; set; }
        public int FixedLineWidth { get; set; }

        /// <summary>The list the view shows (for a DataSet and member, the table's DataView).</summary>
        public object DataSource { get; internal set; }

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        internal void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e)
        {
            ValidatingEditor?.Invoke(this, e);
        }

        protected virtual GridColumn CreateColumn()
        {
            return new GridColumn();
        }

        /// <summary>
        /// Makes one column per field of the data when the view has none, or only columns it made
        /// itself for fields the data no longer has.
        /// </summary>
        internal void GenerateColumns(PropertyDescriptorCollection props)
        {
            var names = props.Cast<PropertyDescriptor>().Select(p => p.Name).ToList();
            bool stale = Columns.Count > 0 && Columns.All(c => c.Generated) && Columns.Any(c => !names.Contains(c.FieldName));
            if (Columns.Count > 0 && !stale)
            {
                foreach (var c in Columns)
                {
                    var p = props.Find(c.FieldName, false);
                    if (p != null) c.ColumnType = p.PropertyType;
                }
                return;
            }
            var control = GridControl;
            GridControl = null;
            Columns.Clear();
            int i = 0;
            foreach (PropertyDescriptor p in props)
            {
                var c = CreateColumn();
                c.FieldName = p.Name;
                c.Caption = p.DisplayName;
                c.Name = "col" + p.Name;
                c.ColumnType = p.PropertyType;
                c.Visible = true;
                c.VisibleIndex = i++;
                c.Generated = true;
                Columns.Add(c);
            }
            GridControl = control;
        }

        public int RowCount => GridControl == null ? 0 : GridControl.Rows.Count - (GridControl.AllowUserToAddRows ? 1 : 0);

        public void BestFitColumns()
        {
            GridControl?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public void SelectAll()
        {
            GridControl?.SelectAll();
        }

        /// <summary>Rows holding a selected cell, in ascending order, the new-item row left out.</summary>
        public int[] GetSelectedRows()
        {
            if (GridControl == null) return new int[0];
            return GridControl.SelectedCells.Cast<DataGridViewCell>()
                .Select(c => c.RowIndex)
                .Where(r => r >= 0 && r < RowCount)
                .Distinct().OrderBy(r => r).ToArray();
        }

        public int SelectedRowsCount => GetSelectedRows().Length;

        public int GetDataSourceRowIndex(int rowHandle)
        {
            // The handle comes back unchanged even after the user sorts the rows, unlike
            // DevExpress, which maps a row handle to that row's index in the data source.
            return rowHandle;
        }

        public GridColumn[] GetSelectedCells(int rowHandle)
        {
            var row = GridControl.Rows[rowHandle];
            return row.Cells.Cast<DataGridViewCell>().Where(c => c.Selected).Select(c => GridControl.ColumnAt(c.ColumnIndex)).ToArray();
        }

        public void SelectCells(int startRow, GridColumn startColumn, int endRow, GridColumn endColumn)
        {
            SetCells(startRow, startColumn, endRow, endColumn, true);
        }

        public void UnSelectCells(int startRow, GridColumn startColumn, int endRow, GridColumn endColumn)
        {
            SetCells(startRow, startColumn, endRow, endColumn, false);
        }

        private void SetCells(int startRow, GridColumn startColumn, int endRow, GridColumn endColumn, bool selected)
        {
            int c0 = GridControl.IndexOf(startColumn), c1 = GridControl.IndexOf(endColumn);
            for (int r = Math.Min(startRow, endRow); r <= Math.Max(startRow, endRow); r++)
            {
                for (int c = Math.Min(c0, c1); c <= Math.Max(c0, c1); c++)
                {
                    GridControl.Rows[r].Cells[c].Selected = selected;
                }
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBand
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; }
    }

    public class GridBandCollection : Collection<GridBand>
    {
        public void AddRange(GridBand[] bands)
        {
            foreach (var b in bands) Add(b);
        }
    }

    public class BandedGridColumn : GridColumn { }

    /// <summary>A grid view whose columns sit under bands; the bands are kept, not drawn.</summary>
    public class BandedGridView : GridView
    {
        public GridBandCollection Bands { get; } = new GridBandCollection();

        protected override GridColumn CreateColumn()
        {
            return new BandedGridColumn();
        }

        public ViewInfo.BandedGridHitInfo CalcHitInfo(Point pt)
        {
            var hit = GridControl.HitTest(pt.X, pt.Y);
            return new ViewInfo.BandedGridHitInfo
            {
                InColumn = hit.Type == DataGridViewHitTestType.ColumnHeader,
                Column = GridControl.ColumnAt(hit.ColumnIndex) as BandedGridColumn
            };
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridHitInfo
    {
        public bool InColumn { get; internal set; }
        /// <summary>
        /// Never set here, so always false, unlike DevExpress, which sets it when the point lies
        /// over the group panel.
        /// </summary>
        public bool InGroupPanel { get; internal set; }
        public BandedGridColumn Column { get; internal set; }
    }
}
