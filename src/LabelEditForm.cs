/*
 * A fixed-size dialog holding one LabelEditControl and OK/Cancel buttons whose DialogResult closes
 * it, with Enter and Esc pressing them through AcceptButton and CancelButton. LabelData passes
 * straight to the control, and setting it also resizes the dialog to fit.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// ラベル編集フォームの定義です。
	/// </summary>
	public class LabelEditForm : System.Windows.Forms.Form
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
		/// ラベル編集コントロールです。
		/// </summary>
		private CaltaLor.ZenmeRel.PattoLabel.LabelEditControl ctrlLabelEdit;
		#endregion 

		#region Windows Form Designer generated code

		/// <summary>
		/// LabelEditForm のインスタンスを初期化します。
		/// </summary>
		public LabelEditForm()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LabelEditForm));
			this.ctrlLabelEdit = new CaltaLor.ZenmeRel.PattoLabel.LabelEditControl();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ctrlLabelEdit
			// 
			this.ctrlLabelEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.ctrlLabelEdit.Location = new System.Drawing.Point(16, 16);
			this.ctrlLabelEdit.Name = "ctrlLabelEdit";
			this.ctrlLabelEdit.Size = new System.Drawing.Size(528, 488);
			this.ctrlLabelEdit.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(470, 518);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "キャンセル";
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(390, 518);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// LabelEditForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(560, 552);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.ctrlLabelEdit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LabelEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ラベルの編集";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// 編集するラベルデータを取得/設定します。
		/// </summary>
		public LabelData LabelData
		{
			get { return this.ctrlLabelEdit.LabelData; }
			set
			{
				// The control takes the data first because the new size is read from its Right and
				// Bottom: 16 px spare on the right and 48 below for the buttons, which are
				// anchored bottom-right and so follow the new edge.
				this.ctrlLabelEdit.LabelData = value;
				// ラベルの大きさに合わせたコントロールが収まるようにフォームの大きさを変える
				this.ClientSize = new Size(this.ctrlLabelEdit.Right + 16, this.ctrlLabelEdit.Bottom + 48);
			}
		}

		#endregion
	}
}
