// Stand-in for ComponentOne's C1FlexGrid control (C1.Win.C1FlexGrid), a commercial grid that no
// registry here serves. It holds only what DataImportWizard calls: a grid of cells whose first
// Rows.Fixed rows are caption rows, shown in a DataGridView (bool columns as tick boxes), loaded
// from an Excel workbook (read by the ExcelDataReader package) or from comma-separated text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ExcelDataReader;

namespace C1.Win.C1FlexGrid
{
	public enum AllowResizingEnum { None, Both }

	public enum AllowSortingEnum { None }

	public enum SelectionModeEnum { Default, Row }

	[Flags]
	public enum FileFlags { IncludeFixedCells = 1 }

	public enum FileFormatEnum { TextComma }

	public class C1FlexGrid : UserControl, ISupportInitialize
	{
		private readonly DataGridView _view = new DataGridView();
		internal readonly List<Column> _columns = new List<Column>();
		internal int _rowCount;
		private AllowResizingEnum _allowResizing;
		private SelectionModeEnum _selectionMode;

		public C1FlexGrid()
		{
			Rows = new RowCollection(this);
			Cols = new ColumnCollection(this);
			_view.Dock = DockStyle.Fill;
			_view.VirtualMode = true;
			_view.RowHeadersVisible = false;
			_view.AllowUserToAddRows = false;
			_view.AllowUserToDeleteRows = false;
			_view.CellValueNeeded += (s, e) => e.Value = _columns[e.ColumnIndex].Cells[e.RowIndex + Rows.Fixed];
			_view.CellValuePushed += (s, e) => _columns[e.ColumnIndex].Cells[e.RowIndex + Rows.Fixed] = e.Value;
			// A tick is written back at once, not when the cell loses focus.
			_view.CurrentCellDirtyStateChanged += (s, e) => { if (_view.IsCurrentCellDirty) _view.CommitEdit(DataGridViewDataErrorContexts.Commit); };
			Controls.Add(_view);
		}

		public RowCollection Rows { get; }

		public ColumnCollection Cols { get; }

		/// <summary>
		/// Only stored and never applied in this stub, whereas C1FlexGrid parses the string into
		/// cell styles.
		/// </summary>
		public string StyleInfo { get; set; }

		public AllowSortingEnum AllowSorting { get; set; }

		public AllowResizingEnum AllowResizing
		{
			get { return _allowResizing; }
			set
			{
				_allowResizing = value;
				_view.AllowUserToResizeColumns = _view.AllowUserToResizeRows = value == AllowResizingEnum.Both;
			}
		}

		public SelectionModeEnum SelectionMode
		{
			get { return _selectionMode; }
			set
			{
				_selectionMode = value;
				_view.SelectionMode = value == SelectionModeEnum.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
			}
		}

		/// <summary>"Count,Fixed,..." of the columns; only those two fields are read.</summary>
		public string ColumnInfo
		{
			set
			{
				string[] fields = value.Split(',');
				Cols.Count = int.Parse(fields[0]);
				Cols.Fixed = int.Parse(fields[1]);
			}
		}

		/// <summary>The program only unbinds the grid (null), which empties it.</summary>
		public object DataSource
		{
			// The value is ignored and the grid always emptied in this stub; C1FlexGrid binds to a
			// non-null source and shows its rows.
			set { Load(new List<object[]>()); }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public string[] LoadExcelSheetNames(string fileName)
		{
			List<string> names = new List<string>();
			ReadExcel(fileName, reader => { names.Add(reader.Name); return false; });
			return names.ToArray();
		}

		/// <summary>Every cell of the sheet from its top-left, one grid row per sheet row.</summary>
		public void LoadExcel(string fileName, string sheetName, FileFlags flags)
		{
			List<object[]> rows = new List<object[]>();
			ReadExcel(fileName, reader =>
			{
				if (reader.Name != sheetName) return false;
				while (reader.Read())
				{
					object[] cells = new object[reader.FieldCount];
					for (int c = 0; c < cells.Length; c++) cells[c] = reader.GetValue(c);
					rows.Add(cells);
				}
				return true;
			});
			Load(rows);
		}

		/// <summary>Comma-separated text; a double-quoted field may hold commas, "" and line breaks.</summary>
		public void LoadGrid(string fileName, FileFormatEnum format, FileFlags flags, Encoding encoding)
		{
			string text = File.ReadAllText(fileName, encoding);
			List<object[]> rows = new List<object[]>();
			List<object> row = new List<object>();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				if (quoted)
				{
					if (ch != '"') field.Append(ch);
					else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
					else quoted = false;
				}
				else if (ch == '"') quoted = true;
				else if (ch == ',' || ch == '\r' || ch == '\n')
				{
					row.Add(field.ToString());
					field.Clear();
					if (ch == ',') continue;
					if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
					rows.Add(row.ToArray());
					row.Clear();
				}
				else field.Append(ch);
			}
			if (field.Length > 0 || row.Count > 0)
			{
				row.Add(field.ToString());
				rows.Add(row.ToArray());
			}
			Load(rows);
		}

		/// <summary>Each column as wide as its widest cell text.</summary>
		public void AutoSizeCols()
		{
			foreach (Column col in _columns)
			{
				int width = 0;
				foreach (object value in col.Cells)
				{
					width = Math.Max(width, TextRenderer.MeasureText(Convert.ToString(value), Font).Width);
				}
				col._width = width + 8;
			}
			UpdateView();
		}

