namespace CaltaLor.ZenmeRel.PattoLabel
{
  #region WizardFlowManager

  public class WizardFlowManager
    {
      #region 内部変数

      private System.Collections.ArrayList _wizardFlowCollection = new System.Collections.ArrayList();
      private   int _selectedIndex                               = -1;
        private     MenuFlowModeStyle   _menuFlowMode             = MenuFlowModeStyle.New;
      #endregion
      #region プロパティ

      /// <summary>
      /// フローモードを設定します
      /// </summary>
      public    MenuFlowModeStyle   MenuFlowMode
    {
          set{ _menuFlowMode = value; }
      }

      #endregion

      #region Clear

      /// <summary>
      /// フローの内容をクリアします。
      /// </summary>
      public void Clear()
      {
        _wizardFlowCollection.Clear();
        _selectedIndex = -1;
      }

      #endregion

      #region Add

      /// <summary>
      /// フローの内容を追加します。
      /// </summary>
      public void Add(WizardBase wizard)
      {
        _wizardFlowCollection.Add( wizard );
      }

      #endregion

      #region Back

      /// <summary>
      /// ステップを戻ります。
      /// </summary>
      public bool Back()
      {
        // Returns false on the first step, or before any Next call while the index is still -1,
        // without touching any wizard.
        if( _selectedIndex - 1 < 0 ) return false;

        WizardBase wizardPrev = (WizardBase)_wizardFlowCollection[_selectedIndex - 1];
        WizardBase wizardCurr = (WizardBase)_wizardFlowCollection[_selectedIndex];

        // Only the file name and the print position offsets are carried back. The step being left
        // then drops its file name, label data and import data, so moving forward again rebuilds
        // them from the earlier step.
        wizardPrev.PattoLabelDataFileName = wizardCurr.PattoLabelDataFileName;
        if( wizardPrev.PattoLabelData != null && wizardCurr.PattoLabelData != null )
        {
          wizardPrev.PattoLabelData.PrintPositionLeft = wizardCurr.PattoLabelData.PrintPositionLeft;
          wizardPrev.PattoLabelData.PrintPositionTop  = wizardCurr.PattoLabelData.PrintPositionTop;
        }

        wizardCurr.PattoLabelDataFileName = string.Empty;
        wizardCurr.PattoLabelData = null;
        wizardCurr.ImportData = null;

        wizardPrev.Show();
        wizardPrev.BringToFront();
        wizardCurr.Hide();
        // Keys go to the shown step: Mono leaves the focus on the hidden one's button.
        wizardPrev.SelectNextControl( null, true, true, true, true );

        _selectedIndex--;

        return true;
      }

      #endregion

      #region Next

      /// <summary>
      /// ステップを進みます。
      /// </summary>
      public bool Next()
      {
        // Returns false once the last step is showing, so extra Next calls leave the index
        // unchanged. The first call, at index -1, shows step 0 and runs InitializeWizard; later
        // calls carry the file name, a copy of the label data and the import data forward.
        if( _selectedIndex + 1 >= _wizardFlowCollection.Count ) return false;

        if( _selectedIndex >= 0 )
        {
          WizardBase wizardNext = (WizardBase)_wizardFlowCollection[_selectedIndex + 1];
          WizardBase wizardCurr = (WizardBase)_wizardFlowCollection[_selectedIndex];

          wizardNext.FlowMode   = _menuFlowMode;
          wizardNext.PattoLabelDataFileName = wizardCurr.PattoLabelDataFileName;
          // Each step gets its own copy of the label data, so changes made on the next step do not
          // reach the previous one. Import data, by contrast, is passed by reference and shared
          // between the two steps.
          if( wizardCurr.PattoLabelData != null ) wizardNext.PattoLabelData = wizardCurr.PattoLabelData.Copy();
          wizardNext.ImportData = wizardCurr.ImportData;

          // The next step is shown before ReLoad, so any dialog opened by ReLoad, such as the file
          // dialog in Import mode, appears over the visible step.
          wizardNext.Show();
          wizardNext.BringToFront();
          wizardNext.ReLoad();
          wizardCurr.Hide();
          wizardNext.SelectNextControl( null, true, true, true, true );
        }
        else
        {
          WizardBase wizardNext = (WizardBase)_wizardFlowCollection[_selectedIndex + 1];
          // Step visibility is set on every wizard in the collection from the current flow mode.
          // Setting MenuFlowMode after the first Next therefore does not change which steps are
          // visible.
          InitializeWizard();

          wizardNext.FlowMode = _menuFlowMode;

          wizardNext.Show();
          wizardNext.BringToFront();
          wizardNext.ReLoad();
        }

        _selectedIndex++;

        return true;
      }

