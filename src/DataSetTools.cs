/*
 * Returns a new DataTable that holds the given column at the requested position, plus a copy of
 * each existing column (name, type and default value only) and every imported row.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
	using System.Resources;
	using System.Data;
	using System.Data.OleDb;

	/// <summary>
	/// データセット・データテーブルに関するユーティリティの処理を提供します。
	/// </summary>
	public class DataSetTools
	{
		/// <summary>
		/// データテーブルに新たなカラムを挿入します。
		/// </summary>
		/// <param name="table">対象となるデータテーブル</param>
		/// <param name="column">挿入するカラム</param>
		/// <param name="index">挿入位置<br />0-N 挿入するカラムインデックスの手前に挿入する</param>
		/// <returns>挿入されたデータテーブル</returns>
		public static DataTable InsertColumn(DataTable table, DataColumn column, int index)
		{
			DataTable newTable = new DataTable();

			for(int i = 0; i < table.Columns.Count; i++)
			{
				// With columns A, B, C and index 1 the result is A, new, B, C; an index outside 0
				// to Count-1 never matches, so the new column is left out.
				if(i == index)
				{
					newTable.Columns.Add(column);
				}						
				DataColumn tableColumn = new DataColumn(table.Columns[i].ColumnName, table.Columns[i].DataType);
				tableColumn.DefaultValue = table.Columns[i].DefaultValue;
				
				newTable.Columns.Add(tableColumn);
			}

			foreach(DataRow row in table.Rows)
			{
				newTable.ImportRow(row);
			}

			return newTable;
		}

	}
}
