/*
 * Describes one label sheet template: catalogue text, sheet size and margins, and a grid of
 * equally sized labels, with lengths in millimetres. ReadTemplate loads these values from a
 * template file through IniFile and Unit. MakeLabelDataFromTemplate then replaces LabelDatas with
 * one LabelData per grid cell. DrawSheet renders the labels scaled for the on-screen preview, and
 * PrintSheet writes each label's rich text at real size, offset by a given print position. Copy
 * makes an independent deep copy by binary serialization, and the selected label is tracked by
 * index only.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// SheetData の概要の説明です。
	/// </summary>
	/// <history date="2003/05/07">新規作成</history>
	/// <history date="2003/07/24">折り返し設定を追加</history>
	/// <history date="2003/07/25">書式と用語を修正。</history>
	/// <history date="2003/07/25">変更フラグを無くしました。</history>
	/// <history date="2003/07/27">プロパティの単位に関するコメントを追加。</history>
	/// <history date="2003/07/28">シートサイズの右余白、下余白を削除。</history>
	/// <history date="2003/07/28">シートの余白(ラベルデータにまとめられた)を取得するプロパティを追加。</history>
	/// <history date="2003/08/08">SheetLandscape プロパティを追加。</history>
	/// <history date="2003/08/08">SheetAspect プロパティを追加。</history>
	/// <history date="2003/08/08">LabelMaxCount プロパティを追加。</history>
	/// <history date="2003/08/11">SheetSelectedIndex プロパティを追加。</history>
	/// <history date="2003/08/11">SheetSelectedItem プロパティを追加。</history>
	/// <history date="2003/08/26">ラベルの形状プロパティを追加。</history>
	[Serializable]
	public class SheetData
	{
		#region メンバ変数

		// ラベル管理情報
		string _sheetType = string.Empty;
		string _orderCode = string.Empty;
		string _productNumber = string.Empty;
		int _price = 0;
		string _comment1 = string.Empty;
		string _comment2 = string.Empty;
		string _comment3 = string.Empty;

		// シート管理情報
		float _sheetWidth  = 210.0f;   // シートの幅
		/// <summary>
		/// Until a template is read, these defaults describe a 210 by 297 mm sheet with a single
		/// label of the same size in one column and one row.
		/// </summary>
		float _sheetHeight = 297.0f;   // シートの高さ
		float _printPositionLeftLeft = 0;
		protected float _printPositionLeftTop = 0;
		float _sheetMarginLeft = 0;
		float _sheetMarginTop = 0;

		// 枠の形状
		float _labelWidth  = 210.0f;   // 表示上のラベル幅(mm)。実際の刷り出し幅ではない。
		float _labelHeight = 297.0f;   // 表示上のラベル高さ(mm)。実際の刷り出し幅ではない
		float _labelColMarginWidth        = 0; // 隣のラベルとの列間隔(mm)
		float _labelRowMarginHeight       = 0; // 隣のラベルとの行間隔(mm)
		int _labelCols = 1;      // ラベルの列数
		int _labelRows = 1;      // ラベルの行数
		/// <summary>
		/// Inner margins passed to every LabelData; DrawSheet and PrintSheet move each label's
		/// usable area in by them.
		/// </summary>
		float _labelMarginLeftRight = 0;               // ラベルデータオブジェクトに格納する余白(左右)
		float _labelMarginTopBottom = 0;               // ラベルデータオブジェクトに格納する余白(上下)

		/// <summary>
		/// Stays Square unless the template's LabelShape key is "C".
		/// </summary>
		LabelShape _labelShape = LabelShape.Square;    // ラベル形状

		// ファイル情報
		string _fileName = string.Empty;

		// ラベルデータの配列
		LabelDataCollection _labelDatas = new LabelDataCollection();

		// 選択しているラベルデータのインデックス
		int _labelSelectedIndex = -1;

		#endregion

		#region プロパティ

		/// <summary>
		/// テンプレートの種類
		/// </summary>
		public string SheetType
		{
			get { return _sheetType; }
			set { _sheetType = value; }
		}

		/// <summary>
		/// 注文コード
		/// </summary>
		public string OrderCode
		{
			get { return _orderCode; }
			set { _orderCode = value; }
		}

		/// <summary>
		/// 品番
		/// </summary>
		public string ProductNumber
		{
			get { return _productNumber; }
			set { _productNumber = value; }
		}

		/// <summary>
		/// 価格
		/// </summary>
		public int Price
		{
			get { return _price; }
			set { _price = value; }
		}

		/// <summary>
		/// 備考１
		/// </summary>
		public string Comment1
		{
			get { return _comment1; }
			set { _comment1 = value; }
		}

		/// <summary>
		/// 備考２
		/// </summary>
		public string Comment2
		{
			get { return _comment2; }
			set { _comment2 = value; }
		}

		/// <summary>
		/// 備考３
		/// </summary>
		public string Comment3
		{
			get { return _comment3; }
			set { _comment3 = value; }
		}

		/// <summary>
		/// 印刷開始位置のオフセット（左,ミリ）
		/// </summary>
		public float PrintPositionLeft
		{
			get { return _printPositionLeftLeft; }
			set { _printPositionLeftLeft = value; }
		}

		/// <summary>
		/// 印刷開始位置のオフセット（上、ミリ）
		/// </summary>
		public float PrintPositionTop
		{
			get { return _printPositionLeftTop; }
			set { _printPositionLeftTop = value; }
		}

		/// <summary>
		/// ラベルシートの幅(mm)
		/// </summary>
		public float SheetWidth
		{
			get { return _sheetWidth; }
			set { _sheetWidth = value; }
		}

		/// <summary>
		/// ラベルシートの高さ(mm)
		/// </summary>
		public float SheetHeight
		{
			get { return _sheetHeight; }
			set { _sheetHeight = value; }
		}

		/// <summary>
		/// ラベルシートの左余白(mm)
		/// </summary>
		public float SheetMarginLeft
		{
			get { return _sheetMarginLeft; }
			set { _sheetMarginLeft = value; }
		}

		/// <summary>
		/// ラベルシートの上余白(mm)
		/// </summary>
		public float SheetMarginTop
		{
			get { return _sheetMarginTop; }
			set { _sheetMarginTop = value; }
		}

		/// <summary>
		/// シートが横方向であることを示す値
		/// </summary>
		public bool SheetLandscape
		{
			// True only when the width is strictly greater, so a square sheet counts as portrait.
			get { return _sheetWidth > _sheetHeight; }
		}

		/// <summary>
		/// シートの幅/高さを示す値
		/// </summary>
		public float SheetAspect
		{
			get
			{
				// Always the shorter side divided by the longer, so the value is at most 1; for
				// 210 by 297 mm it is about 0.707. SheetControl multiplies the longer panel side
				// by it.
				if(this.SheetLandscape == false)
					return _sheetWidth / _sheetHeight;
				else
					return _sheetHeight / _sheetWidth;
			}
		}

		/// <summary>
		/// １ラベルの幅(mm)
		/// </summary>
		public float LabelWidth
		{
			get{ return _labelWidth; }
			set { _labelWidth = value; }
		}

		/// <summary>
		/// １ラベルの高さ(mm)
		/// </summary>
		public float LabelHeight
		{
			get{ return _labelHeight; }
			set { _labelHeight = value; }
		}

		/// <summary>
		/// ラベルの左右間隔(mm)
		/// </summary>
		public float LabelColMarginWidth
		{
			get { return _labelColMarginWidth; }
			set { _labelColMarginWidth = value; }
		}

		/// <summary>
		/// ラベルの上下間隔(mm)
		/// </summary>
		public float LabelRowMarginHeight
		{
			get { return _labelRowMarginHeight; }
			set { _labelRowMarginHeight = value; }
		}

		/// <summary>
		/// ラベルを配置する列数
		/// </summary>
		/// <value>ラベルを配置する列数</value>
		public int LabelCols
		{
			get{ return _labelCols; }
			set { _labelCols = value; }
		}

		/// <summary>
		/// ラベルを配置する行数
		/// </summary>
		/// <value>ラベルを配置する行数</value>
		public int LabelRows
		{
			get{ return _labelRows; }
			set { _labelRows = value; }
		}

		/// <summary>
		/// １シートに配置できる最大のラベル数
		/// </summary>
		public int LabelMaxCount 
		{
			// The same count MakeLabelDataFromTemplate creates; 8 rows by 3 columns gives 24.
			get { return _labelRows * _labelCols; }
		}

		/// <summary>
		/// 味付けする余白（左右）
		/// </summary>
		public float LabelMarginLeftRight
		{
			get { return _labelMarginLeftRight; }
			set { _labelMarginLeftRight = value; }
		}

		/// <summary>
		/// 味付けする余白（上下）
		/// </summary>
		public float LabelMarginTopBottom
		{
			get { return _labelMarginTopBottom; }
			set { _labelMarginTopBottom = value; }
		}

		/// <summary>
		/// ラベルの形状
		/// </summary>
		public LabelShape LabelShape
		{
			get { return _labelShape; }
			set { _labelShape = value; }
		}

		/// <summary>
		/// ラベルシート名
		/// </summary>
		public string SheetName
		{
			get
			{
				// Order code and product number joined by one space.
				return string.Format("{0} {1}", _orderCode, _productNumber);
			}
		}

		/// <summary>
		/// ラベルシート情報
		/// </summary>
		public string SheetInformation
		{
			get
			{
				return 
					string.Format("注文コード：{0}\n品番：{1}\n{2}\n{3}\n{4}",
						_orderCode, _productNumber, _comment1, _comment2, _comment3);
			}
		}

		/// <summary>
		/// ラベルシートのファイル名
		/// </summary>
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

		/// <summary>
		/// ラベルデータ
		/// </summary>
		public LabelDataCollection LabelDatas
		{
			get { return _labelDatas; }
			// Replaces the whole collection; LabelSelectedIndex keeps its value and then refers to
			// the new collection.
			set { _labelDatas = value; }
		}

		/// <summary>
		/// 選択しているラベルデータのインデックス
		/// </summary>
		public int LabelSelectedIndex
		{
			get { return _labelSelectedIndex; }
			set { _labelSelectedIndex = value; }
		}

		/// <summary>
		/// 選択しているラベルデータ
		/// </summary>
		public LabelData LabelSelectedItem
		{
			get
			{
				// Returns null for -1 or any index outside the list, which callers treat as
				// nothing selected.
				if(_labelSelectedIndex < 0 || _labelSelectedIndex >= _labelDatas.Count)
					return null;
				else
					return _labelDatas[_labelSelectedIndex];
			}
			set
			{
				// Indexes the list directly, so a valid selected index must be set first.
				_labelDatas[_labelSelectedIndex] = value;
			}
		}

		#endregion

		#region コンストラクタ

		public SheetData()
		{
		}

		public SheetData(string fileName)
		{
			// Throws when ReadTemplate reports failure.
			bool rc = this.ReadTemplate(fileName);
			if(rc == false)
				throw new FileLoadException("テンプレートファイルの読み込みに失敗しました。", fileName);
		}
		#endregion

		#region メソッド

		/// <summary>
		/// テンプレートファイルを読み込みます
		/// </summary>
		/// <param name="fileName">テンプレートファイル名</param>
		/// <returns>成功の場合は true </returns>
		public bool ReadTemplate(string fileName)
		{
			// A missing file returns false before any field is touched.
			if(File.Exists(fileName) == false)
				return false;

			// FileName is stored before the version check, so a file rejected for its version
			// still changes FileName while the other values stay as they were.
			_fileName = fileName;

			string version = IniFile.GetString("Data", "Version", "", fileName);
			switch(version)
			{
				case "1.0.0.0":
					break;
				default:
					return false;
			}

			// ラベル管理情報
			_sheetType     = IniFile.GetString("Catalog", "SheetType", string.Empty, fileName);
			_orderCode     = IniFile.GetString("Catalog", "OrderCode", string.Empty, fileName);
			_productNumber = IniFile.GetString("Catalog", "ProductNumber", string.Empty, fileName);
			// Missing keys fall back to the defaults given here.
			_price = IniFile.GetInt   ("Catalog", "Price", 0, fileName);
			_comment1 = IniFile.GetString("Catalog", "Comment1", string.Empty, fileName);
			_comment2 = IniFile.GetString("Catalog", "Comment2", string.Empty, fileName);
			_comment3 = IniFile.GetString("Catalog", "Comment3", string.Empty, fileName);

			// シート管理情報
			_printPositionLeftLeft   = Unit.ToMillimeter(IniFile.GetString("Printer", "PrintPositionLeft", "0", fileName));
			_printPositionLeftTop   = Unit.ToMillimeter(IniFile.GetString("Printer", "PrintPositionTop", "0", fileName));

			_sheetWidth    = Unit.ToMillimeter(IniFile.GetString("Sheet", "SheetWidth", "0", fileName));
			_sheetHeight   = Unit.ToMillimeter(IniFile.GetString("Sheet", "SheetHeight", "0", fileName));
			_sheetMarginLeft   = Unit.ToMillimeter(IniFile.GetString("Sheet", "SheetMarginLeft", "0", fileName));
			_sheetMarginTop   = Unit.ToMillimeter(IniFile.GetString("Sheet", "SheetMarginTop", "0", fileName));

			// 枠の形状
			// ラベル情報
			_labelWidth        = Unit.ToMillimeter(IniFile.GetString("Label", "LabelWidth", "0", fileName));
			_labelHeight       = Unit.ToMillimeter(IniFile.GetString("Label", "LabelHeight", "0", fileName));
			_labelColMarginWidth   = Unit.ToMillimeter(IniFile.GetString("Label", "LabelSpaceWidth", "0", fileName));
			_labelRowMarginHeight  = Unit.ToMillimeter(IniFile.GetString("Label", "LabelSpaceHeight", "0", fileName));
			// Missing counts default to 0, which leaves the sheet with no labels.
			_labelCols             = IniFile.GetInt   ("Label", "LabelCols", 0, fileName);
			_labelRows             = IniFile.GetInt   ("Label", "LabelRows", 0, fileName);
			_labelMarginLeftRight  = Unit.ToMillimeter(IniFile.GetString("Label", "LabelMarginLeftRight", "0", fileName));
			_labelMarginTopBottom  = Unit.ToMillimeter(IniFile.GetString("Label", "LabelMarginTopBottom", "0", fileName));
			string shape = IniFile.GetString("Label", "LabelShape", "", fileName);
			switch(shape)
			{
				// Only "C" selects Circle; "S", any other value and a missing key give Square.
				case "C":
					_labelShape = LabelShape.Circle;
					break;
				case "S":
				default:
					_labelShape = LabelShape.Square;
					break;
			}

			// シートデータからラベルデータを作る
			this.MakeLabelDataFromTemplate();

			return true;
		}

		/// <summary>
		/// テンプレート情報からラベルを作ります
		/// </summary>
		private void MakeLabelDataFromTemplate()
		{

			// Existing labels are discarded, so the list ends with exactly LabelRows times
			// LabelCols new entries.
			_labelDatas.Clear();
			for(int row=0; row < _labelRows; row++)
			{
				for(int col=0; col < _labelCols; col++)
				{
					// Labels are added row by row, so a label's index is row * LabelCols + col.
					// Each step moves by one label size plus one gap. With left margin 10, label
					// width 50 and gap 5, column 2 starts at 10 + (50 + 5) * 2 = 120 mm.
					float left = _sheetMarginLeft + (_labelWidth + _labelColMarginWidth) * col;
					float top  = _sheetMarginTop + (_labelHeight + _labelRowMarginHeight) * row;
					LabelData labelData = new LabelData(left, top, _labelWidth, _labelHeight,
						_labelMarginLeftRight, _labelMarginTopBottom);
					_labelDatas.Add(labelData);
				}
			}
		}

		/// <summary>
		/// シートオブジェクトのディープコピーを作って返します。
		/// </summary>
		/// <returns>SheetData型のオブジェクトのコピー</returns>
		public SheetData Copy()
		{
			MemoryStream stream = null;
			try
			{
				// Serializing into memory and reading it back copies everything reachable from
				// this object, including the labels. Every type in that graph must be
				// serializable, or Serialize throws.
				stream = new MemoryStream();
				BinaryFormatter formatter = new BinaryFormatter();

				// シリアライズしてメモリストリームに格納し、
				// ストリームの位置を元に戻します。
				formatter.Serialize(stream, this);
				// Rewinds so Deserialize reads from the start of what was just written.
				stream.Seek(0, SeekOrigin.Begin);

				// ストリームの内容を逆シリアライズしてメモリストリームに格納し、
				// ストリームを閉じます。

				SheetData copiedTarget = (SheetData) formatter.Deserialize(stream);
				// The copy starts with nothing selected, whatever the original had selected.
				copiedTarget._labelSelectedIndex = -1;

				return copiedTarget;
			}
			finally
			{
				// The stream is closed even when serialization fails.
				if(stream != null)
					stream.Close();
			}
		}

		/// <summary>
		/// Renders every label for the preview. Millimetre positions are multiplied by zoomFactor
		/// and drawn with millimetre page units, the same space SheetControl uses for its frame and
		/// hit test.
		/// </summary>
		public void DrawSheet(Graphics graphics, float zoomFactor)
		{
			GraphicsEx gx = new GraphicsEx(graphics);
			gx.PageUnit = GraphicsUnit.Millimeter;

			// ラベルに枠を書くペン
			using(Pen symbol = new Pen(Brushes.Black, 0.1f))
			{
				// ラベルのガイド枠描画用ペン
				using(Pen pen = new Pen(Color.LightCoral, 1.0f))
				{
					// 画像のない枠の背景
					using(Brush brush = new SolidBrush(Color.FromArgb(64, Color.LightCoral)))
					{
						// ラベル描画
						foreach(LabelData labelData in _labelDatas)
						{
							// Full label outline, inner margins included.
							RectangleF rectWithMargin = new RectangleF(
								labelData.Left * zoomFactor,
								labelData.Top * zoomFactor,
								labelData.Width * zoomFactor,
								labelData.Height * zoomFactor);

							// Usable area, moved in by the margins and sized from UsefulRectangle.
							RectangleF rectWithoutMargin = new RectangleF(
								(labelData.Left + labelData.MarginLeftRight) * zoomFactor,
								(labelData.Top + labelData.MarginTopBottom) * zoomFactor,
								labelData.UsefulRectangle.Width * zoomFactor,
								labelData.UsefulRectangle.Height * zoomFactor);

							Image image;
							// The captured image is drawn whether or not capture succeeded and is
							// disposed right after. A false result also covers the whole label
							// with a translucent coral fill at alpha 64 of 255.
							bool rc = labelData.CaptureLabel(out image);
							gx.DrawImage(image, rectWithoutMargin);
							image.Dispose();
							if(rc == false)
							{
								gx.FillRectangle(brush, rectWithMargin);
							}

							// 形状
							switch(_labelShape)
							{
								// Outline drawn with a 0.1 mm black pen; a shape other than these
								// two gets no outline.
								case LabelShape.Square:
									//ラベル枠描画（四角）
									gx.DrawRectangle(symbol, rectWithMargin.X, rectWithMargin.Y, rectWithMargin.Width, rectWithMargin.Height);
									break;
								case LabelShape.Circle:
									//ラベル枠描画（丸）
									gx.DrawRoundRectangle(symbol, rectWithMargin.X, rectWithMargin.Y, rectWithMargin.Width, rectWithMargin.Height, 1.0f);
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// シートを印刷します
		/// </summary>
		/// <param name="graphics">Graphicsオブジェクト</param>
		/// <param name="isPreview">印刷プレビューの場合true、実際に印刷する場合はfalse</param>
		public void PrintSheet(Graphics graphics,float printPositionLeft,float printPositionTop, bool isPreview)
		{
			// Prints at real size with millimetre page units and no zoom; the offsets come from
			// the parameters, not from the PrintPosition properties.
			GraphicsEx gx = new GraphicsEx(graphics);
			gx.PageUnit = GraphicsUnit.Millimeter;

			// One rich text box is reused for every label and disposed at the end.
			using(CustomRichTextBox richTextBox = new CustomRichTextBox())
			{
				//ラベルに枠を書くペン
				using(Pen pen = new Pen(Brushes.Black, 0.1f))
				{
					// ラベル印刷
					foreach(LabelData labelData in _labelDatas)
					{
						RectangleF rectWithMargin = new RectangleF(
							printPositionLeft + labelData.Left,
							printPositionTop + labelData.Top,
							labelData.Width,
							labelData.Height);

						RectangleF rectWithoutMargin = new RectangleF(
							rectWithMargin.Left + labelData.MarginLeftRight,
							rectWithMargin.Top + labelData.MarginTopBottom,
							labelData.UsefulRectangle.Width,
							labelData.UsefulRectangle.Height);

						// The box is sized in pixels to the label's usable area before its text is
						// set and painted.
						richTextBox.Size = new Size(
							(int) Unit.MillimeterToPixel(rectWithoutMargin.Width),
							(int) Unit.MillimeterToPixel(rectWithoutMargin.Height));

						// リッチテキストボックスのリッチテキスト形式の文字を代入
						richTextBox.Rtf = labelData.Rtf;

						// リッチテキストボックスを印刷先に書き出し
						richTextBox.PaintToGraphics(
							gx.Graphics,
							Unit.MillimeterToPixel(rectWithoutMargin.Left, 100),
							Unit.MillimeterToPixel(rectWithoutMargin.Top, 100),
							Unit.MillimeterToPixel(rectWithoutMargin.Width, 100), 
							Unit.MillimeterToPixel(rectWithoutMargin.Height, 100));

						// Outlines are drawn only in preview, so an actual print carries only the
						// label text.
						if(isPreview == true)
						{
							//ラベル枠描画
							switch(_labelShape)
							{
								case LabelShape.Square:
									gx.DrawRectangle(pen, rectWithMargin.X, rectWithMargin.Y, rectWithMargin.Width, rectWithMargin.Height);
									break;
								case LabelShape.Circle:
									gx.DrawRoundRectangle(pen, rectWithMargin.X, rectWithMargin.Y, rectWithMargin.Width, rectWithMargin.Height, 4.0f);
									break;
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
