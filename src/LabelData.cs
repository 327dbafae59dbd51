/*
 * Holds one label's position, size, margins and RTF text, and checks that text against the area
 * inside the margins. UsefulRectangle removes the margins from both sides. Its size, converted
 * with Unit.MillimeterToPixel, sets the bitmap that CaptureLabel draws the RTF into through
 * CustomRichTextBox. IsError runs the same capture and keeps only its success flag. IsEmpty reads
 * the plain text from a temporary RichTextBox, and Copy makes an independent copy by serializing
 * and deserializing the object.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace CaltaLor.ZenmeRel.PattoLabel
// ここから名前空間 CaltaLor.ZenmeRel.PattoLabelの中身
{
	/// <summary> ラベル1枚の仕様を扱うクラス </summary>
	[Serializable]
	public class LabelData
	{
		#region フィールド・プロパティ

		/// <summary> 左端の距離 </summary>
		private float _left = 0.0f;
		/// <summary>
		/// Left and Top have no setters, so only the six-argument constructor or deserialization in
		/// Copy gives them values.
		/// </summary>
		public float Left
		{
			get { return this._left; }
		}

		/// <summary> 上端の距離 </summary>
		private float _top = 0.0f;
		public float Top
		{
			get { return this._top; }
		}

		/// <summary> 幅 </summary>
		private float _width = 0.0f;
		public float Width
		{
			get { return this._width; }
			set { this._width = value; }
		}

		/// <summary> 高さ </summary>
		private float _height = 0.0f;
		public float Height
		{
			get { return this._height; }
			set { this._height = value; }
		}

		/// <summary> 左右のマージン </summary>
		private float _marginLeftRight = 0.0f;
		public float MarginLeftRight
		{
			get { return this._marginLeftRight; }
			set { this._marginLeftRight = value; }
		}

		/// <summary> 上下のマージン </summary>
		private float _marginTopBottom = 0.0f;
		public float MarginTopBottom
		{
			get { return this._marginTopBottom; }
			set { this._marginTopBottom = value; }
		}
		
		/// <summary> マージンを除いた領域の範囲 </summary>
		public RectangleF UsefulRectangle
		{
			// Each margin is removed from both sides. A 50 x 30 label with margins 2 and 3 gives a
			// rectangle at (2, 3) sized 46 x 24. Nothing clamps the result, so margins over half
			// the size give a negative width or height.
			get
			{
				return new RectangleF(
					this._marginLeftRight,
					this._marginTopBottom,
					this._width - this._marginLeftRight * 2,
					this._height - this._marginTopBottom * 2);
			}
		}

		/// <summary> ラベルの文字情報(RTF) </summary>
		private string _rtf = string.Empty;
		/// <summary>
		/// An empty string means no content; Clear restores it, and IsEmpty reports it as empty.
		/// </summary>
		public string Rtf
		{
			get { return this._rtf; }
			set { this._rtf = value; }
		}

		#endregion


		/// <summary>
		/// 何もしないコンストラクタ
		/// </summary>
		public LabelData()
		{ }
		
		/// <summary>
		/// 位置と大きさを指定してラベルを設定するコンストラクタ
		/// </summary>
		/// <param name="left">左端の距離</param>
		/// <param name="top">上端の距離</param>
		/// <param name="width">幅</param>
		/// <param name="height">高さ</param>
		/// <param name="marginLeftRight">左右のマージン</param>
		/// <param name="marginTopBottom">上下のマージン</param>
		public LabelData(float left, float top, float width, float height, float marginLeftRight, float marginTopBottom)
		{
			this._left = left;
			this._top = top;
			this._width = width;
			this._height = height;
			this._marginLeftRight = marginLeftRight;
			this._marginTopBottom = marginTopBottom;
		}

		#region その他のメソッド

		/// <summary>
		/// このインスタンスを複製する。
		/// </summary>
        /// <returns>複製されたLabelData型のデータ</returns>
		public LabelData Copy()
		{
			// Declared outside the try so that finally can close it even when Serialize or
			// Deserialize throws.
			MemoryStream stream = null;
			try
			{
				stream = new MemoryStream();
				BinaryFormatter formatter = new BinaryFormatter();
				// The whole object graph is written and read back, so the returned object shares
				// no state with this one.
				formatter.Serialize(stream, this);

				// MemoryStreamの位置を0に戻す。
				stream.Seek(0, SeekOrigin.Begin);

				// オブジェクトの複製。
				LabelData copiedTarget = (LabelData)formatter.Deserialize(stream);

				return copiedTarget;
			}
			finally
			{
				if (stream != null) stream.Close();
			}
		}

		/// <summary>
		/// ラベルの情報をクリアする
		/// </summary>
		public void Clear()
		{
			// Only the text is reset; position, size and margins stay, which lets
			// ShiftLabelStartPosition empty a slot after moving its text.
			this._rtf = string.Empty;
		}

		/// <summary>
		/// ラベルが空かどうか。
		/// 書式情報があっても文字がなければ true を返す。
		/// </summary>
		/// <returns> ラベルが空かどうか。 </returns>
		public bool IsEmpty()
		{
			using (RichTextBox rtb = new RichTextBox())
			{
				rtb.Rtf = this._rtf;
				// Tests the text the control extracts, not the RTF string, so RTF with formatting
				// but no characters counts as empty.
				return rtb.Text.Length <= 0;
			}
		}

		/// <summary>
		/// ラベルが表示できない不正なデータを表示しているかどうか。
		/// 突出した文字の判定は、こちら。
		/// </summary>
		/// <returns>ラベルが表示できない不正なデータを表示しているかどうか。</returns>
		public bool IsError()
		{
			Image img;
			// CaptureLabel assigns the out image before it draws, so the image exists here and is
			// disposed because only the flag is needed.
			bool isError = !CaptureLabel(out img);
			img.Dispose();
			return isError;
		}

		/// <summary>
		/// ラベルを表示できる形でイメージにキャプチャする。
		/// </summary>
		/// <param name="labelCaptureImage">キャプチャされるイメージ</param>
		/// <returns>正しくキャプチャができたか。</returns>
		public bool CaptureLabel(out Image labelCaptureImage)
		{
			// 描画が成功したかどうか
			bool isPrinted = false;

			// ラベルキャプチャイメージの初期化
			labelCaptureImage = new Bitmap((int)Unit.MillimeterToPixel(this.UsefulRectangle.Width), (int)Unit.MillimeterToPixel(this.UsefulRectangle.Height));

			// The graphics object and the text box are disposed on exit, but the bitmap is not,
			// because the caller owns it through the out parameter.
			using (Graphics labelCaptureGraphics = Graphics.FromImage(labelCaptureImage))
			{
				using (CustomRichTextBox rtb = new CustomRichTextBox())
				{
					// ラベルキャプチャの準備
					rtb.ClientSize = labelCaptureImage.Size;
					// The control is sized to the bitmap before the RTF is loaded. The result of
					// PaintToGraphics is the first success flag.
					rtb.Rtf = this._rtf;
					
					// ラベルの実寸描画
					isPrinted = rtb.PaintToGraphics(labelCaptureGraphics, 0f, 0f, Unit.MillimeterToPixel(this.UsefulRectangle.Width, 100), Unit.MillimeterToPixel(this.UsefulRectangle.Height, 100));

					// 描画エラーまたはラベルからはみ出した文字があるかどうか
					if (rtb.IsProtrudeChar()) isPrinted = false;
				}
			}

			// False when PaintToGraphics fails or IsProtrudeChar reports text outside the control;
			// the image is handed back either way.
			return isPrinted;
		}

		#endregion
	}
}