      /// <summary>
      /// Hides the step indicators that do not belong to the current flow mode. Modes not listed in
      /// the switch leave every indicator as it is.
      /// </summary>
      private void InitializeWizard()
      {
        for(int index = 0 ; index < _wizardFlowCollection.Count ; index++ )
        {
          WizardBase wizard = (WizardBase)_wizardFlowCollection[index];

          // Only the first wizard in the flow hides its Back button.
          if( index <= 0 ) wizard.BackButtonVisible = false;

          switch( _menuFlowMode )
          {
            case MenuFlowModeStyle.ImportNew: 
              wizard.StepPattoLabelDataSelectVisible = false;
              break;
                case MenuFlowModeStyle.Import:
                   wizard.StepTemplateSelectVisible = false;
              break;
                case MenuFlowModeStyle.New:
                   wizard.StepPattoLabelDataSelectVisible = false;
              wizard.StepDataImportVisible           = false;
              break;
            case MenuFlowModeStyle.Open:
                   wizard.StepTemplateSelectVisible       = false;
              wizard.StepPattoLabelDataSelectVisible = false;
              wizard.StepDataImportVisible           = false;
              wizard.StepLabelLayoutVisible          = false;
              break;
          }
        }
      }

      #endregion
  }
  #endregion

  #region Unit

  public class Unit
  {
    public static float PixelToMillimeter(float pix)
    {
      // The factor 0.26 is not the exact inverse of 3.7795 used in MillimeterToPixel. A round trip
      // drifts slightly, for example 100 px becomes 26 mm, which converts back to about 98.27 px.
      return (pix * 0.26f);
    }

    public static float PixelToMillimeter(int pix)
    {
      return Unit.PixelToMillimeter((float)pix);
    }

    public static float MillimeterToPixel(float mm)
    {
      // Fixed 96 dpi: 96 / 25.4 = 3.7795 pixels per millimetre. Use the overload that takes dpi
      // for other devices.
      return (mm * 3.7795275590551181f);
    }
    
    /// <summary>
    /// ミリメートルをピクセルに変換する
    /// </summary>
    /// <param name="mm"></param>
    /// <param name="dpi"></param>
    /// <returns></returns>
    public static float MillimeterToPixel( float mm, float dpi )
    {
      // Example: 10 mm at 300 dpi is 10 * 300 / 25.4 = 118.1 px.
      return (mm * (dpi/25.4f/*1inch=25.4mm*/));
    }

    public static float InchToMillimeter(float inch)
    {
      return (inch * 25.4f);
    }

    public static float MillimeterToInch(float mm)
    {
      // Approximately 1 / 25.4.
      return (mm * 0.0393700f);
    }

    /// <summary>
    /// A value ending in a double quote is read as inches and converted to millimetres; anything
    /// else is parsed as millimetres. On a parse failure, or when an inch value contains no digits,
    /// the result is 0. A null argument also ends in the catch and returns 0.
    /// </summary>
    public static float ToMillimeter(string number)
    {
      float mm = 0.0f;
      try
      {
        if(number.TrimEnd().EndsWith("\"") == true)
        {
          // Only runs of digits are taken, so decimal points and separators split numbers apart.
          // For example, 1 1/2" gives the matches 1, 1 and 2, so (1 + 1/2) * 25.4 = 38.1 mm, and
          // 3/4" gives 0.75 * 25.4 = 19.05 mm. A zero denominator yields infinity rather than an
          // exception.
          System.Text.RegularExpressions.Regex regexNum	    = new System.Text.RegularExpressions.Regex("[0-9]+");
          System.Text.RegularExpressions.MatchCollection mcNum  = regexNum.Matches( number );

          if( mcNum.Count >= 3 )
          {
            mm = Unit.InchToMillimeter( System.Convert.ToSingle( mcNum[0].Value ) +  System.Convert.ToSingle( mcNum[1].Value ) / System.Convert.ToSingle( mcNum[2].Value ) );
          }
          else if( mcNum.Count >= 2 )
          {
            mm = Unit.InchToMillimeter( System.Convert.ToSingle( mcNum[0].Value ) /  System.Convert.ToSingle( mcNum[1].Value ) );
          }
          else if( mcNum.Count >= 1 )
          {
            mm = Unit.InchToMillimeter( System.Convert.ToSingle( mcNum[0].Value ) );
          }
        }
        else
        {
          mm = System.Convert.ToSingle( number );
        }
      }
      catch
      {
      }

      return mm;
    }
  }
  #endregion

