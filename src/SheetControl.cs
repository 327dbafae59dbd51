/*
 * Shows a label sheet as a scaled preview inside a white panel and lets the user pick labels on
 * it. Assigning SheetData runs SetData. SetData fits the panel to the control while keeping the
 * sheet's proportions, computes the zoom factor and renders the labels once into a cached bitmap
 * through SheetData.DrawSheet. Painting copies that bitmap and draws a frame around the selected
 * label. A left click hit-tests the labels and stores the selected index in the SheetData, and a
 * double click on a label raises LabelDoubleClick.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// SheetControl の概要の説明です。
	/// </summary>
	/// <history date="2003/05/20">新規作成</history>
	/// <history date="2003/05/20">ラベルシート印刷機能追加</history>
	/// <history date="2003/05/20">ラベル詳細機能追加</history>
	/// <history date="2003/08/08">シートの画像がある枠の位置を修正</history>
	/// <history date="2003/08/11">ラベルシートの四方の余白を削除</history>
	/// <history date="2003/08/11">シートの余白以外にコントロールの余白を持つ機能追加。</history>
	/// <history date="2003/08/11">選択枠を描く機能を追加</history>
	/// <history date="2003/08/11">ラベル位置選択機能追加</history>
	/// <history date="2003/10/18">キャプチャの高さがおかしくなるのを修正(10/20)。</history>
	public class SheetControl : System.Windows.Forms.UserControl
	{
		#region 自分で追加した部品

		CustomPanel pnlSheet;

		#endregion

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Pixels left free on each side between the control's edge and the sheet panel.
		/// </summary>
		int _sheetPadding = 8;			// シートの周りの余白
		/// <summary>
		/// Panel size in pixels divided by the sheet size converted to pixels. Label millimetre
		/// coordinates are multiplied by it and drawn in millimetre page units, so the whole sheet
		/// fits the panel. SetData recomputes it.
		/// </summary>
		float _zoomFactor = 1.0f;		// ミリ⇔ピクセルの倍率

		SheetData _sheetData = null;

		/// <summary>
		/// Pre-rendered image of the whole sheet at the current zoom, owned by this control;
		/// SetData replaces it and Dispose releases it.
		/// </summary>
		Bitmap _sheetCaptureImage = null;

		#region イベント

		/// <summary>
		/// ラベルダブルクリック時のイベントの引数
		/// </summary>
		/// <history date="2003/05/21">新規作成</history>
		public class LabelEventArgs : EventArgs
		{
			LabelData _labelData;

			/// <summary>
			/// ラベルデータ
			/// </summary>
			public LabelData LabelData
			{
				get { return _labelData; }
				set { _labelData = value; }
			}

			public LabelEventArgs()
			{
			}

			public LabelEventArgs(LabelData labelData)
			{
				_labelData = labelData;
			}

		}

		/// <summary>
		/// ラベルダブルクリック時のイベントのハンドラー
		/// </summary>
		/// <history date="2003/05/21">新規作成</history>
		public delegate void LabelDoubleClickEventHandler(object sender, LabelEventArgs e);

		/// <summary>
		/// ラベルダブルクリック時に発生するイベント
		/// </summary>
		/// <history date="2003/05/21">新規作成</history>
		public event LabelDoubleClickEventHandler LabelDoubleClick;

		#endregion

		#region コンストラクタ

		public SheetControl()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Component Designer generated code

		#region IDispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The cached sheet bitmap is a GDI resource owned here, so it is released together
				// with the designer components.
				if(_sheetCaptureImage != null) _sheetCaptureImage.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Using Windows.Forms Designer Generated

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlSheet = new CustomPanel();
			this.SuspendLayout();
			// 
			// pnlSheet
			// 
			this.pnlSheet.BackColor = System.Drawing.Color.White;
			this.pnlSheet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlSheet.Location = new System.Drawing.Point(8, 8);
			this.pnlSheet.Name = "pnlSheet";
			this.pnlSheet.Size = new System.Drawing.Size(480, 480);
			this.pnlSheet.TabIndex = 0;
			this.pnlSheet.Visible = false;
			this.pnlSheet.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSheet_Paint);
			this.pnlSheet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlSheet_MouseDown);
			// 
			// SheetControl
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(134)), ((System.Byte)(134)), ((System.Byte)(134)));
			this.Controls.Add(this.pnlSheet);
			this.Name = "SheetControl";
			this.Size = new System.Drawing.Size(496, 496);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		/// <summary>
		/// シートの余白プロパティ
		/// </summary>
		/// <history date="2003/08/11">新規作成</history>
		public int SheetPadding
		{
			get { return _sheetPadding; }
			// Only SetData reads this value, so a change takes effect the next time SheetData is
			// assigned.
			set { _sheetPadding = value; }
		}

		/// <summary>
		/// シートデータプロパティ
		/// </summary>
		/// <history date="2003/05/20">新規作成</history>
		public SheetData SheetData
		{
			get
			{
				return _sheetData;
			}
			set
			{
				_sheetData = value;
				// Every assignment, even of the same object, recomputes the layout and rebuilds
				// the cached image; null hides the panel.
				this.SetData();
			}
		}



		/// <summary>
		/// シートデータ設定
		/// </summary>
		/// <history date="2003/05/20">新規作成</history>
		private void SetData()
		{
			if(this.DesignMode == true)
				return;

			//-------------------------------
			// シートのサイズ＆位置計算

			if(_sheetData == null)
			{
				pnlSheet.Hide();
				return;
			}

			// 印刷領域のサイズ計算
			float paperLeft=0, paperTop=0, paperWidth=0, paperHeight=0;
			Graphics gx;

			// The usable area is the client rectangle minus the padding on every side; one side is
			// then shrunk to match the sheet's aspect.
			paperLeft = this.ClientRectangle.Left + _sheetPadding;
			paperTop  = this.ClientRectangle.Top + _sheetPadding;
			paperWidth  = this.ClientRectangle.Width - _sheetPadding * 2;
			paperHeight = this.ClientRectangle.Height - _sheetPadding * 2;

			// シートの向きを調べる
			if(_sheetData.SheetLandscape == false)
			{
				// 縦長(幅<高さ)の設定の場合
				// 余白を調整して中央に寄せる
				paperWidth = paperHeight * _sheetData.SheetAspect;	//仮パネル幅
				// Portrait: the panel keeps the full usable height, its width is that height times
				// SheetAspect, and it is centred horizontally. For a 496x496 control with padding
				// 8 the height is 480; a 210x297 mm sheet gives a width of about 339.4 and a left
				// of about (496 - 339.4) / 2 = 78.3.
				paperLeft = (this.ClientRectangle.Width - paperWidth) / 2f;

				// シートの倍率を計算する
				_zoomFactor = paperHeight / Unit.MillimeterToPixel(_sheetData.SheetHeight);
			}
			else
			{
				// 横長(幅>高さ)の設定の場合

				// 余白を調整して中央に寄せる
				paperHeight = paperWidth * _sheetData.SheetAspect;	//仮パネル高さ
				// Landscape works the other way round: full usable width, a height of width times
				// SheetAspect, centred vertically, and the zoom taken from the widths.
				paperTop = (this.ClientRectangle.Height - paperHeight) / 2f;

				// シートの倍率を計算する
				_zoomFactor = paperWidth / Unit.MillimeterToPixel(_sheetData.SheetWidth);
			}

			// プロパティに物差しの単位を設定
			pnlSheet.Left   = (int) paperLeft;
			// Values are truncated to whole pixels, and the bitmap below takes its size from the
			// truncated panel.
			pnlSheet.Top    = (int) paperTop;
			pnlSheet.Width  = (int) paperWidth;
			pnlSheet.Height = (int) paperHeight;


			// キャプチャイメージを作る
			if(_sheetCaptureImage != null) _sheetCaptureImage.Dispose();
			// The bitmap matches the panel exactly, so Paint draws it at the origin without
			// scaling.
			_sheetCaptureImage = new Bitmap(pnlSheet.Width, pnlSheet.Height);

			// シートデータから印刷するgxにバインドする
			// 単位はgxのまま、拡大率を入れることでピクセル単位となる。
			gx = Graphics.FromImage(_sheetCaptureImage);
			try
			{

				// ページをキャプチャ
				_sheetData.DrawSheet(gx, _zoomFactor);
			}
			finally
			{
				if(gx != null)
					gx.Dispose();
			}

			pnlSheet.Show();
			pnlSheet.Refresh();
		}

		#region イベント処理

		/// <summary>
		/// パネル描画イベント処理
		/// </summary>
		/// <param name="sender">パネルインスタンス</param>
		/// <param name="e">パネル描画イベントの引数</param>
		/// <history date="2003/05/20">新規作成</history>
		private void pnlSheet_Paint(object sender, PaintEventArgs e)
		{
			// シートの情報が設定されていない場合は、描画しない。
			if(_sheetData == null)
				return;

			//-------------------------------
			// キャプチャしたイメージ描画
			e.Graphics.DrawImage(_sheetCaptureImage, new PointF(0,0));

			// 選択ラベルがあるかチェック
			if(_sheetData.LabelSelectedItem != null)
			{
				//ラベル表示のときは ミリ表示モードに
				e.Graphics.PageUnit = GraphicsUnit.Millimeter;

				//-------------------------------
				// 枠描画
				using(Pen pen = new Pen(Color.LightCoral, 1.0f))
				{
					// Uses millimetre page units and the same zoom as DrawSheet, so the frame
					// lines up with the label in the cached image.
					e.Graphics.DrawRectangle(pen,
						_sheetData.LabelSelectedItem.Left * _zoomFactor,
						_sheetData.LabelSelectedItem.Top * _zoomFactor,
						_sheetData.LabelSelectedItem.Width * _zoomFactor,
						_sheetData.LabelSelectedItem.Height * _zoomFactor);
				}
			}
		}

		/// <summary>
		/// マウスダウン時に発生するイベントの処理
		/// </summary>
		/// <param name="sender">マウスダウンイベントの発生したオブジェクト</param>
		/// <param name="e">マウスダウンイベントの引数</param>
		/// <history date="2003/05/21">新規作成</history>
		/// <history date="2003/08/11">ミリ⇔ピクセルの倍率計算おかしくなっていたのを修正。</history>
		private void pnlSheet_MouseDown(object sender, MouseEventArgs e)
		{
			if(_sheetData == null)
				return;

			// 左マウスボタンチェック
			if(e.Button != MouseButtons.Left)
				return;

			// クリックした場所にあるラベルを探す
			LabelData labelData = HitTest(new Point(e.X, e.Y));
			// HitTest has already updated the sheet's selected index, whether or not a label was
			// hit.
			if(labelData != null)
			{
				// A single click repaints so the frame moves to the new label. The second click of
				// a double click raises the event instead, and higher click counts do nothing.
				if(e.Clicks == 1)
				{
					// 再描画
					this.Refresh();
				}
				else if(e.Clicks == 2)
				{
					// ラベルダブルクリックイベントを発生させる
					this.OnLabelDoubleClick(new LabelEventArgs(labelData));
				}
			}
			else
			{
				// The cleared selection's frame is taken away.
				this.Refresh();
			}
		}

		/// <summary>
		/// ラベルダブルクリック時に発生するイベントの処理
		/// </summary>
		/// <param name="e">ダブルクリックイベント引数</param>
		/// <history date="2003/05/21">新規作成</history>
		protected virtual void OnLabelDoubleClick(LabelEventArgs e)
		{
			// The event field is null while no handler is attached.
			if(LabelDoubleClick != null)
			{
				LabelDoubleClick(this, e);
			}
		}

		/// <summary>
		/// クリックした場所にあるラベルオブジェクトを探す
		/// </summary>
		/// <param name="pix">物差し単位＝ピクセル</param>
		/// <returns>ヒットしたラベルオブジェクト。なければnull。</returns>
		/// <history date="2003/05/27">新規作成</history>
		/// <history date="2003/08/11">選択しているラベルのインデックスを保持する機能追加</history>
		private LabelData HitTest(Point pix)
		{
			// Labels are tested in collection order and the first that contains the point wins.
			for(int index=0; index < _sheetData.LabelDatas.Count; index++)
			{
				LabelData labelData = _sheetData.LabelDatas[index];

				// 印刷領域の寸法に変換
				RectangleF rectWithMargin = new RectangleF(
					labelData.Left * _zoomFactor,
					labelData.Top * _zoomFactor,
					labelData.Width * _zoomFactor,
					labelData.Height * _zoomFactor);

				// Converts the mouse point from pixels to millimetres and compares it with the
				// zoomed label rectangle, the same space the frame is drawn in.
				if(rectWithMargin.Contains(Unit.PixelToMillimeter(pix.X), Unit.PixelToMillimeter(pix.Y)))
				{
					// The selection lives in the SheetData itself, which Paint reads to draw the
					// frame.
					_sheetData.LabelSelectedIndex = index;
					return labelData;
				}
			}

			// 選択しているラベル無し
			_sheetData.LabelSelectedIndex = -1;

			return null;
		}

		#endregion
	}
}