		private static void ReadExcel(string fileName, Func<IExcelDataReader, bool> sheetDone)
		{
			using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					if (sheetDone(reader)) return;
				}
				while (reader.NextResult());
			}
		}

		private void Load(List<object[]> rows)
		{
			_columns.Clear();
			_rowCount = rows.Count;
			int count = 0;
			foreach (object[] row in rows) count = Math.Max(count, row.Length);
			for (int c = 0; c < count; c++)
			{
				Column col = new Column(this);
				foreach (object[] row in rows) col.Cells.Add(c < row.Length ? row[c] : null);
				_columns.Add(col);
			}
			UpdateView();
		}

		/// <summary>Rebuilds the shown columns after a change of shape; cells are read on demand.</summary>
		internal void UpdateView()
		{
			_view.RowCount = 0;
			_view.Columns.Clear();
			foreach (Column col in _columns)
			{
				DataGridViewColumn viewColumn = col.DataType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				viewColumn.HeaderText = Rows.Fixed > 0 ? col.Caption : string.Empty;
				viewColumn.ReadOnly = !col.AllowEditing;
				viewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
				if (col._width > 0) viewColumn.Width = col._width;
				_view.Columns.Add(viewColumn);
			}
			if (_view.Columns.Count > 0) _view.RowCount = Math.Max(0, _rowCount - Rows.Fixed);
		}
	}

	public class Row
	{
		private readonly C1FlexGrid _grid;
		private readonly int _index;

		internal Row(C1FlexGrid grid, int index)
		{
			_grid = grid;
			_index = index;
		}

		public object this[int col]
		{
			get { return _grid._columns[col][_index]; }
			set { _grid._columns[col][_index] = value; }
		}
	}

	public class RowCollection
	{
		private readonly C1FlexGrid _grid;
		/// <summary>
		/// Starts at 0 in this stub, while a new C1FlexGrid has one fixed row.
		/// </summary>
		private int _fixed;

		internal RowCollection(C1FlexGrid grid)
		{
			_grid = grid;
		}

		public int Count
		{
			get { return _grid._rowCount; }
			set
			{
				foreach (Column col in _grid._columns)
				{
					while (col.Cells.Count < value) col.Cells.Add(null);
					col.Cells.RemoveRange(value, col.Cells.Count - value);
				}
				_grid._rowCount = value;
				_grid.UpdateView();
			}
		}

		/// <summary>The first Fixed rows are caption rows, shown as the column headers.</summary>
		public int Fixed
		{
			get { return _fixed; }
			set
			{
				_fixed = value;
				_grid.UpdateView();
			}
		}

		/// <summary>
		/// Frozen and DefaultSize are only stored in this stub; in C1FlexGrid they freeze rows and
		/// set the default row height.
		/// </summary>
		public int Frozen { get; set; }

		public int DefaultSize { get; set; }

		public Row this[int index]
		{
			get { return new Row(_grid, index); }
		}

		public void Remove(int index)
		{
			foreach (Column col in _grid._columns) col.Cells.RemoveAt(index);
			_grid._rowCount--;
			_grid.UpdateView();
		}
	}

	public class Column
	{
		private readonly C1FlexGrid _grid;
		internal readonly List<object> Cells = new List<object>();
		internal int _width = -1;
		private Type _dataType;
		private bool _allowEditing = true;

		internal Column(C1FlexGrid grid)
		{
			_grid = grid;
		}

		public string Name { get; set; }

		/// <summary>The text of this column's cell in the caption row.</summary>
		public string Caption
		{
			get { return _grid._rowCount > 0 ? Convert.ToString(Cells[0]) : string.Empty; }
			set
			{
				if (_grid._rowCount > 0) Cells[0] = value;
				_grid.UpdateView();
			}
		}

		/// <summary>typeof(bool) shows the cells as tick boxes.</summary>
		public Type DataType
		{
			get { return _dataType; }
			set
			{
				_dataType = value;
				_grid.UpdateView();
			}
		}

		public bool AllowEditing
		{
			get { return _allowEditing; }
			set
			{
				_allowEditing = value;
				_grid.UpdateView();
			}
		}

		public int Width
		{
			get { return _width; }
			set
			{
				_width = value;
				_grid.UpdateView();
			}
		}

		public object this[int row]
		{
			get { return Cells[row]; }
			set
			{
				Cells[row] = value;
				_grid.Invalidate(true);
			}
		}
	}

	public class ColumnCollection : IEnumerable
	{
		private readonly C1FlexGrid _grid;

		internal ColumnCollection(C1FlexGrid grid)
		{
			_grid = grid;
		}

		public int Count
		{
			get { return _grid._columns.Count; }
			set
			{
				while (_grid._columns.Count > value) _grid._columns.RemoveAt(value);
				while (_grid._columns.Count < value) Insert(_grid._columns.Count);
				_grid.UpdateView();
			}
		}

		/// <summary>
		/// Only stored in this stub and changes nothing shown, whereas C1FlexGrid starts with one
		/// fixed column and draws fixed columns as headers.
		/// </summary>
		public int Fixed { get; set; }

		public Column this[int index]
		{
			get { return _grid._columns[index]; }
		}

		/// <summary>A new empty column at index; the columns from index on move right.</summary>
		public Column Insert(int index)
		{
			Column col = new Column(_grid);
			for (int r = 0; r < _grid._rowCount; r++) col.Cells.Add(null);
			_grid._columns.Insert(index, col);
			_grid.UpdateView();
			return col;
		}

		public void Remove(int index)
		{
			_grid._columns.RemoveAt(index);
			_grid.UpdateView();
		}

		public IEnumerator GetEnumerator()
		{
			return _grid._columns.GetEnumerator();
		}
	}
}
