/*
 * Lets the user pick a zoom percentage for an image and previews the scaled result in an area the
 * size of a label. The numeric box and the track bar both run from 1 to 500 and copy their values
 * into each other, and each change repaints the preview panel. The Image getter builds a new
 * scaled Bitmap from the stored original on every read, and the paint and closing handlers dispose
 * that bitmap after use. Closing with OK is cancelled with a warning when the scaled image does
 * not fit inside the preview's client area, and LabelUsefulSize resizes the preview and the dialog
 * to fit a label's usable size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// 画像の表示倍率を指定するフォームです。
	/// </summary>
	public class ImageZoomFactorForm : System.Windows.Forms.Form
	{
		#region フィールド

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.Windows.Forms.NumericUpDown nupZoomFactor;
		private System.Windows.Forms.Label lblZoomFactor;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Its client size is the label's usable area: the paint handler draws the scaled image
		/// from its top-left corner, and closing with OK compares the image against it.
		/// </summary>
		private CaltaLor.ZenmeRel.PattoLabel.CustomPanel pnlPreview;
		private System.Windows.Forms.TrackBar trackZoomFactor;
		private System.Windows.Forms.Panel pnlControls;
		private System.Windows.Forms.Panel pnlButtons;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The original, unscaled image; it is never resized itself, because the Image getter
		/// derives a scaled copy from it on each read.
		/// </summary>
		private Image _image = null;

		#endregion
		#region コンストラクタ

		/// <summary>
		/// ImageZoomFactorForm を初期化します。
		/// </summary>
		public ImageZoomFactorForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		#endregion
		#region リソースの後始末

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region コンポーネント デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageZoomFactorForm));
			this.nupZoomFactor = new System.Windows.Forms.NumericUpDown();
			this.lblZoomFactor = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlPreview = new CaltaLor.ZenmeRel.PattoLabel.CustomPanel();
			this.trackZoomFactor = new System.Windows.Forms.TrackBar();
			this.pnlControls = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.nupZoomFactor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackZoomFactor)).BeginInit();
			this.pnlControls.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// nupZoomFactor
			// 
			this.nupZoomFactor.Dock = System.Windows.Forms.DockStyle.Left;
			this.nupZoomFactor.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.nupZoomFactor.Location = new System.Drawing.Point(-17, 0);
			this.nupZoomFactor.Maximum = new System.Decimal(new int[] {
																		  500,
																		  0,
																		  0,
																		  0});
			this.nupZoomFactor.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.nupZoomFactor.Name = "nupZoomFactor";
			this.nupZoomFactor.Size = new System.Drawing.Size(80, 23);
			this.nupZoomFactor.TabIndex = 0;
			this.nupZoomFactor.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.nupZoomFactor.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
			this.nupZoomFactor.Value = new System.Decimal(new int[] {
																		100,
																		0,
																		0,
																		0});
			this.nupZoomFactor.Validated += new System.EventHandler(this.nupZoomFactor_Validated);
			this.nupZoomFactor.ValueChanged += new System.EventHandler(this.nupZoomFactor_ValueChanged);
			// 
			// lblZoomFactor
			// 
			this.lblZoomFactor.AutoSize = true;
			this.lblZoomFactor.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblZoomFactor.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblZoomFactor.Location = new System.Drawing.Point(63, 0);
			this.lblZoomFactor.Name = "lblZoomFactor";
			this.lblZoomFactor.Size = new System.Drawing.Size(17, 22);
			this.lblZoomFactor.TabIndex = 1;
			this.lblZoomFactor.Text = "%";
			this.lblZoomFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(0, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(85, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			// 
			// pnlPreview
			// 
			this.pnlPreview.BackColor = System.Drawing.Color.White;
			this.pnlPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlPreview.Location = new System.Drawing.Point(8, 8);
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.Size = new System.Drawing.Size(504, 40);
			this.pnlPreview.TabIndex = 4;
			this.pnlPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPreview_Paint);
			// 
			// trackZoomFactor
			// 
			this.trackZoomFactor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackZoomFactor.Location = new System.Drawing.Point(80, 0);
			this.trackZoomFactor.Maximum = 500;
			this.trackZoomFactor.Minimum = 1;
			this.trackZoomFactor.Name = "trackZoomFactor";
			this.trackZoomFactor.Size = new System.Drawing.Size(424, 24);
			this.trackZoomFactor.TabIndex = 5;
			this.trackZoomFactor.TabStop = false;
			this.trackZoomFactor.TickFrequency = 0;
			this.trackZoomFactor.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackZoomFactor.Value = 100;
			this.trackZoomFactor.Scroll += new System.EventHandler(this.trackZoomFactor_Scroll);
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.trackZoomFactor);
			this.pnlControls.Controls.Add(this.lblZoomFactor);
			this.pnlControls.Controls.Add(this.nupZoomFactor);
			this.pnlControls.DockPadding.Left = -17;
			this.pnlControls.Location = new System.Drawing.Point(8, 48);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(504, 24);
			this.pnlControls.TabIndex = 6;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Location = new System.Drawing.Point(352, 72);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(160, 24);
			this.pnlButtons.TabIndex = 7;
			// 
			// ImageZoomFactorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.ClientSize = new System.Drawing.Size(522, 103);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.pnlControls);
			this.Controls.Add(this.pnlPreview);
			this.DockPadding.All = 16;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImageZoomFactorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "画像のサイズ指定";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ImageZoomFactorForm_Closing);
			this.Load += new System.EventHandler(this.ImageZoomFactorForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.nupZoomFactor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackZoomFactor)).EndInit();
			this.pnlControls.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region プロパティ

		/// <summary>
		/// 表示するイメージを取得または設定します。
		/// </summary>
		public Image Image
		{
			get
			{
				if(_image != null)
				{
					// 補間されたビットマップを生成して返す
					int width	= Math.Max((int)(_image.Width * this.ZoomFactor), 1);
					// Each side is truncated and then raised to at least 1 pixel: a 50 px side at
					// 1% gives 0.5, which truncates to 0, so 1 is used; a 200 px side at 150%
					// gives 300.
					int height	= Math.Max((int)(_image.Height * this.ZoomFactor), 1);

					// A new Bitmap is returned on every read, so each caller owns it and must
					// dispose it; two reads give two separate bitmaps.
					return new Bitmap(_image, width, height);
				}
				else
				{
					return _image;
				}
			}
			set
			{
				_image = value;
			}
		}

		/// <summary>
		/// ラベルの有効サイズを設定します。
		/// </summary>
		public Size LabelUsefulSize
		{
			// The control panel is placed 2 px below the preview. For a 300 x 60 usable size the
			// client height is 60 + 24 + 24 + 40 = 148. The width is the larger of 332 and the
			// button panel's width plus twice its right-hand gap. The button panel is anchored
			// bottom-right, so it follows the new client size.
			set
			{
				// プレビューコントロールのクライアント幅をラベルの有効サイズにする
				pnlPreview.ClientSize = value;

				// コントロールパネルの位置を調整する
				pnlControls.Location = new Point(pnlControls.Location.X, pnlPreview.Location.Y + pnlPreview.Size.Height + 2);

				// ラベルの有効サイズからクライアントサイズを計算する
				this.ClientSize = new Size(Math.Max(value.Width + 32, pnlButtons.Size.Width + (this.Size.Width - (pnlButtons.Location.X + pnlButtons.Size.Width)) * 2), value.Height + pnlControls.Height + btnOK.Height + 40);

				// コントロールパネルの幅を調整する
				pnlControls.Size = new Size(this.Width - 32, pnlControls.Size.Height);
			}
		}
		#endregion
		#region 制御用プロパティ

		/// <summary>
		/// 表示倍率を百分率を浮動小数点型で取得します。
		/// </summary>
		private float ZoomFactor
		{
			get
			{
				// Decimal division keeps the fraction, so 150 gives 1.5 and the minimum of 1 gives
				// 0.01, which puts the result between 0.01 and 5.
				return (float)(this.nupZoomFactor.Value / 100);
			}
		}
		#endregion

		#region イベント

		/// <summary>
		/// ロード時の処理
		/// </summary>
		private void ImageZoomFactorForm_Load(object sender, EventArgs e)
		{
			// 親ウィンドウの中央に配置する
			this.Location = new Point(this.Owner.Left + (this.Owner.Width - this.Width) / 2, this.Owner.Top + (this.Owner.Height - this.Height) / 2);
		}

		/// <summary>
		/// クローズ時の処理
		/// </summary>
		private void ImageZoomFactorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only an OK result is checked; any other result closes without this size check.
			if(this.DialogResult == DialogResult.OK)
			{
				Image image = this.Image;

				// プレビュー領域から画像サイズがはみ出ていないかを調べる
				if(image.Width >= pnlPreview.ClientSize.Width || image.Height >= pnlPreview.ClientSize.Height)
				{
					MessageBoxEx.ShowWarningDialog("画像がラベルからはみ出しています。");
					// The test uses >=, so an image exactly as wide or as tall as the preview
					// client area is also rejected; a 200 px client width rejects a 200 px image.
					// Setting Cancel keeps the dialog open for another value.
					e.Cancel = true;
				}
				// Runs on both the accepted and the rejected path, because the getter made a fresh
				// bitmap just for this check.
				image.Dispose();
			}
		}

		#region コントロールのイベントプロシージャ

		/// <summary>
		/// プレビューパネルのペイント時のイベント
		/// </summary>
		private void pnlPreview_Paint(object sender, PaintEventArgs e)
		{
			// The field is tested rather than the property, so no bitmap is built when no image is
			// set.
			if(_image != null)
			{
				// イメージを表示する
				Image image = this.Image;
				e.Graphics.DrawImage(image, 0, 0);
				
				// 画像サイズの枠線を引く
				e.Graphics.DrawRectangle(Pens.Black, 0, 0, image.Width, image.Height);
				// Each paint builds its own scaled bitmap, so it is released as soon as drawing is
				// done.
				image.Dispose();
			}
		}

		/// <summary>
		/// 表示倍率テキスト更新時の処理
		/// </summary>
		private void nupZoomFactor_ValueChanged(object sender, EventArgs e)
		{
			// トラックバーに表示倍率を反映する
			trackZoomFactor.Value = (int)nupZoomFactor.Value;
			
			// 画像プレビューを再描画する
			pnlPreview.Refresh();
		}

		/// <summary>
		/// 表示倍率テキストフォーカス喪失時の処理
		/// </summary>
		private void nupZoomFactor_Validated(object sender, EventArgs e)
		{
			// トラックバーに表示倍率を反映する
			trackZoomFactor.Value = (int)nupZoomFactor.Value;
			
			// 画像プレビューを再描画する
			pnlPreview.Refresh();
		}

		/// <summary>
		/// 表示倍率トラックバーのスクロール時の処理
		/// </summary>
		private void trackZoomFactor_Scroll(object sender, EventArgs e)
		{
			// 表示倍率テキストにトラックバーの値を反映する
			nupZoomFactor.Value = trackZoomFactor.Value;
			
			// 画像プレビューを再描画する
			pnlPreview.Refresh();
		}
		#endregion
		#endregion
	}
}