  #region CustomPanel

  /// <summary>
  /// カスタム パネルです
  /// </summary>
  public class CustomPanel : System.Windows.Forms.Panel
  {
    #region コンストラクタ

    public CustomPanel()
    {
      // Double buffering with all painting done in WM_PAINT avoids flicker when the panel is
      // redrawn.
      this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
    }
    #endregion
  }
  #endregion

  #region CustomNumericUpDown
  /// <summary>
  /// カスタム ニューメリックUpを定義します
  /// 
  /// <remarks>
  /// デフォルトのup,downボタンのグラフィックだとVistaで不恰好になるので、
  /// グラフィック付きのボタンを重ねて対応する。
  /// </remarks>
  /// </summary>
  public class CustomNumericUpDown : System.Windows.Forms.NumericUpDown
  {
    private CustomButton btnUp;
    private CustomButton btnDown;

    public CustomNumericUpDown()
    {
      this.InitializeComponent();

      foreach (System.Windows.Forms.Control c in this.Controls)
      {
        // The built-in spin buttons are found by their type name and hidden, so that the image
        // buttons take their place.
        if (c.ToString().IndexOf("UpDownButtons") >= 0) c.Visible = false;
      }

      btnDown.BringToFront();
      btnUp.BringToFront();
      // The image buttons are made square by matching their width to the control's height.
      btnDown.Width = btnDown.Height;
      btnUp.Width = btnUp.Height;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザインサポートのメソッドです。
    /// このメソッドのターゲットはコードエディタで変更できません。
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CustomNumericUpDown));
      this.btnUp = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
      this.btnDown = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // btnUp
      // 
      this.btnUp.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
      this.btnUp.Location = new System.Drawing.Point(101, 0);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(15, 15);
      this.btnUp.TabIndex = 2;
      this.btnUp.TabStop = false;
      this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
      // 
      // btnDown
      // 
      this.btnDown.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
      this.btnDown.Location = new System.Drawing.Point(86, 0);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(15, 15);
      this.btnDown.TabIndex = 3;
      this.btnDown.TabStop = false;
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      // 
      // CustomNumericUpDown
      // 
      this.Controls.Add(this.btnDown);
      this.Controls.Add(this.btnUp);
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    private void btnUp_Click(object sender, System.EventArgs e)
    {
      base.UpButton();
    }

    private void btnDown_Click(object sender, System.EventArgs e)
    {
      base.DownButton();
    }
  }
  #endregion

  #region PattoLabelDataSelectWizard

  public class PattoLabelDataSelectWizard : WizardBase
    {
        private SheetControl ctrlSheet;
        private CustomButton btnOpenFile;
      private System.Windows.Forms.PictureBox picDescription;
      private CustomButton btnForwardPage;
      private CustomButton btnNextPage;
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
          switch(menuFlowMode)
          {
            case MenuFlowModeStyle.Import:
              this.Refresh();
              // In Import mode the file dialog opens as soon as the step is shown. Refresh first
              // so the step is painted behind the dialog.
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
          fileDialog.Filter = string.Format( "パッとラベルデータ(*{0})|*{0}", ".pld");

          // ファイルダイアログを表示し、戻り値が[OK]以外の場合は終了する
          if(fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          {
            return;
          }

          PattoLabelData data = null;
          try
          {
            data = new PattoLabelData( fileDialog.FileName );
          }
          catch
          {
            MessageBoxEx.ShowErrorDialog( "ファイルの読み込みに失敗しました。" );
            return;
          }

          // A file with no import column data is rejected. The previously selected file and data
          // stay as they were.
          if( data.ImportColumnDatas.Count <= 0 ) 
          {
            MessageBoxEx.ShowWarningDialog( "レイアウト情報がありません。" );
            return;
          }

          // The file name and data are only stored after loading and validation succeed.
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
        // Every load starts at the first sheet, with no label selected.
        _pattoLabelData.SheetSelectedIndex = 0;
        SheetData sheet = _pattoLabelData.SheetSelectedItem;
        sheet.LabelSelectedIndex = -1;
        ctrlSheet.SheetData = sheet;
        lblPage.Text = string.Format("{0}/{1}", _pattoLabelData.SheetSelectedIndex + 1, _pattoLabelData.SheetDatas.Count);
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

        // The base handler is only reached when data has been loaded; the early return skips it.
        base.OnNextButtonClick (e);
      }
      #endregion

        private void btnForwardPage_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // Bounds come only from the button enabled states set after each page change.
                _pattoLabelData.SheetSelectedIndex -= 1;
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
