/*
 * Edits the sheets and labels of one loaded label data object, one sheet at a time, in the sheet
 * control. ReLoad loads a file when no data is present and shows the first sheet; the paging
 * buttons and the page label then move through the sheet list. Commands that change data push a
 * full copy of the data onto a bounded undo stack first, then reassign the control's SheetData to
 * redraw it. The hidden context menu items forward to the matching buttons. Save writes to the
 * stored file name, and moving to the next step is blocked while any label reports an error.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Drawing.Imaging;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class SheetEditWizard : WizardBase
	{
		/// <summary>
		/// Upper bound on stored undo snapshots; PushUnDoStack drops the oldest one once this many
		/// are held, so at most 15 steps can be undone.
		/// </summary>
		private const int UNDO_MAXCOUNT = 15;
		//プロパティ
		private CustomButton btnNextPage;
		private System.Windows.Forms.Label lblPage;
		private CustomButton btnForwardPage;
		private System.Windows.Forms.Panel pnlSheet;
		private System.Windows.Forms.PictureBox picSheet;
		private CustomButton btnDeleteSheet;
		private CustomButton btnCopySheet;
		private System.Windows.Forms.Panel pnlLabel;
		private CustomButton btnDeleteLabel;
		private CustomButton btnPasteLabel;
		private System.Windows.Forms.PictureBox picLabel;
		private CustomButton btnCutLabel;
		private CustomButton btnCopyLabel;
		private SheetControl ctrlSheet;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuLabelCut;
		private System.Windows.Forms.MenuItem menuLabelCopy;
		private System.Windows.Forms.MenuItem menuLabelPaste;
		private System.Windows.Forms.MenuItem menuLabelDelete;
		private System.Windows.Forms.MenuItem menuUnDo;
		private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.PictureBox picDescription;

        private System.ComponentModel.IContainer components;

		//フィールド
		//クリップボードラベルデータ
		private LabelData _clipLabelData;
		//UnDo用Stackクラス
		private Stack _unDoStack = new Stack(UNDO_MAXCOUNT);
		
		public SheetEditWizard()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// Designer layout that places the sheet and label tool panels and the paging controls, and
		/// wires every click handler; the context menu items are created hidden, each with a
		/// keyboard shortcut.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SheetEditWizard));
            this.btnNextPage = new CustomButton();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnForwardPage = new CustomButton();
            this.pnlSheet = new System.Windows.Forms.Panel();
            this.btnDeleteSheet = new CustomButton();
            this.btnCopySheet = new CustomButton();
            this.picSheet = new System.Windows.Forms.PictureBox();
            this.pnlLabel = new System.Windows.Forms.Panel();
            this.btnDeleteLabel = new CustomButton();
            this.btnPasteLabel = new CustomButton();
            this.btnCutLabel = new CustomButton();
            this.btnCopyLabel = new CustomButton();
            this.picLabel = new System.Windows.Forms.PictureBox();
            this.ctrlSheet = new SheetControl();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuUnDo = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuLabelCut = new System.Windows.Forms.MenuItem();
            this.menuLabelCopy = new System.Windows.Forms.MenuItem();
            this.menuLabelPaste = new System.Windows.Forms.MenuItem();
            this.menuLabelDelete = new System.Windows.Forms.MenuItem();
            this.picDescription = new System.Windows.Forms.PictureBox();
            this.pnlWork.SuspendLayout();
            this.pnlWorkBackground.SuspendLayout();
            this.pnlTool.SuspendLayout();
            this.pnlTopMenu.SuspendLayout();
            this.pnlToolCommon.SuspendLayout();
            this.pnlStep.SuspendLayout();
            this.pnlToolGeneral.SuspendLayout();
            this.pnlSheet.SuspendLayout();
            this.pnlLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlWork
            // 
            this.pnlWork.Controls.Add(this.btnForwardPage);
            this.pnlWork.Controls.Add(this.btnNextPage);
            this.pnlWork.Controls.Add(this.lblPage);
            this.pnlWork.Name = "pnlWork";
            this.pnlWork.Controls.SetChildIndex(this.lblPage, 0);
            this.pnlWork.Controls.SetChildIndex(this.btnNextPage, 0);
            this.pnlWork.Controls.SetChildIndex(this.btnForwardPage, 0);
            this.pnlWork.Controls.SetChildIndex(this.lblProductNumber, 0);
            this.pnlWork.Controls.SetChildIndex(this.pnlWorkBackground, 0);
            // 
            // pnlWorkBackground
            // 
            this.pnlWorkBackground.Controls.Add(this.ctrlSheet);
            this.pnlWorkBackground.Name = "pnlWorkBackground";
            // 
            // lblProductNumber
            // 
            this.lblProductNumber.Name = "lblProductNumber";
            this.lblProductNumber.TabIndex = 0;
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.pnlSheet);
            this.pnlTool.Controls.Add(this.pnlLabel);
            this.pnlTool.Controls.Add(this.picDescription);
            this.pnlTool.Name = "pnlTool";
            this.pnlTool.Controls.SetChildIndex(this.picDescription, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
            this.pnlTool.Controls.SetChildIndex(this.pnlLabel, 0);
            this.pnlTool.Controls.SetChildIndex(this.pnlSheet, 0);
            // 
            // btnBack
            // 
            this.btnBack.Name = "btnBack";
            this.btnBack.TabIndex = 2;
            // 
            // btnEnd
            // 
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.TabIndex = 4;
            // 
            // btnNext
            // 
            this.btnNext.Name = "btnNext";
            this.btnNext.TabIndex = 3;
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
            this.picStepSheetEdit.Image = ((System.Drawing.Image)(resources.GetObject("picStepSheetEdit.Image")));
            this.picStepSheetEdit.Name = "picStepSheetEdit";
            this.picStepSheetEdit.Size = new System.Drawing.Size(97, 76);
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
            this.picStepTemplateSelect.Name = "picStepTemplateSelect";
            // 
            // picAppLogo
            // 
            this.picAppLogo.Name = "picAppLogo";
            // 
            // pnlToolGeneral
            // 
            this.pnlToolGeneral.Name = "pnlToolGeneral";
            this.pnlToolGeneral.Visible = true;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUnDo
            // 
            this.btnUnDo.Name = "btnUnDo";
            this.btnUnDo.Click += new System.EventHandler(this.btnUnDo_Click);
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
            // btnNextPage
            // 
            this.btnNextPage.Enabled = false;
            this.btnNextPage.Image = ((System.Drawing.Image)(resources.GetObject("btnNextPage.Image")));
            this.btnNextPage.Location = new System.Drawing.Point(360, 536);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(23, 22);
            this.btnNextPage.TabIndex = 3;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // lblPage
            // 
            this.lblPage.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPage.Location = new System.Drawing.Point(279, 536);
            this.lblPage.Name = "lblPage";
            this.lblPage.Size = new System.Drawing.Size(83, 22);
            this.lblPage.TabIndex = 2;
            this.lblPage.Text = "0/0";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnForwardPage
            // 
            this.btnForwardPage.Enabled = false;
            this.btnForwardPage.Image = ((System.Drawing.Image)(resources.GetObject("btnForwardPage.Image")));
            this.btnForwardPage.Location = new System.Drawing.Point(256, 536);
            this.btnForwardPage.Name = "btnForwardPage";
            this.btnForwardPage.Size = new System.Drawing.Size(23, 22);
            this.btnForwardPage.TabIndex = 1;
            this.btnForwardPage.Click += new System.EventHandler(this.btnForwardPage_Click);
            // 
            // pnlSheet
            // 
            this.pnlSheet.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this.pnlSheet.Controls.Add(this.btnDeleteSheet);
            this.pnlSheet.Controls.Add(this.btnCopySheet);
            this.pnlSheet.Controls.Add(this.picSheet);
            this.pnlSheet.Location = new System.Drawing.Point(8, 344);
            this.pnlSheet.Name = "pnlSheet";
            this.pnlSheet.Size = new System.Drawing.Size(167, 130);
            this.pnlSheet.TabIndex = 1;
            // 
            // btnDeleteSheet
            // 
            this.btnDeleteSheet.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteSheet.Image")));
            this.btnDeleteSheet.Location = new System.Drawing.Point(84, 56);
            this.btnDeleteSheet.Name = "btnDeleteSheet";
            this.btnDeleteSheet.Size = new System.Drawing.Size(58, 58);
            this.btnDeleteSheet.TabIndex = 1;
            this.btnDeleteSheet.Click += new System.EventHandler(this.btnDeleteSheet_Click);
            // 
            // btnCopySheet
            // 
            this.btnCopySheet.Image = ((System.Drawing.Image)(resources.GetObject("btnCopySheet.Image")));
            this.btnCopySheet.Location = new System.Drawing.Point(20, 56);
            this.btnCopySheet.Name = "btnCopySheet";
            this.btnCopySheet.Size = new System.Drawing.Size(58, 58);
            this.btnCopySheet.TabIndex = 0;
            this.btnCopySheet.Click += new System.EventHandler(this.btnCopySheet_Click);
            // 
            // picSheet
            // 
            this.picSheet.Dock = System.Windows.Forms.DockStyle.Top;
            this.picSheet.Enabled = false;
            this.picSheet.Image = ((System.Drawing.Image)(resources.GetObject("picSheet.Image")));
            this.picSheet.Location = new System.Drawing.Point(0, 0);
            this.picSheet.Name = "picSheet";
            this.picSheet.Size = new System.Drawing.Size(167, 130);
            this.picSheet.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSheet.TabIndex = 3;
            this.picSheet.TabStop = false;
            // 
            // pnlLabel
            // 
            this.pnlLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
            this.pnlLabel.Controls.Add(this.btnDeleteLabel);
            this.pnlLabel.Controls.Add(this.btnPasteLabel);
            this.pnlLabel.Controls.Add(this.btnCutLabel);
            this.pnlLabel.Controls.Add(this.btnCopyLabel);
            this.pnlLabel.Controls.Add(this.picLabel);
            this.pnlLabel.Location = new System.Drawing.Point(8, 152);
            this.pnlLabel.Name = "pnlLabel";
            this.pnlLabel.Size = new System.Drawing.Size(167, 189);
            this.pnlLabel.TabIndex = 0;
            // 
            // btnDeleteLabel
            // 
            this.btnDeleteLabel.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteLabel.Image")));
            this.btnDeleteLabel.Location = new System.Drawing.Point(84, 120);
            this.btnDeleteLabel.Name = "btnDeleteLabel";
            this.btnDeleteLabel.Size = new System.Drawing.Size(58, 58);
            this.btnDeleteLabel.TabIndex = 3;
            this.btnDeleteLabel.Click += new System.EventHandler(this.btnDeleteLabel_Click);
            // 
            // btnPasteLabel
            // 
            this.btnPasteLabel.Image = ((System.Drawing.Image)(resources.GetObject("btnPasteLabel.Image")));
            this.btnPasteLabel.Location = new System.Drawing.Point(20, 120);
            this.btnPasteLabel.Name = "btnPasteLabel";
            this.btnPasteLabel.Size = new System.Drawing.Size(58, 58);
            this.btnPasteLabel.TabIndex = 2;
            this.btnPasteLabel.Click += new System.EventHandler(this.btnPasteLabel_Click);
            // 
            // btnCutLabel
            // 
            this.btnCutLabel.Image = ((System.Drawing.Image)(resources.GetObject("btnCutLabel.Image")));
            this.btnCutLabel.Location = new System.Drawing.Point(84, 56);
            this.btnCutLabel.Name = "btnCutLabel";
            this.btnCutLabel.Size = new System.Drawing.Size(58, 58);
            this.btnCutLabel.TabIndex = 1;
            this.btnCutLabel.Click += new System.EventHandler(this.btnCutLabel_Click);
            // 
            // btnCopyLabel
            // 
            this.btnCopyLabel.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyLabel.Image")));
            this.btnCopyLabel.Location = new System.Drawing.Point(20, 56);
            this.btnCopyLabel.Name = "btnCopyLabel";
            this.btnCopyLabel.Size = new System.Drawing.Size(58, 58);
            this.btnCopyLabel.TabIndex = 0;
            this.btnCopyLabel.Click += new System.EventHandler(this.btnCopyLabel_Click);
            // 
            // picLabel
            // 
            this.picLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.picLabel.Enabled = false;
            this.picLabel.Image = ((System.Drawing.Image)(resources.GetObject("picLabel.Image")));
            this.picLabel.Location = new System.Drawing.Point(0, 0);
            this.picLabel.Name = "picLabel";
            this.picLabel.Size = new System.Drawing.Size(167, 189);
            this.picLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLabel.TabIndex = 3;
            this.picLabel.TabStop = false;
            // 
            // ctrlSheet
            // 
            this.ctrlSheet.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(134)), ((System.Byte)(134)), ((System.Byte)(134)));
            this.ctrlSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlSheet.Location = new System.Drawing.Point(0, 0);
            this.ctrlSheet.Name = "ctrlSheet";

            this.ctrlSheet.SheetData = null;
            this.ctrlSheet.SheetPadding = 8;
            this.ctrlSheet.Size = new System.Drawing.Size(600, 504);
            this.ctrlSheet.TabIndex = 0;
            this.ctrlSheet.LabelDoubleClick += new CaltaLor.ZenmeRel.PattoLabel.SheetControl.LabelDoubleClickEventHandler(this.ctrlSheet_LabelDoubleClick);
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.menuSave,
                                                                                        this.menuItem5,
                                                                                        this.menuUnDo,
                                                                                        this.menuItem1,
                                                                                        this.menuLabelCut,
                                                                                        this.menuLabelCopy,
                                                                                        this.menuLabelPaste,
                                                                                        this.menuLabelDelete});
            // 
            // menuSave
            // 
            this.menuSave.Index = 0;
            this.menuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuSave.Text = "上書き保存";
            this.menuSave.Visible = false;
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "-";
            this.menuItem5.Visible = false;
            // 
            // menuUnDo
            // 
            this.menuUnDo.Index = 2;
            this.menuUnDo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.menuUnDo.Text = "やり直し";
            this.menuUnDo.Visible = false;
            this.menuUnDo.Click += new System.EventHandler(this.menuUnDo_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            this.menuItem1.Visible = false;
            // 
            // menuLabelCut
            // 
            this.menuLabelCut.Index = 4;
            this.menuLabelCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.menuLabelCut.Text = "切り取り";
            this.menuLabelCut.Visible = false;
            this.menuLabelCut.Click += new System.EventHandler(this.menuLabelCut_Click);
            // 
            // menuLabelCopy
            // 
            this.menuLabelCopy.Index = 5;
            this.menuLabelCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuLabelCopy.Text = "コピー";
            this.menuLabelCopy.Visible = false;
            this.menuLabelCopy.Click += new System.EventHandler(this.menuLabelCopy_Click);
            // 
            // menuLabelPaste
            // 
            this.menuLabelPaste.Index = 6;
            this.menuLabelPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuLabelPaste.Text = "貼り付け";
            this.menuLabelPaste.Visible = false;
            this.menuLabelPaste.Click += new System.EventHandler(this.menuLabelPaste_Click);
            // 
            // menuLabelDelete
            // 
            this.menuLabelDelete.Index = 7;
            this.menuLabelDelete.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.menuLabelDelete.Text = "削除";
            this.menuLabelDelete.Visible = false;
            this.menuLabelDelete.Click += new System.EventHandler(this.menuLabelDelete_Click);
            // 
            // picDescription
            // 
            this.picDescription.Enabled = false;
            this.picDescription.Image = ((System.Drawing.Image)(resources.GetObject("picDescription.Image")));
            this.picDescription.Location = new System.Drawing.Point(2, 16);
            this.picDescription.Name = "picDescription";
            this.picDescription.Size = new System.Drawing.Size(175, 118);
            this.picDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDescription.TabIndex = 11;
            this.picDescription.TabStop = false;
            // 
            // SheetEditWizard
            // 
            this.ContextMenu = this.contextMenu;
            this.Name = "SheetEditWizard";
            this.pnlWork.ResumeLayout(false);
            this.pnlWorkBackground.ResumeLayout(false);
            this.pnlTool.ResumeLayout(false);
            this.pnlTopMenu.ResumeLayout(false);
            this.pnlToolCommon.ResumeLayout(false);
            this.pnlStep.ResumeLayout(false);
            this.pnlToolGeneral.ResumeLayout(false);
            this.pnlSheet.ResumeLayout(false);
            this.pnlLabel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Both a cancelled dialog and a failed load go back a step and return early, so the code
		/// below only runs with non-null data. Selection is reset to the first sheet on every
		/// reload; with three sheets the label reads "1/3", forward is disabled, and next and
		/// delete are enabled.
		/// </summary>
		public override void ReLoad()
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				if(_pattoLabelData == null)
				{
					Refresh();
					OpenFileDialog ofd = new OpenFileDialog();
					ofd.Title = "パッとラベルデータファイルを開く";
					ofd.Filter = string.Format("パッとラベルデータ(*{0})|*{0}", Common.FileExtensionPattoLabelData);
					if(ofd.ShowDialog() != DialogResult.OK)
					{
						OnBackButtonClick(new EventArgs());
						return;
					}
					try
					{
						_pattoLabelDataFileName = ofd.FileName;
                        _pattoLabelData = new PattoLabelData(ofd.FileName);
					}
					catch
					{
						MessageBoxEx.ShowErrorDialog("ファイルの読み込みに失敗しました。");
						OnBackButtonClick(new EventArgs());
						return;
					}
				}
				
				this.lblProductNumber.Text = _pattoLabelData.TemplateSheetData.ProductNumber;

				// Sets the selection to the first sheet before the control is handed the selected
				// item.
				_pattoLabelData.SheetSelectedIndex = 0;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;

				this.btnDeleteSheet.Enabled = _pattoLabelData.SheetDatas.Count > 1;
				this.lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex+1, _pattoLabelData.SheetDatas.Count);
				this.btnForwardPage.Enabled = _pattoLabelData.SheetSelectedIndex > 0;
				this.btnNextPage.Enabled = _pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1;

			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Scans each label of each sheet and stops at the first one whose IsError is true, showing
		/// a warning without calling the base; the step advances only when no label reports an
		/// error.
		/// </summary>
		protected override void OnNextButtonClick(EventArgs e)
		{
			foreach(SheetData sheetData in _pattoLabelData.SheetDatas)
			{
				foreach(LabelData labelData in sheetData.LabelDatas)
				{
					if(labelData.IsError())
					{
						MessageBoxEx.ShowWarningDialog("データがはみ出しているラベルがあります。\nラベルデータをダブルクリックして修正してください。");
						return;
					}
				}
			}

			base.OnNextButtonClick (e);
		}

		/// <summary>
		/// The dialog edits a copy, so Cancel leaves the original untouched. The undo snapshot is
		/// taken only after OK and before the overwrite, so it holds the pre-edit state. Only Rtf
		/// is written back to the original label.
		/// </summary>
		private void ctrlSheet_LabelDoubleClick(object sender, SheetControl.LabelEventArgs e)
		{
			LabelEditForm labelEditForm = null;
			try
			{
				Cursor = Cursors.WaitCursor;

				LabelData labelData = e.LabelData;
				//ラベルデータのコピーを作り、編集
				labelEditForm = new LabelEditForm();
				labelEditForm.LabelData = labelData.Copy();
				if(labelEditForm.ShowDialog(this) != DialogResult.OK){return;}

				PushUnDoStack();
				//元のデータを上書き
				labelData.Rtf =  labelEditForm.LabelData.Rtf;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
				
			}
			finally
			{
				Cursor = Cursors.Default;
				if (labelEditForm != null) labelEditForm.Dispose();
			}
		}

		/// <summary>
		/// Keeps a private copy in _clipLabelData, not on the system clipboard; nothing is pushed
		/// to undo because the data does not change.
		/// </summary>
		private void btnCopyLabel_Click(object sender, System.EventArgs e)
		{
			//ラベルが選択出来ていない場合は終了
			if(_pattoLabelData.SheetSelectedItem.LabelSelectedItem == null){return;}
			
			try
			{
				Cursor = Cursors.WaitCursor;
				//データを記憶
				_clipLabelData = _pattoLabelData.SheetSelectedItem.LabelSelectedItem.Copy();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The snapshot is pushed before the label is copied and cleared, so undo restores the
		/// label's content.
		/// </summary>
		private void btnCutLabel_Click(object sender, System.EventArgs e)
		{
			//ラベルが選択出来ていない場合は終了
			if(_pattoLabelData.SheetSelectedItem.LabelSelectedItem == null){return;}
			
			try
			{
				Cursor = Cursors.WaitCursor;
				PushUnDoStack();
				_clipLabelData = _pattoLabelData.SheetSelectedItem.LabelSelectedItem.Copy();
				_pattoLabelData.SheetSelectedItem.LabelSelectedItem.Clear();
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Both guards return before the undo push, so a paste with nothing stored or nothing
		/// selected leaves no empty undo step. Only Rtf is copied onto the target label, and the
		/// stored copy remains for repeated pastes.
		/// </summary>
		private void btnPasteLabel_Click(object sender, System.EventArgs e)
		{
			//クリップボードにデータが無い場合は終了
			if(_clipLabelData == null){return;}
			//ラベルが選択出来ていない場合は終了
			if(_pattoLabelData.SheetSelectedItem.LabelSelectedItem == null){return;}
			
			try
			{
				Cursor = Cursors.WaitCursor;
				PushUnDoStack();
				_pattoLabelData.SheetSelectedItem.LabelSelectedItem.Rtf = _clipLabelData.Rtf;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Calls Clear on the selected label in place; the sheet's label list itself is not changed
		/// here.
		/// </summary>
		private void btnDeleteLabel_Click(object sender, System.EventArgs e)
		{
			//ラベルが選択出来ていない場合は終了
			if(_pattoLabelData.SheetSelectedItem.LabelSelectedItem == null){return;}
			
			try
			{
				Cursor = Cursors.WaitCursor;
				PushUnDoStack();
				_pattoLabelData.SheetSelectedItem.LabelSelectedItem.Clear();
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The dialog picks Copy, which duplicates the current sheet, or New, which copies the
		/// template sheet. The result is inserted directly after the current sheet and then
		/// selected. Example: on sheet 2 of 3 (index 1) it is inserted at index 2, the index
		/// becomes 2, and the label reads "3/4".
		/// </summary>
		private void btnCopySheet_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				//差し込み
				SheetAddSelectFrom sheetAddSelectFrom = new SheetAddSelectFrom();
				if(sheetAddSelectFrom.ShowDialog() != DialogResult.OK){return;}
				
				PushUnDoStack();

				if(sheetAddSelectFrom.AddSelect == AddSelectStyle.Copy)
				{
					int index = _pattoLabelData.SheetSelectedIndex + 1;
					SheetData sheetData = _pattoLabelData.SheetSelectedItem.Copy();
					_pattoLabelData.SheetDatas.Insert(index	, sheetData);
				}
				else if(sheetAddSelectFrom.AddSelect == AddSelectStyle.New)
				{
					int index = _pattoLabelData.SheetSelectedIndex + 1;
					SheetData sheetData = _pattoLabelData.TemplateSheetData.Copy();
					_pattoLabelData.SheetDatas.Insert(index	, sheetData);
				}
				
				_pattoLabelData.SheetSelectedIndex += 1;
				// Clears the label selection on the newly shown sheet.
				_pattoLabelData.SheetSelectedItem.LabelSelectedIndex = -1;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
				
				btnDeleteSheet.Enabled = _pattoLabelData.SheetDatas.Count > 1;
				lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex+1, _pattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = _pattoLabelData.SheetSelectedIndex > 0;
				btnNextPage.Enabled = _pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Example: with three sheets and index 2 selected, removal leaves a count of 2; since 2
		/// &gt; 1 the index drops to 1 and the label reads "2/2". Deleting a middle sheet keeps the
		/// index, which then shows the following sheet. The button is enabled only while more than
		/// one sheet exists.
		/// </summary>
		private void btnDeleteSheet_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				PushUnDoStack();
				//削除
				_pattoLabelData.SheetDatas.RemoveAt(_pattoLabelData.SheetSelectedIndex);
				//選択位置調整
				if(_pattoLabelData.SheetSelectedIndex > _pattoLabelData.SheetDatas.Count -1)
				{
					_pattoLabelData.SheetSelectedIndex -= 1;
				}
				//再描画
				_pattoLabelData.SheetSelectedItem.LabelSelectedIndex = -1;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
				
				btnDeleteSheet.Enabled = _pattoLabelData.SheetDatas.Count > 1;
				lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex+1, _pattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = _pattoLabelData.SheetSelectedIndex > 0;
				btnNextPage.Enabled = _pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Performs no range check of its own; it relies on the button being disabled at index 0.
		/// </summary>
		private void btnForwardPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				_pattoLabelData.SheetSelectedIndex -= 1;
				//再描画
				_pattoLabelData.SheetSelectedItem.LabelSelectedIndex = -1;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
				
				btnDeleteSheet.Enabled = _pattoLabelData.SheetDatas.Count > 1;
				lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex+1, _pattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = _pattoLabelData.SheetSelectedIndex > 0;
				btnNextPage.Enabled = _pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Performs no range check of its own; it relies on the button being disabled at the last
		/// index.
		/// </summary>
		private void btnNextPage_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				_pattoLabelData.SheetSelectedIndex += 1;
				//再描画
				_pattoLabelData.SheetSelectedItem.LabelSelectedIndex = -1;
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
				
				btnDeleteSheet.Enabled = _pattoLabelData.SheetDatas.Count > 1;
				lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex+1, _pattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = _pattoLabelData.SheetSelectedIndex > 0;
				btnNextPage.Enabled = _pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Stack.ToArray returns newest first, so removing the last element drops the oldest
		/// snapshot. The Stack(ICollection) constructor pushes in enumeration order, so the list is
		/// reversed to put the newest back on top. Example: with s1..s15 held, the array is
		/// [s15..s1]; s1 is removed and the rest reversed to [s2..s15], giving top s15; the new
		/// push then makes 15 again.
		/// </summary>
		private void PushUnDoStack()
		{
			//コレクションが上限に達しているので古いデータを消し、新しいデータを入れる
			if(_unDoStack.Count >= UNDO_MAXCOUNT)
			{
				//_undoStackから一度ArrayListに退避（新しい順）
				ArrayList al = new ArrayList(_unDoStack.ToArray());
				//最も古いデータを削除
				al.RemoveAt(al.Count - 1);
				//古い順に並べ替えて再度代入
				al.Reverse();
				_unDoStack = new Stack(al);
			}

			//PushUnDoStack
			_unDoStack.Push(_pattoLabelData.Copy());
		}

		/// <summary>
		/// Replaces the data object with the popped snapshot, restoring its sheet selection as
		/// well. The current state is discarded, so there is no redo.
		/// </summary>
		private void btnUnDo_Click(object sender, System.EventArgs e)
		{
			if(_unDoStack.Count <= 0){return;}

			try
			{
				Cursor = Cursors.WaitCursor;
				//戻す
				_pattoLabelData = (PattoLabelData)_unDoStack.Pop();
				//再描画
				this.ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
				
				btnDeleteSheet.Enabled = _pattoLabelData.SheetDatas.Count > 1;
				lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex+1, _pattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = _pattoLabelData.SheetSelectedIndex > 0;
				btnNextPage.Enabled = _pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}

		}

		/// <summary>
		/// An empty file name falls back to a save dialog; the chosen name is stored so later saves
		/// overwrite it. Cancelling returns without writing.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			//基本的に「上書き保存」が動作するのはファイルが存在した場合に限るが、
			//オリジナルシートサイズで保存したり他のアプリケーションから作ったデータを
			//編集する場合が存在するため、ファイルが無かった場合はダイアログを出す。
			
			try
			{
				Cursor = Cursors.WaitCursor;

				//存在しないファイルの場合は「名前をつけて保存」
				if(_pattoLabelDataFileName == string.Empty)
				{
					SaveFileDialog sfd = new SaveFileDialog();
					sfd.Title = "パッとラベルデータファイルの保存";
					sfd.Filter = string.Format("パッとラベルデータ(*{0})|*{0}", Common.FileExtensionPattoLabelData);
					sfd.DefaultExt = Common.FileExtensionPattoLabelData;
					sfd.AddExtension = true;
					if(sfd.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					_pattoLabelDataFileName = sfd.FileName;
				}

				_pattoLabelData.WritePattoLabelData(_pattoLabelDataFileName);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Always asks for a name and stores it, so a later plain Save writes to the new file.
		/// </summary>
		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				//保存ダイアログ
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Title = "パッとラベルデータファイルの保存";
				sfd.Filter = string.Format("パッとラベルデータ(*{0})|*{0}", Common.FileExtensionPattoLabelData);
				sfd.DefaultExt = Common.FileExtensionPattoLabelData;
				sfd.AddExtension = true;
				if(sfd.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				_pattoLabelDataFileName = sfd.FileName;
				_pattoLabelData.WritePattoLabelData(_pattoLabelDataFileName);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Each menu item forwards to its button via PerformClick, so the keyboard shortcuts reuse
		/// the button handlers along with their guards and undo handling.
		/// </summary>
		private void menuUnDo_Click(object sender, System.EventArgs e)
		{
			this.btnUnDo.PerformClick();
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			this.btnSave.PerformClick();
		}

		private void menuLabelCut_Click(object sender, System.EventArgs e)
		{
			this.btnCutLabel.PerformClick();
		}

		private void menuLabelCopy_Click(object sender, System.EventArgs e)
		{
			this.btnCopyLabel.PerformClick();
		}

		private void menuLabelPaste_Click(object sender, System.EventArgs e)
		{
			this.btnPasteLabel.PerformClick();
		}

		private void menuLabelDelete_Click(object sender, System.EventArgs e)
		{
			this.btnDeleteLabel.PerformClick();
		}

	}
}
