/*
 * Holds a whole print job: a template sheet, the sheets built from it, the selected sheet, import
 * column settings and RTF, and a print offset. Files are read and written with BinaryFormatter,
 * and reading copies the loaded object's fields into this one and resets the selection.
 * ShiftLabelStartPosition treats all sheets as one run of label slots numbered sheet index times
 * capacity plus slot index. It moves every label's text by one distance, adds template copies when
 * the end would overflow, and removes trailing sheets left empty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace CaltaLor.ZenmeRel.PattoLabel
// ここから名前空間 CaltaLor.ZenmeRel.PattoLabelの中身
{
	/// <summary> ラベルの印刷仕様を扱うクラス </summary>
	[Serializable]
	public class PattoLabelData
	{
		#region フィールド・プロパティ

		/// <summary> テンプレートとしてのシートデータ </summary>
		private SheetData _templateSheetData = null;
		/// <summary>
		/// Every sheet added during a rightward shift is a copy of this template, so it must be set
		/// before a shift needs more room.
		/// </summary>
		public SheetData TemplateSheetData
		{
			get { return this._templateSheetData; }
			set { this._templateSheetData = value; }
		}

		/// <summary> 数枚の異なったシートのデータを保持するクラス </summary>
		private SheetDataCollecion _sheetDatas = new SheetDataCollecion();
		public SheetDataCollecion SheetDatas
		{
			get { return this._sheetDatas; }
			set { this._sheetDatas = value; }
		}

		/// <summary> 現在選択されているシート </summary>
		private int _sheetSelectedIndex = 0;
		/// <summary>
		/// Not range-checked on set; ReadPattoLabelData leaves it at -1, meaning nothing is
		/// selected.
		/// </summary>
		public int SheetSelectedIndex
		{
			get { return this._sheetSelectedIndex; }
			set { this._sheetSelectedIndex = value; }
		}

		/// <summary> 現在選択されているシート </summary>
		public SheetData SheetSelectedItem
		{
			get
			{
				// An index out of range, including -1, gives null instead of an exception.
				if (this._sheetSelectedIndex < 0 || this._sheetSelectedIndex >= this._sheetDatas.Count)
				{
					return null;
				}

				return this._sheetDatas[this._sheetSelectedIndex];
			}
			set
			{
				// Writes at the current index as it stands, so callers need a selection inside
				// SheetDatas first.
				this._sheetDatas[this._sheetSelectedIndex] = value;
			}
		}

		/// <summary> インポートするデータのカラム情報を持つコレクション </summary>
		private ImportColumnDataCollection _importColumnDatas = new ImportColumnDataCollection();
		public ImportColumnDataCollection ImportColumnDatas
		{
			get { return this._importColumnDatas; }
			set { this._importColumnDatas = value; }
		}

		/// <summary> インポートするデータのRTF </summary>
		private string _importRtf = string.Empty;
		public string ImportRtf
		{
			get { return this._importRtf; }
			set { this._importRtf = value; }
		}

		/// <summary> 印刷位置(ミリ) </summary>
		private float _printPositionLeftLeft = 0.0f;
		public float PrintPositionLeft
		{
			get { return this._printPositionLeftLeft; }
			set { this._printPositionLeftLeft = value; }
		}

		/// <summary> 印刷位置(ミリ) </summary>
		protected float _printPositionLeftTop = 0.0f;
		public float PrintPositionTop
		{
			get { return this._printPositionLeftTop; }
			set { this._printPositionLeftTop = value; }
		}

		#endregion


		#region コンストラクタ

		/// <summary>
		/// 何もしないコンストラクタ
		/// </summary>
		public PattoLabelData()
		{ }

		/// <summary>
		/// ファイルを指定してそのファイルからラベルの印刷仕様を読み込むコンストラクタ
		/// </summary>
		/// <param name="fileName">ラベルの印刷仕様のファイル名</param>
		public PattoLabelData(string fileName)
		{
			// Any failure inside the read, such as a missing file or a file holding another type,
			// becomes a FileLoadException carrying the file name.
			bool res = this.ReadPattoLabelData(fileName);
			if (!res) throw new FileLoadException("テンプレートファイルの読み込みに失敗しました。", fileName);
		}

		/// <summary>
		/// シートデータを指定して印刷仕様を設定するコンストラクタ
		/// </summary>
		/// <param name="template">規定値として使われるシートデータ</param>
		public PattoLabelData(SheetData template)
		{
			// The template is kept as given, but the first sheet is a copy, so editing that
			// sheet's labels leaves the template unchanged.
			this._templateSheetData = template;

			//最初にテンプレートのシートを持たせる
			this._sheetDatas.Add(template.Copy());
		}

		#endregion

		#region その他のメソッド

		/// <summary>
		/// このインスタンスを複製する。
		/// </summary>
		/// <returns>複製されたPattoLabelData型のデータ</returns>
		public PattoLabelData Copy()
		{
			// Same serialize-and-read-back copy as LabelData.Copy, covering the template, all
			// sheets and import settings.
			MemoryStream stream = null;
			try
			{
				stream = new MemoryStream();
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this);

				// MemoryStreamの位置を0に戻す。
				stream.Seek(0, SeekOrigin.Begin);

				// オブジェクトの複製。
				PattoLabelData copiedTarget = (PattoLabelData)formatter.Deserialize(stream);

				return copiedTarget;
			}
			finally
			{
				if (stream != null) stream.Close();
			}
		}

		/// <summary>
		/// ファイル名を指定して印刷仕様を読み込む
		/// </summary>
		/// <param name="fileName">読み込む印刷仕様のファイル名</param>
		/// <returns>読み込みが成功したかどうか</returns>
		public bool ReadPattoLabelData(string fileName)
		{
			FileStream dataFile = null;

			try
			{
				dataFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);

				BinaryFormatter bf = new BinaryFormatter();
				// The cast throws if the file holds another type; the catch below turns that and
				// any I/O error into false.
				PattoLabelData pattoLabelData = (PattoLabelData)bf.Deserialize(dataFile);

				// Fields are copied one by one because a method cannot replace this; the loaded
				// collections are taken over directly.
				this._templateSheetData = pattoLabelData._templateSheetData;
				this._sheetDatas = pattoLabelData._sheetDatas;
				// The selection is not loaded but reset, so SheetSelectedItem returns null until
				// an index is set.
				this._sheetSelectedIndex = -1;
				this._importColumnDatas = pattoLabelData._importColumnDatas;
				this._importRtf = pattoLabelData._importRtf;
				this._printPositionLeftLeft = pattoLabelData._printPositionLeftLeft;
				this._printPositionLeftTop = pattoLabelData._printPositionLeftTop;

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (dataFile != null) dataFile.Close();
			}
		}

		/// <summary>
		/// ファイル名を指定して印刷仕様を書き込む
		/// </summary>
		/// <param name="fileName">書き込む印刷仕様のファイル名</param>
		/// <returns>書き込みが成功したかどうか</returns>
		public bool WritePattoLabelData(string fileName)
		{
			FileStream dataFile = null;

			try
			{
				dataFile = new FileStream(fileName, FileMode.Create, FileAccess.Write);

				BinaryFormatter bf = new BinaryFormatter();
				// Writes the whole object, including template and sheets, so ReadPattoLabelData
				// can restore each field it copies.
				bf.Serialize(dataFile, this);

				return true;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (dataFile != null) dataFile.Close();
			}
		}

		/// <summary>
		/// ラベルの有効データが新たに始まるインデックスにする。
		/// </summary>
		/// <param name="startIndex">有効データを開始する位置</param>
		/// <returns>シフトの差異</returns>
		public int ShiftLabelStartPosition(int startIndex)
		{
			// シートをまたいだ有効データの開始・終了位置を特定する。
			int firstIndex = this.GetLabelFirstIndex();
			// Both scans use IsEmpty, so text-free labels at either end are neither counted nor
			// moved.
			int lastIndex = this.GetLabelLastIndex();

			if (firstIndex < 0 || lastIndex < 0)
			{
				// With no text anywhere this returns before the trimming step, so empty trailing
				// sheets stay.
				return 0;
			}

			// 差異の計算
			int shift = startIndex - firstIndex;

			// Example: first text at slot 3 and startIndex 10 give shift 7. The loop runs from the
			// last label back to the first, so each slot is read before a later move writes into
			// it.
			if (shift > 0)
			{
				// 差異が正の場合、つまり右方向へのシフト

				// ラベルの最大搭載数が足りない場合は、シートを追加する。
				for (int index = lastIndex; index >= firstIndex; index--)
				{
					// Adds template copies until the target slot exists. With 12 slots per sheet
					// and 2 sheets, target 25 is at least 24, so one sheet is added and capacity
					// becomes 36.
					while (index + shift >= this.GetLabelMaxCount())
					{
						SheetData templateCopy = this._templateSheetData.Copy();
						this._sheetDatas.Add(templateCopy);
					}

					LabelData fromLabel = this.GetLabelDataFromIndex(index);
					LabelData toLabel = this.GetLabelDataFromIndex(index + shift);

					// 文字情報を移し替え
					toLabel.Rtf = fromLabel.Rtf;
					// The source is emptied after its text is copied, so a slot that no move
					// writes into ends up blank.
					fromLabel.Clear();
				}
			}
			else if (shift < 0)
			{
				// 差異が負の場合、つまり左方向へのシフト

				for (int index = firstIndex; index <= lastIndex; index++)
				{
					// Moving left walks from the first label forward, so every slot is read before
					// a later move overwrites it, and no sheet needs adding.
					LabelData fromLabel = this.GetLabelDataFromIndex(index);
					LabelData toLabel = this.GetLabelDataFromIndex(index + shift);

					// 文字情報を移し替え
					toLabel.Rtf = fromLabel.Rtf;
					fromLabel.Clear();
				}
			}

			// 末尾の空シートを削除する
			for (int sheetIndex = this._sheetDatas.Count - 1; sheetIndex >= 0; sheetIndex--)
			{
				// Trimming starts at the last sheet and stops at the first sheet holding any text,
				// so empty sheets between filled ones are kept.
				SheetData sheet = this._sheetDatas[sheetIndex];

				// シートが完全に何もない場合、シートを削除する
				bool isEmptySheet = true;
				foreach (LabelData label in sheet.LabelDatas)
				{
					if (!label.IsEmpty())
					{
						isEmptySheet = false;
						break;
					}
				}

				if (isEmptySheet)
				{
					this._sheetDatas.Remove(sheet);
				}
				else
				{
					break;
				}
			}

			// The distance moved: positive for right, negative for left, 0 when the text already
			// starts at startIndex, in which case only trimming ran.
			return shift;
		}

		/// <summary>
		/// ラベルデータの有効な想定な最初のインデックスを取得する
		/// </summary>
		/// <returns>有効データが始まるインデックス</returns>
		private int GetLabelFirstIndex()
		{
			for (int sheetIndex = 0; sheetIndex < this._sheetDatas.Count; sheetIndex++)
			{
				SheetData sheet = this._sheetDatas[sheetIndex];

				for (int labelIndex = 0; labelIndex < sheet.LabelDatas.Count; labelIndex++)
				{
					LabelData label = sheet.LabelDatas[labelIndex];
					if (!label.IsEmpty())
					{
						// A slot number across sheets; with 12 slots per sheet, sheet 1 slot 4
						// gives 16.
						return sheetIndex * sheet.LabelMaxCount + labelIndex;
					}
				}
			}

			// -1 when there are no sheets or no label on any sheet has text.
			return -1;
		}

		/// <summary>
		/// ラベルデータの有効な想定な最後のインデックスを取得する
		/// </summary>
		/// <returns>有効データが終わるインデックス</returns>
		private int GetLabelLastIndex()
		{
			for (int sheetIndex = this._sheetDatas.Count - 1; sheetIndex >= 0; sheetIndex--)
			{
				SheetData sheet = this._sheetDatas[sheetIndex];

				for (int labelIndex = sheet.LabelDatas.Count - 1; labelIndex >= 0; labelIndex--)
				{
					LabelData label = sheet.LabelDatas[labelIndex];
					if (!label.IsEmpty())
					{
						return sheetIndex * sheet.LabelMaxCount + labelIndex;
					}
				}
			}

			// -1 under the same conditions as GetLabelFirstIndex.
			return -1;
		}

		/// <summary>
		/// 通し番号からLabelDataのオブジェクトを参照する
		/// </summary>
		/// <param name="index">通し番号</param>
		/// <returns>ラベルデータ</returns>
		private LabelData GetLabelDataFromIndex(int index)
		{
			if (this._sheetDatas.Count < 0)
			{
				return null;
			}

			// Splits the number using the first sheet's capacity: with 12 per sheet, 16 gives
			// sheet 1, slot 4.
			int sheetIndex = index / this._sheetDatas[0].LabelMaxCount;
			int labelIndex = index % this._sheetDatas[0].LabelMaxCount;

			return this._sheetDatas[sheetIndex, labelIndex];
		}

		/// <summary>
		/// 現在のシート群の最大ラベル搭載数を返します。
		/// </summary>
		/// <returns>現在のシート群の最大ラベル搭載数</returns>
		private int GetLabelMaxCount()
		{
			// Counts every sheet at the template's capacity; 3 sheets of 12 slots give 36, so
			// slots 0 to 35 exist.
			return this._sheetDatas.Count * this._templateSheetData.LabelMaxCount;
		}

		#endregion
	}
}
