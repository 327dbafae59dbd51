/*
 * A wizard page that lists template files from the template directory, shows the details of the
 * selected one and turns it into label data when the user moves on. LoadTemplate reads every file
 * with the template extension into SheetData, fills the sorted list box and selects the first
 * entry, which shows the product number, description and preview. Add copies a chosen file into
 * the directory, and Delete removes the selected template's file after confirmation; both then
 * reload the list. Next requires a selection and builds _pattoLabelData from it, and Back clears
 * the collection. Each handler shows the wait cursor and restores the default cursor in a finally
 * block.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// テンプレート選択ウィザードコンポーネント
	/// </summary>
	public class TemplateSelectWizard : WizardBase
	{
		#region フィールド

		private System.Windows.Forms.Panel pnlTemplateList;
		private System.Windows.Forms.Label lblTemplateInfomation;
		/// <summary>
		/// Sorted is on, so list positions need not match collection order; the selection is always
		/// read back through SelectedItem.
		/// </summary>
		private System.Windows.Forms.ListBox lstTemplateList;
		private System.Windows.Forms.Panel pnlTemplate;
		private System.Windows.Forms.PictureBox picTemplate;
		private CustomButton btnDeleteTemplte;
		private CustomButton btnAddTemplate;
		private CaltaLor.ZenmeRel.PattoLabel.SheetControl sheetPreview;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox picDescription;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds the SheetData objects read by LoadTemplate; the list box holds the same instances.
		/// </summary>
		private SheetDataCollecion _templateCollection = new SheetDataCollecion();

		#endregion
		#region コンストラクタ

		/// <summary>
		/// テンプレート選択ウィザードコンポーネントを初期化します。
		/// </summary>
		public TemplateSelectWizard()
		{
			// この呼び出しはデザイナーで必要です。
			InitializeComponent();
		}

		#endregion
		#region リソースの後始末

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		#region コンポーネント デザイナ生成コード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタでこのメソッドの
		/// 内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TemplateSelectWizard));
			this.pnlTemplateList = new System.Windows.Forms.Panel();
			this.sheetPreview = new CaltaLor.ZenmeRel.PattoLabel.SheetControl();
			this.lblTemplateInfomation = new System.Windows.Forms.Label();
			this.lstTemplateList = new System.Windows.Forms.ListBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pnlTemplate = new System.Windows.Forms.Panel();
			this.btnDeleteTemplte = new CustomButton();
			this.btnAddTemplate = new CustomButton();
			this.picTemplate = new System.Windows.Forms.PictureBox();
			this.picDescription = new System.Windows.Forms.PictureBox();
			this.pnlWork.SuspendLayout();
			this.pnlWorkBackground.SuspendLayout();
			this.pnlTool.SuspendLayout();
			this.pnlTopMenu.SuspendLayout();
			this.pnlToolCommon.SuspendLayout();
			this.pnlStep.SuspendLayout();
			this.pnlToolGeneral.SuspendLayout();
			this.pnlTemplateList.SuspendLayout();
			this.pnlTemplate.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlWork
			// 
			this.pnlWork.Name = "pnlWork";
			// 
			// pnlWorkBackground
			// 
			this.pnlWorkBackground.Controls.Add(this.pnlTemplateList);
			this.pnlWorkBackground.Name = "pnlWorkBackground";
			// 
			// lblProductNumber
			// 
			this.lblProductNumber.Name = "lblProductNumber";
			// 
			// pnlTool
			// 
			this.pnlTool.Controls.Add(this.pnlTemplate);
			this.pnlTool.Controls.Add(this.picDescription);
			this.pnlTool.Name = "pnlTool";
			this.pnlTool.Controls.SetChildIndex(this.picDescription, 0);
			this.pnlTool.Controls.SetChildIndex(this.pnlTemplate, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
			// 
			// btnBack
			// 
			this.btnBack.Name = "btnBack";
			this.btnBack.TabIndex = 1;
			// 
			// btnEnd
			// 
			this.btnEnd.Name = "btnEnd";
			this.btnEnd.TabIndex = 3;
			// 
			// btnNext
			// 
			this.btnNext.Name = "btnNext";
			this.btnNext.TabIndex = 2;
			// 
			// pnlTopMenu
			// 
			this.pnlTopMenu.Name = "pnlTopMenu";
			// 
			// pnlToolCommon
			// 
			this.pnlToolCommon.Name = "pnlToolCommon";
			// 
			// picLogo
			// 
			this.picLogo.Name = "picLogo";
			// 
			// btnWebSite
			// 
			this.btnWebSite.Name = "btnWebSite";
			// 
			// btnHelp
			// 
			this.btnHelp.Name = "btnHelp";
			// 
			// btnMainMenu
			// 
			this.btnMainMenu.Name = "btnMainMenu";
			// 
			// pnlStep
			// 
			this.pnlStep.Name = "pnlStep";
			// 
			// picStepSheetEdit
			// 
			this.picStepSheetEdit.Name = "picStepSheetEdit";
			// 
			// picStepLabelLayout
			// 
			this.picStepLabelLayout.Name = "picStepLabelLayout";
			// 
			// picStepDataImport
			// 
			this.picStepDataImport.Name = "picStepDataImport";
			// 
			// picStepTemplateSelect
			// 
			this.picStepTemplateSelect.Image = ((System.Drawing.Image)(resources.GetObject("picStepTemplateSelect.Image")));
			this.picStepTemplateSelect.Name = "picStepTemplateSelect";
			this.picStepTemplateSelect.Size = new System.Drawing.Size(97, 75);
			// 
			// picAppLogo
			// 
			this.picAppLogo.Name = "picAppLogo";
			// 
			// pnlToolGeneral
			// 
			this.pnlToolGeneral.Name = "pnlToolGeneral";
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Name = "btnSaveAs";
			// 
			// btnSave
			// 
			this.btnSave.Name = "btnSave";
			// 
			// btnUnDo
			// 
			this.btnUnDo.Name = "btnUnDo";
			// 
			// picSeparator1
			// 
			this.picSeparator1.Name = "picSeparator1";
			// 
			// picSeparator2
			// 
			this.picSeparator2.Name = "picSeparator2";
			// 
			// picStepPrintPewview
			// 
			this.picStepPrintPewview.Name = "picStepPrintPewview";
			// 
			// picStepPattoLabelDataSelect
			// 
			this.picStepPattoLabelDataSelect.Name = "picStepPattoLabelDataSelect";
			// 
			// pnlTemplateList
			// 
			this.pnlTemplateList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.pnlTemplateList.Controls.Add(this.sheetPreview);
			this.pnlTemplateList.Controls.Add(this.lblTemplateInfomation);
			this.pnlTemplateList.Controls.Add(this.lstTemplateList);
			this.pnlTemplateList.Controls.Add(this.pictureBox1);
			this.pnlTemplateList.Location = new System.Drawing.Point(57, 86);
			this.pnlTemplateList.Name = "pnlTemplateList";
			this.pnlTemplateList.Size = new System.Drawing.Size(487, 328);
			this.pnlTemplateList.TabIndex = 0;
			// 
			// sheetPreview
			// 
			this.sheetPreview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.sheetPreview.Enabled = false;
			this.sheetPreview.Location = new System.Drawing.Point(32, 184);
			this.sheetPreview.Name = "sheetPreview";
			this.sheetPreview.SheetData = null;
			this.sheetPreview.SheetPadding = 0;
			this.sheetPreview.Size = new System.Drawing.Size(128, 128);
			this.sheetPreview.TabIndex = 1;
			this.sheetPreview.TabStop = false;
			// 
			// lblTemplateInfomation
			// 
			this.lblTemplateInfomation.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblTemplateInfomation.Location = new System.Drawing.Point(168, 184);
			this.lblTemplateInfomation.Name = "lblTemplateInfomation";
			this.lblTemplateInfomation.Size = new System.Drawing.Size(304, 128);
			this.lblTemplateInfomation.TabIndex = 2;
			this.lblTemplateInfomation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lstTemplateList
			// 
			this.lstTemplateList.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lstTemplateList.ItemHeight = 16;
			this.lstTemplateList.Location = new System.Drawing.Point(32, 40);
			this.lstTemplateList.Name = "lstTemplateList";
			this.lstTemplateList.Size = new System.Drawing.Size(432, 132);
			this.lstTemplateList.Sorted = true;
			this.lstTemplateList.TabIndex = 0;
			this.lstTemplateList.SelectedIndexChanged += new System.EventHandler(this.lstTemplateList_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.pictureBox1.Enabled = false;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(32, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(180, 27);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			// 
			// pnlTemplate
			// 
			this.pnlTemplate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.pnlTemplate.Controls.Add(this.btnDeleteTemplte);
			this.pnlTemplate.Controls.Add(this.btnAddTemplate);
			this.pnlTemplate.Controls.Add(this.picTemplate);
			this.pnlTemplate.Location = new System.Drawing.Point(8, 80);
			this.pnlTemplate.Name = "pnlTemplate";
			this.pnlTemplate.Size = new System.Drawing.Size(167, 127);
			this.pnlTemplate.TabIndex = 0;
			// 
			// btnDeleteTemplte
			// 
			this.btnDeleteTemplte.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteTemplte.Image")));
			this.btnDeleteTemplte.Location = new System.Drawing.Point(84, 56);
			this.btnDeleteTemplte.Name = "btnDeleteTemplte";
			this.btnDeleteTemplte.Size = new System.Drawing.Size(58, 58);
			this.btnDeleteTemplte.TabIndex = 1;
			this.btnDeleteTemplte.Click += new System.EventHandler(this.btnDeleteTemplte_Click);
			// 
			// btnAddTemplate
			// 
			this.btnAddTemplate.Image = ((System.Drawing.Image)(resources.GetObject("btnAddTemplate.Image")));
			this.btnAddTemplate.Location = new System.Drawing.Point(20, 56);
			this.btnAddTemplate.Name = "btnAddTemplate";
			this.btnAddTemplate.Size = new System.Drawing.Size(58, 58);
			this.btnAddTemplate.TabIndex = 0;
			this.btnAddTemplate.Click += new System.EventHandler(this.btnAddTemplate_Click);
			// 
			// picTemplate
			// 
			this.picTemplate.Dock = System.Windows.Forms.DockStyle.Top;
			this.picTemplate.Enabled = false;
			this.picTemplate.Image = ((System.Drawing.Image)(resources.GetObject("picTemplate.Image")));
			this.picTemplate.Location = new System.Drawing.Point(0, 0);
			this.picTemplate.Name = "picTemplate";
			this.picTemplate.Size = new System.Drawing.Size(167, 127);
			this.picTemplate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picTemplate.TabIndex = 3;
			this.picTemplate.TabStop = false;
			// 
			// picDescription
			// 
			this.picDescription.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.picDescription.Enabled = false;
			this.picDescription.Image = ((System.Drawing.Image)(resources.GetObject("picDescription.Image")));
			this.picDescription.Location = new System.Drawing.Point(4, 16);
			this.picDescription.Name = "picDescription";
			this.picDescription.Size = new System.Drawing.Size(175, 49);
			this.picDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picDescription.TabIndex = 19;
			this.picDescription.TabStop = false;
			// 
			// TemplateSelectWizard
			// 
			this.Name = "TemplateSelectWizard";
			this.Load += new System.EventHandler(this.TemplateSelectWizard_Load);
			this.pnlWork.ResumeLayout(false);
			this.pnlWorkBackground.ResumeLayout(false);
			this.pnlTool.ResumeLayout(false);
			this.pnlTopMenu.ResumeLayout(false);
			this.pnlToolCommon.ResumeLayout(false);
			this.pnlStep.ResumeLayout(false);
			this.pnlToolGeneral.ResumeLayout(false);
			this.pnlTemplateList.ResumeLayout(false);
			this.pnlTemplate.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region イベント

		/// <summary>
		/// テンプレート選択ウィザードロード時の処理
		/// </summary>
		private void TemplateSelectWizard_Load(object sender, EventArgs e)
		{
			// デザイン環境ならば処理を抜ける
			if(this.DesignMode) { return; }

			// Load only sets the display member; the list contents come from ReLoad through
			// LoadTemplate.
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// テンプレートリストボックスのメンバ設定
				lstTemplateList.DisplayMember = "SheetName";
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion
		#region ウィザードベースクラスの誘導メソッド

		/// <summary>
		/// 誘導メソッドをオーバーライドして、
		/// ウィザード画面再取得時の処理を制御するコードを記述します。
		/// </summary>
		public override void ReLoad()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Repaints the page before reading files, so it is drawn while the templates load.
				this.Refresh();
				LoadTemplate();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// 誘導メソッドをオーバーライドして、
		/// 戻るボタンクリック時の処理を制御するコードを記述します。
		/// </summary>
		protected override void OnBackButtonClick(EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Only the collection is emptied here; the list box keeps its items until
				// LoadTemplate clears and refills both.
				_templateCollection.Clear();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			// Reached after the collection is emptied.
			base.OnBackButtonClick(e);
		}

		/// <summary>
		/// 誘導メソッドをオーバーライドして、
		/// 次へボタンクリック時の処理を制御するコードを記述します。
		/// </summary>
		protected override void OnNextButtonClick(EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// テンプレートが何も選択されていないない場合は
				if(lstTemplateList.SelectedIndex < 0)
				{
					MessageBoxEx.ShowWarningDialog("テンプレートが選択されていません。");
					// Returning inside try still runs finally to restore the cursor, but skips the
					// base call, so the wizard does not advance.
					return;
				}

				// テンプレート用紙情報を取得する
				SheetData sheetData = (SheetData)lstTemplateList.SelectedItem;

				// パットラベル用紙情報を生成する
				_pattoLabelData = new PattoLabelData(sheetData);
				// Copies the template's print offsets onto the newly built label data.
				_pattoLabelData.PrintPositionLeft = sheetData.PrintPositionLeft;
				_pattoLabelData.PrintPositionTop = sheetData.PrintPositionTop;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			// Reached only when a template was selected and the label data was built.
			base.OnNextButtonClick(e);
		}
		#endregion
		#region ボタンイベントプロシージャ

		/// <summary>
		/// テンプレート追加ボタン押下時の処理
		/// </summary>
		private void btnAddTemplate_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Title = "テンプレートの追加";
				// Uses the same extension as LoadTemplate, so any file added here matches its
				// search pattern.
				dlg.Filter = string.Format("テンプレートファイル(*{0})|*{0}", Common.FileExtensionTemplate);

				// OKボタンがクリックされなかった場合は
				if(dlg.ShowDialog() != DialogResult.OK) { return; }

				try
				{
					FileInfo fromFileInfo = new FileInfo(dlg.FileName);
					FileInfo toFileInfo = new FileInfo(Path.Combine(Common.TemplateDirectory, fromFileInfo.Name));

					// The copy keeps the source file name and overwrites a template with the same
					// name without asking.
					File.Copy(fromFileInfo.FullName, toFileInfo.FullName, true);

					LoadTemplate();
				}
				catch// 失敗
				{
					// A failure in either the copy or the reload shows this one message;
					// cancelling the file dialog returns before this point.
					MessageBoxEx.ShowErrorDialog("テンプレートの追加に失敗しました。");
				}		
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}		
		}

		/// <summary>
		/// テンプレート削除ボタン押下時の処理
		/// </summary>
		private void btnDeleteTemplte_Click(object sender, EventArgs e)
		{
			// テンプレートが選択されていない場合は
			if(lstTemplateList.SelectedIndex < 0)
			{
				MessageBoxEx.ShowWarningDialog("テンプレートを選択してください。");
				return;
			}

			// The checks run before the wait cursor is set, so the warning and the question use
			// the normal cursor.
			if(MessageBoxEx.ShowQuestionDialog("テンプレートを削除してもよろしいですか？") != DialogResult.Yes) { return; }

			try
			{
				this.Cursor = Cursors.WaitCursor;

				try
				{
					// テンプレート情報を取得する
					SheetData sheetData = (SheetData)lstTemplateList.SelectedItem;

					// テンプレートファイル情報を取得する
					FileInfo fileInfo = new FileInfo(sheetData.FileName);

					//ファイルの削除
					File.Delete(fileInfo.FullName);

					//テンプレートの再読み込み
					LoadTemplate();
				}
				catch
				{
					MessageBoxEx.ShowErrorDialog("テンプレートの削除に失敗しました。");
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion
		#region 内部メソッド

		/// <summary>
		/// テンプレートを読み込みます。
		/// </summary>
		private void LoadTemplate()
		{
			// Clearing first lets repeated calls rebuild the list without duplicates.
			_templateCollection.Clear();

			// テンプレートディレクトリ情報を取得する
			DirectoryInfo dirInfo = new DirectoryInfo(Common.TemplateDirectory);

			// テンプレートディレクトリにあるシート情報をすべて取得する
			foreach(FileInfo fileInfo in dirInfo.GetFiles(string.Format("*{0}", Common.FileExtensionTemplate)))
			{
				// A file that fails to load as SheetData is skipped without a message, so the list
				// can hold fewer entries than there are matching files.
				try
				{
					// テンプレートデータ取得する
					SheetData sheetData = new SheetData(fileInfo.FullName);

					// シートデータ情報をコレクションに追加する
					_templateCollection.Add(sheetData);
				}
				catch {}// エラーメッセージは表示しない
			}

			lstTemplateList.Items.Clear();

			// テンプレートをリストボックスに表示する
			foreach(SheetData item in _templateCollection)
			{
				lstTemplateList.Items.Add(item);
			}

			// リストボックスのアイテムを未選択に変更する
			lstTemplateList.SelectedIndex = -1;

			// 何かアイテムが表示された場合は、１件目を選択状態にする
			if(lstTemplateList.Items.Count > 0)
			{
				// With items, selecting index 0 raises SelectedIndexChanged, which fills in the
				// details; with none, the handler is called directly so the labels and the preview
				// are cleared.
				lstTemplateList.SelectedIndex = 0;
			}
			else// 何もテンプレートがない場合は
			{
				// テンプレート情報の変更イベントを呼び出す
				lstTemplateList_SelectedIndexChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// テンプレートリストボックスの選択アイテムが変わった場合
		/// </summary>
		private void lstTemplateList_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// An index of -1 covers both an empty list and no selection.
				if(lstTemplateList.SelectedIndex >= 0)
				{
					SheetData sheetData = (SheetData)lstTemplateList.SelectedItem;

					// テンプレート情報を表示する
					lblProductNumber.Text		= sheetData.ProductNumber;
					lblTemplateInfomation.Text	= sheetData.SheetInformation;
					sheetPreview.SheetData		= sheetData;
				}
				else// テンプレートが何も選択されていない場合は
				{
					// テンプレート情報をクリアする
					lblProductNumber.Text		= string.Empty;
					lblTemplateInfomation.Text	= string.Empty;
					// A null SheetData leaves the preview control with no sheet to show.
					sheetPreview.SheetData		= null;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion
	}
}
