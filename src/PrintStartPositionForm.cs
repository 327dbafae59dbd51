/*
 * A modal dialog in which the user picks the label where printing should start, on a sheet drawn
 * by the sheet control. The caller sets SheetData before showing the form, because both Load and
 * Closing read the control's SheetData. The caller then reads LabelSelectedIndex after an OK
 * result. Load clears the selection, and Closing refuses an OK close until a label has been
 * picked.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 印刷開始位置指定フォームの定義です。
	/// </summary>
	public class PrintStartPositionForm : System.Windows.Forms.Form
	{
		#region プライベート変数宣言

		/// <summary>
		/// デザインの初期化子が必要です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// キャンセルボタンです。
		/// </summary>
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// OK ボタンです。
		/// </summary>
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// シートコントロールです。
		/// </summary>
		private CaltaLor.ZenmeRel.PattoLabel.SheetControl ctrlSheet;

		/// <summary>
		/// コメント欄です。
		/// </summary>
		private System.Windows.Forms.Label lblComment;
		#endregion 

		#region Windows Form Designer generated code

		/// <summary>
		/// PrintStartPositionForm のインスタンスを初期化します。
		/// </summary>
		public PrintStartPositionForm()
		{
			//
			// Windows Form デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintStartPositionForm));
			this.ctrlSheet = new CaltaLor.ZenmeRel.PattoLabel.SheetControl();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblComment = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ctrlSheet
			// 
			this.ctrlSheet.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(134)), ((System.Byte)(134)), ((System.Byte)(134)));
			this.ctrlSheet.Location = new System.Drawing.Point(16, 40);
			this.ctrlSheet.Name = "ctrlSheet";
			this.ctrlSheet.SheetData = null;
			this.ctrlSheet.SheetPadding = 8;
			this.ctrlSheet.Size = new System.Drawing.Size(600, 504);
			this.ctrlSheet.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(546, 554);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "キャンセル";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(466, 554);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// lblComment
			// 
			this.lblComment.AutoSize = true;
			this.lblComment.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblComment.Location = new System.Drawing.Point(16, 16);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(204, 15);
			this.lblComment.TabIndex = 0;
			this.lblComment.Text = "印刷の開始ラベルを選択してください。";
			// 
			// PrintStartPositionForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.ClientSize = new System.Drawing.Size(634, 584);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.ctrlSheet);
			this.Controls.Add(this.lblComment);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintStartPositionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "印刷開始位置の変更";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PrintStartPositionForm_Closing);
			this.Load += new System.EventHandler(this.PrintStartPositionForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// シートデータを設定します。
		/// </summary>
		public SheetData SheetData
		{
			set { this.ctrlSheet.SheetData = value; }
		}

		/// <summary>
		/// 選択されたラベルのインデックスを取得します。
		/// </summary>
		public int LabelSelectedIndex
		{
			get
			{
				// Reads back through the sheet control's SheetData, so the value is whatever the
				// control recorded; -1 means no label was chosen.
				return this.ctrlSheet.SheetData.LabelSelectedIndex;
			}
		}

		#endregion

		#region イベントハンドラ

		/// <summary>
		/// 開始印刷位置指定フォームがロードされたときのイベントハンドラです。
		/// </summary>
		private void PrintStartPositionForm_Load(object sender, System.EventArgs e)
		{
			// Resetting to -1 on each load forces a fresh choice, so an index left over from
			// earlier use cannot satisfy the OK check.
			this.ctrlSheet.SheetData.LabelSelectedIndex = -1;
		}

		/// <summary>
		/// 開始印刷位置指定フォームが閉じられる際のイベントハンドラです。
		/// </summary>
		private void PrintStartPositionForm_Closing(object sender, CancelEventArgs e)
		{
			// Only an OK result is checked, and any other result closes without a prompt. Any
			// index of -1 or lower counts as no selection, and setting Cancel keeps the dialog
			// open so the user can pick a label.
			if(this.DialogResult == DialogResult.OK && this.ctrlSheet.SheetData.LabelSelectedIndex <= -1)
			{
				MessageBoxEx.ShowWarningDialog("印刷の開始ラベルを選択してください。");
				e.Cancel = true;
			}
		}
		#endregion
	}
}
