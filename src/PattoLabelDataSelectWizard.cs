/*
 * Lets the user pick a label data file, load it, and preview its sheets one page at a time. The
 * open button loads the chosen file into a PattoLabelData and rejects it if loading throws or it
 * has no import columns. Otherwise it stores the file name and data in _pattoLabelDataFileName and
 * _pattoLabelData, then calls ShowData to display the first sheet. The page buttons step
 * SheetSelectedIndex by one and refresh the sheet control, page label and button states the same
 * way. In Import mode ReLoad opens the file dialog automatically, and Next is refused until data
 * is loaded.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
  #region PattoLabelDataSelectWizard

  public class PattoLabelDataSelectWizard : WizardBase
    {
        /// <summary>
        /// Starts disabled with no SheetData, so it shows nothing until ShowData or a page button
        /// assigns a sheet.
        /// </summary>
        private SheetControl ctrlSheet;
        private CustomButton btnOpenFile;
      private System.Windows.Forms.PictureBox picDescription;
      private CustomButton btnForwardPage;
      private CustomButton btnNextPage;
      /// <summary>
      /// Shows the page as selected index plus one over the sheet count; it reads "0/0" until a
      /// file is loaded.
      /// </summary>
      private System.Windows.Forms.Label lblPage;
      private System.ComponentModel.IContainer components;

      #region コンストラクタ

      public PattoLabelDataSelectWizard()
        {
            // この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
        }

      #endregion

      #region リソースのクリーンアップ
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected  override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, but the base disposal
            // runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
      #endregion

      #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
          System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PattoLabelDataSelectWizard));
          this.ctrlSheet = new CaltaLor.ZenmeRel.PattoLabel.SheetControl();
          this.btnOpenFile = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
          this.picDescription = new System.Windows.Forms.PictureBox();
          this.btnForwardPage = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
          this.btnNextPage = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
          this.lblPage = new System.Windows.Forms.Label();
          this.pnlWork.SuspendLayout();
          this.pnlWorkBackground.SuspendLayout();
          this.pnlTool.SuspendLayout();
          this.pnlTopMenu.SuspendLayout();
          this.pnlToolCommon.SuspendLayout();
          this.pnlStep.SuspendLayout();
          this.pnlToolGeneral.SuspendLayout();
          this.SuspendLayout();
          // 
          // pnlWork
          // 
          this.pnlWork.Controls.Add(this.btnForwardPage);
          this.pnlWork.Controls.Add(this.btnNextPage);
          this.pnlWork.Controls.Add(this.lblPage);
          this.pnlWork.Name = "pnlWork";
          this.pnlWork.Controls.SetChildIndex(this.lblPage, 0);
          this.pnlWork.Controls.SetChildIndex(this.pnlWorkBackground, 0);
          this.pnlWork.Controls.SetChildIndex(this.lblProductNumber, 0);
          this.pnlWork.Controls.SetChildIndex(this.btnNextPage, 0);
          this.pnlWork.Controls.SetChildIndex(this.btnForwardPage, 0);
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
          this.pnlTool.Controls.Add(this.btnOpenFile);
          this.pnlTool.Controls.Add(this.picDescription);
          this.pnlTool.Name = "pnlTool";
          this.pnlTool.Controls.SetChildIndex(this.picDescription, 0);
          this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
          this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
          this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
          this.pnlTool.Controls.SetChildIndex(this.btnOpenFile, 0);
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
          this.picStepSheetEdit.Location = new System.Drawing.Point(495, 0);
          this.picStepSheetEdit.Name = "picStepSheetEdit";
          // 
          // picStepLabelLayout
          // 
          this.picStepLabelLayout.Location = new System.Drawing.Point(399, 0);
          this.picStepLabelLayout.Name = "picStepLabelLayout";
          // 
          // picStepDataImport
          // 
          this.picStepDataImport.Location = new System.Drawing.Point(302, 0);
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
          this.picStepPrintPewview.Location = new System.Drawing.Point(592, 0);
          this.picStepPrintPewview.Name = "picStepPrintPewview";
          // 
          // picStepPattoLabelDataSelect
          // 
          this.picStepPattoLabelDataSelect.Image = ((System.Drawing.Image)(resources.GetObject("picStepPattoLabelDataSelect.Image")));
          this.picStepPattoLabelDataSelect.Name = "picStepPattoLabelDataSelect";
          this.picStepPattoLabelDataSelect.Size = new System.Drawing.Size(96, 76);
          // 
          // ctrlSheet
          // 
          this.ctrlSheet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(134)))), ((int)(((byte)(134)))));
          this.ctrlSheet.Dock = System.Windows.Forms.DockStyle.Fill;
          this.ctrlSheet.Enabled = false;
          this.ctrlSheet.Location = new System.Drawing.Point(0, 0);
          this.ctrlSheet.Name = "ctrlSheet";
          this.ctrlSheet.SheetData = null;
          this.ctrlSheet.SheetPadding = 8;
          this.ctrlSheet.Size = new System.Drawing.Size(600, 504);
          this.ctrlSheet.TabIndex = 0;
          // 
          // btnOpenFile
          // 
          this.btnOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.Image")));
          this.btnOpenFile.Location = new System.Drawing.Point(8, 96);
          this.btnOpenFile.Name = "btnOpenFile";
          this.btnOpenFile.Size = new System.Drawing.Size(167, 34);
          this.btnOpenFile.TabIndex = 0;
          this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
          // 
          // picDescription
          // 
          this.picDescription.Enabled = false;
          this.picDescription.Image = ((System.Drawing.Image)(resources.GetObject("picDescription.Image")));
          this.picDescription.Location = new System.Drawing.Point(0, 16);
          this.picDescription.Name = "picDescription";
          this.picDescription.Size = new System.Drawing.Size(177, 61);
          this.picDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
          this.picDescription.TabIndex = 12;
          this.picDescription.TabStop = false;
          // 
          // btnForwardPage
          // 
          this.btnForwardPage.Enabled = false;
          this.btnForwardPage.Image = ((System.Drawing.Image)(resources.GetObject("btnForwardPage.Image")));
          this.btnForwardPage.Location = new System.Drawing.Point(256, 536);
          this.btnForwardPage.Name = "btnForwardPage";
          this.btnForwardPage.Size = new System.Drawing.Size(23, 22);
          this.btnForwardPage.TabIndex = 4;
          this.btnForwardPage.Click += new System.EventHandler(this.btnForwardPage_Click);
          // 
          // btnNextPage
          // 
          this.btnNextPage.Enabled = false;
          this.btnNextPage.Image = ((System.Drawing.Image)(resources.GetObject("btnNextPage.Image")));
          this.btnNextPage.Location = new System.Drawing.Point(360, 536);
          this.btnNextPage.Name = "btnNextPage";
          this.btnNextPage.Size = new System.Drawing.Size(23, 22);
          this.btnNextPage.TabIndex = 6;
          this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
          // 
          // lblPage
          // 
          this.lblPage.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
          this.lblPage.Location = new System.Drawing.Point(279, 536);
          this.lblPage.Name = "lblPage";
          this.lblPage.Size = new System.Drawing.Size(83, 22);
          this.lblPage.TabIndex = 5;
          this.lblPage.Text = "0/0";
          this.lblPage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          // 
          // PattoLabelDataSelectWizard
          // 
          this.Name = "PattoLabelDataSelectWizard";
          this.pnlWork.ResumeLayout(false);
          this.pnlWorkBackground.ResumeLayout(false);
          this.pnlTool.ResumeLayout(false);
          this.pnlTopMenu.ResumeLayout(false);
          this.pnlToolCommon.ResumeLayout(false);
          this.pnlStep.ResumeLayout(false);
          this.pnlToolGeneral.ResumeLayout(false);
          this.ResumeLayout(false);

        }
      #endregion

      /// <summary>
      /// データを再読み込みします。
      /// </summary>
      public override void ReLoad()
      {
        try
        {
          this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

          MenuFlowModeStyle menuFlowMode = _menuFlowMode;
          // Only Import mode has a case here; any other mode leaves the screen as it is.
          switch(menuFlowMode)
          {
            case MenuFlowModeStyle.Import:
              // Repaints the form before PerformClick opens the modal file dialog, which blocks
              // the UI thread.
              this.Refresh();
              btnOpenFile.PerformClick();
              break;
          }
        }
        finally
        {
          this.Cursor = System.Windows.Forms.Cursors.Default;
        }
      }

      #region btnOpenFile_Click

      private void btnOpenFile_Click(object sender, System.EventArgs e)
        {
        System.Windows.Forms.OpenFileDialog fileDialog = null;
        try
        {
          this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

          // ローカル変数としてOpenFileDialogを生成
          fileDialog = new System.Windows.Forms.OpenFileDialog();

          // ファイルダイアログのタイトル
          fileDialog.Title  = "パッとラベルデータファイルを開く";
          // 拡張子フィルタ
          fileDialog.Filter = string.Format( "パッとラベルデータ(*{0})|*{0}", Common.FileExtensionPattoLabelData);

          // ファイルダイアログを表示し、戻り値が[OK]以外の場合は終了する
          if(fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          {
            // On cancel, any previously loaded data and its display stay as they were, and the
            // finally block still disposes the dialog.
            return;
          }

          PattoLabelData data = null;
          try
          {
            data = new PattoLabelData( fileDialog.FileName );
          }
          catch
          {
            // Any exception from the constructor ends up here, and the earlier data is kept.
            MessageBoxEx.ShowErrorDialog( "ファイルの読み込みに失敗しました。" );
            return;
          }

          // A file that loads but has no import column entries is also rejected, and nothing is
          // stored.
          if( data.ImportColumnDatas.Count <= 0 ) 
          {
            MessageBoxEx.ShowWarningDialog( "レイアウト情報がありません。" );
            return;
          }

          // Both fields are set only after every check passes, so a failed open never replaces
          // earlier data.
          _pattoLabelDataFileName = fileDialog.FileName;
          _pattoLabelData = data;

          ShowData();
        }
        finally
        {
          this.Cursor = System.Windows.Forms.Cursors.Default;
          if( fileDialog != null ) fileDialog.Dispose();
        }
      }

      #endregion

      #region ShowData

      private void ShowData()
      {
        lblProductNumber.Text = _pattoLabelData.TemplateSheetData.ProductNumber;
        // Always goes back to the first sheet and clears the label selection with -1, so the
        // preview starts with no label selected.
        _pattoLabelData.SheetSelectedIndex = 0;
        SheetData sheet = _pattoLabelData.SheetSelectedItem;
        sheet.LabelSelectedIndex = -1;
        ctrlSheet.SheetData = sheet;
        lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex + 1, _pattoLabelData.SheetDatas.Count);
        // For example, at index 0 of 3 sheets the forward button is disabled and next is enabled;
        // with a single sheet both are disabled.
        btnForwardPage.Enabled = (_pattoLabelData.SheetSelectedIndex > 0);
        btnNextPage.Enabled = (_pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1);
      }
      #endregion

      #region OnNextButtonClick
        
      protected override void OnNextButtonClick(System.EventArgs e)
        {
        try
        {
          this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

          // データ選択のチェック
          if( _pattoLabelData == null ) 
          {
            MessageBoxEx.ShowWarningDialog( "pldデータが選択されていません。" );
            return;
          }
        }
        finally
        {
          this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        // Runs after the finally block has restored the cursor, and only when data is loaded.
        base.OnNextButtonClick (e);
      }
      #endregion

        private void btnForwardPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Nothing here checks the range; the index stays at 0 or above only because this
                // button is disabled at index 0.
                _pattoLabelData.SheetSelectedIndex -= 1;
                // Clears the label selection on the newly selected sheet before ctrlSheet shows
                // it.
                _pattoLabelData.SheetSelectedItem.LabelSelectedIndex = -1;

                ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
                lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex + 1, _pattoLabelData.SheetDatas.Count);
                btnForwardPage.Enabled = (_pattoLabelData.SheetSelectedIndex > 0);
                btnNextPage.Enabled = (_pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void btnNextPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Mirrors the forward step: the next button is disabled at the last sheet, which
                // keeps the index below the count.
                _pattoLabelData.SheetSelectedIndex += 1;
                _pattoLabelData.SheetSelectedItem.LabelSelectedIndex = -1;

                ctrlSheet.SheetData = _pattoLabelData.SheetSelectedItem;
                lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex + 1, _pattoLabelData.SheetDatas.Count);
                btnForwardPage.Enabled = (_pattoLabelData.SheetSelectedIndex > 0);
                btnNextPage.Enabled = (_pattoLabelData.SheetSelectedIndex < _pattoLabelData.SheetDatas.Count - 1);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
  }
  #endregion
}
