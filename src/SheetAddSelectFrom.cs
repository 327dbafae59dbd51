/*
 * A small dialog asking how to add a sheet: by copying the current sheet or from a template. Copy
 * is checked at start, and after OK or Cancel closes the dialog the caller reads the choice from
 * AddSelect.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// シート追加方法選択フォームの定義です。
	/// </summary>
	public class SheetAddSelectFrom : System.Windows.Forms.Form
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
		/// コピーして追加するラジオボタンです。
		/// </summary>
		private System.Windows.Forms.RadioButton optCopy;

		/// <summary>
		/// テンプレートから追加するラジオボタンです。
		/// </summary>
		private System.Windows.Forms.RadioButton optNew;

		/// <summary>
		/// コメント欄です。
		/// </summary>
		private System.Windows.Forms.Label lblComment;
		#endregion 

		#region Windows Form Designer generated code

		/// <summary>
		/// SheetAddSelectFrom のインスタンスを初期化します。
		/// </summary>
		public SheetAddSelectFrom()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SheetAddSelectFrom));
			this.lblComment = new System.Windows.Forms.Label();
			this.optCopy = new System.Windows.Forms.RadioButton();
			this.optNew = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblComment
			// 
			this.lblComment.AutoSize = true;
			this.lblComment.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblComment.Location = new System.Drawing.Point(16, 16);
			this.lblComment.Name = "lblComment";
			this.lblComment.TabIndex = 0;
			this.lblComment.Text = "追加するシートを選択してください。";
			// 
			// optCopy
			// 
			this.optCopy.Checked = true;
			this.optCopy.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.optCopy.Location = new System.Drawing.Point(32, 44);
			this.optCopy.Name = "optCopy";
			this.optCopy.Size = new System.Drawing.Size(280, 20);
			this.optCopy.TabIndex = 1;
			this.optCopy.TabStop = true;
			this.optCopy.Text = "現在のシートをコピーして追加する";
			// 
			// optNew
			// 
			this.optNew.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.optNew.Location = new System.Drawing.Point(32, 72);
			this.optNew.Name = "optNew";
			this.optNew.Size = new System.Drawing.Size(280, 20);
			this.optNew.TabIndex = 2;
			this.optNew.Text = "テンプレートから新しいシートを追加する";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(250, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "キャンセル";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(170, 108);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// SheetAddSelectFrom
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(340, 142);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.optNew);
			this.Controls.Add(this.optCopy);
			this.Controls.Add(this.lblComment);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SheetAddSelectFrom";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "シートの追加";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// 選択されたシートの追加方法を取得します。
		/// </summary>
		public AddSelectStyle AddSelect
		{
			// Only optNew is tested, so the two buttons in one group always map to exactly one
			// value: an unchecked optNew, including the untouched default, gives Copy.
			get { return this.optNew.Checked ? AddSelectStyle.New : AddSelectStyle.Copy; }
		}

		#endregion
	}
}
