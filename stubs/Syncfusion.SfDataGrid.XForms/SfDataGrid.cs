// Stand-in for Syncfusion's SfDataGrid (not served by the package registry): a grid over a
// DataTable with one column per table column; row 0 is the header, records start at row 1.
using System;
using System.Collections.ObjectModel;
using System.Data;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum SelectionMode { None, Single, Multiple }
    public enum NavigationMode { Row, Cell }
    public enum AutoGenerateColumnsModeForCustomType { Both, Child, Parent }
    public enum EditorSelectionBehavior { Default, SelectAll }

    public struct RowColumnIndex
    {
        public RowColumnIndex(int rowIndex, int columnIndex) { RowIndex = rowIndex; ColumnIndex = columnIndex; }
        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    public class GridColumn
    {
        public string MappingName { get; set; }
    }

    public class GridCurrentCellEndEditEventArgs : EventArgs
    {
        public RowColumnIndex RowColumnIndex { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
        public bool Cancel { get; set; }
    }

    public class SfDataGrid : View
    {
        object _itemsSource;

        public event EventHandler<GridCurrentCellEndEditEventArgs> CurrentCellEndEdit;

        /// <summary>
        /// AllowEditing and the selection settings are only stored: EndEdit writes even when
        /// AllowEditing is false, unlike Syncfusion's grid, which edits cells only when it is true.
        /// </summary>
        public bool AllowEditing { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public NavigationMode NavigationMode { get; set; }
        public bool AutoGenerateColumnsForCustomType { get; set; }
        public AutoGenerateColumnsModeForCustomType AutoGenerateColumnsModeForCustomType { get; set; }
        public EditorSelectionBehavior EditorSelectionBehavior { get; set; }
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public object ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;
                // Columns come only from a DataTable here; Syncfusion's grid also generates them
                // from the public properties of other item types.
                Columns.Clear();
                if (value is DataTable table)
                    foreach (DataColumn column in table.Columns)
                        Columns.Add(new GridColumn { MappingName = column.ColumnName });
                OnPropertyChanged();
            }
        }

        internal DataRow RecordAt(int rowIndex) => ((DataTable)_itemsSource).Rows[rowIndex - 1];

        /// <summary>A cell edited by the user; the value is kept unless a handler cancels.</summary>
        public void EndEdit(int rowIndex, int columnIndex, object newValue)
        {
            var row = RecordAt(rowIndex);
            var args = new GridCurrentCellEndEditEventArgs
            {
                RowColumnIndex = new RowColumnIndex(rowIndex, columnIndex),
                OldValue = row[columnIndex],
                NewValue = newValue
            };
            CurrentCellEndEdit?.Invoke(this, args);
            if (!args.Cancel)
                row[columnIndex] = Convert.ChangeType(newValue, row.Table.Columns[columnIndex].DataType);
        }
    }

    public static class SelectionHelper
    {
        public static object GetRecordAtRowIndex(SfDataGrid dataGrid, int rowIndex) => dataGrid.RecordAt(rowIndex);
    }

    public static class SfDataGridHelpers
    {
        public static object GetCellValue(SfDataGrid dataGrid, object record, string mappingName) => ((DataRow)record)[mappingName];
    }
}
