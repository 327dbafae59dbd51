/*
 * Hosts the wizard step panels, all hidden, and lets a WizardFlowManager decide which step is
 * shown. Setting MenuFlowMode clears the manager and fills it with the steps for that mode in
 * order. It must be set before the form loads, because the field's initial value alone adds no
 * steps. Load stacks every panel at the origin and calls Next to bring up the first step. The
 * shared Next and Back handlers then drive the manager. Each exit leaves a distinct DialogResult
 * for the caller: Abort from End, Cancel from the main menu button after confirmation, and Ignore
 * from Back on the first step.
 */
namespace CaltaLor.ZenmeRel.PattoLabel
{
	using System;
	using System.Resources;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// 統合ウィザードフォームの定義です。
	/// </summary>
	public class WizardForm : System.Windows.Forms.Form
	{
		#region プライベート変数宣言

		/// <summary>
		/// テンプレート選択ウィザードのインスタンスです。
		/// </summary>
		private TemplateSelectWizard templateSelectWizard;

		/// <summary>
		/// シート編集ウィザードのインスタンスです。
		/// </summary>
		private SheetEditWizard sheetEditWizard;

		/// <summary>
		/// 印刷プレビューウィザードのインスタンスです。
		/// </summary>
		private PrintPreviewWizard printPreviewWizard;

		/// <summary>
		/// データ取込ウィザードのインスタンスです。
		/// </summary>
		private DataImportWizard dataImportWizard;

		/// <summary>
		/// データ取込割当ウィザードのインスタンスです。
		/// </summary>
		private DataImportAssignWizard dataImportAssignWizard;

		/// <summary>
		/// レイアウト編集ウィザードのインスタンスです。
		/// </summary>
		private LayoutEditWizard layoutEditWizard;

		/// <summary>
		/// リスト選択ウィザードのインスタンスです。
		/// </summary>
		private PattoLabelDataSelectWizard pattoLabelDataSelectWizard;

		/// <summary>
		/// ウィザードフローマネージャのインスタンスです。
		/// </summary>
		private WizardFlowManager _wizardFlowManager = new WizardFlowManager();

		/// <summary>
		/// コンポーネント デザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// フロー定義のための列挙値
		/// </summary>
		private MenuFlowModeStyle _menuFlowMode = MenuFlowModeStyle.New;

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// WizardForm のインスタンスを初期化します。
		/// </summary>
		public WizardForm()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardForm));
			this.templateSelectWizard = new CaltaLor.ZenmeRel.PattoLabel.TemplateSelectWizard();
			this.sheetEditWizard = new CaltaLor.ZenmeRel.PattoLabel.SheetEditWizard();
			this.printPreviewWizard = new CaltaLor.ZenmeRel.PattoLabel.PrintPreviewWizard();
			this.dataImportWizard = new CaltaLor.ZenmeRel.PattoLabel.DataImportWizard();
			this.dataImportAssignWizard = new CaltaLor.ZenmeRel.PattoLabel.DataImportAssignWizard();
			this.layoutEditWizard = new CaltaLor.ZenmeRel.PattoLabel.LayoutEditWizard();
			this.pattoLabelDataSelectWizard = new CaltaLor.ZenmeRel.PattoLabel.PattoLabelDataSelectWizard();
			this.SuspendLayout();
			// 
			// templateSelectWizard
			// 
			this.templateSelectWizard.BackButtonVisible = true;
			this.templateSelectWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.templateSelectWizard.ImportData = null;
			this.templateSelectWizard.Location = new System.Drawing.Point(16, 16);
			this.templateSelectWizard.Name = "templateSelectWizard";
			this.templateSelectWizard.PattoLabelData = null;
			this.templateSelectWizard.PattoLabelDataFileName = "";
			this.templateSelectWizard.Size = new System.Drawing.Size(840, 680);
			this.templateSelectWizard.StepDataImportVisible = true;
			this.templateSelectWizard.StepLabelLayoutVisible = true;
			this.templateSelectWizard.StepPattoLabelDataSelectVisible = true;
			this.templateSelectWizard.StepPrintPewviewVisible = true;
			this.templateSelectWizard.StepSheetEditVisible = true;
			this.templateSelectWizard.StepTemplateSelectVisible = true;
			this.templateSelectWizard.TabIndex = 0;
			this.templateSelectWizard.Visible = false;
			this.templateSelectWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.templateSelectWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.templateSelectWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.templateSelectWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.templateSelectWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.templateSelectWizard.NextButtonClick += new System.EventHandler(this.Wizard_NextButtonClick);
			// 
			// sheetEditWizard
			// 
			this.sheetEditWizard.BackButtonVisible = true;
			this.sheetEditWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.sheetEditWizard.ImportData = null;
			this.sheetEditWizard.Location = new System.Drawing.Point(48, 40);
			this.sheetEditWizard.Name = "sheetEditWizard";
			this.sheetEditWizard.PattoLabelData = null;
			this.sheetEditWizard.PattoLabelDataFileName = "";
			this.sheetEditWizard.Size = new System.Drawing.Size(840, 680);
			this.sheetEditWizard.StepDataImportVisible = true;
			this.sheetEditWizard.StepLabelLayoutVisible = true;
			this.sheetEditWizard.StepPattoLabelDataSelectVisible = true;
			this.sheetEditWizard.StepPrintPewviewVisible = true;
			this.sheetEditWizard.StepSheetEditVisible = true;
			this.sheetEditWizard.StepTemplateSelectVisible = true;
			this.sheetEditWizard.TabIndex = 1;
			this.sheetEditWizard.Visible = false;
			this.sheetEditWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.sheetEditWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.sheetEditWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.sheetEditWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.sheetEditWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.sheetEditWizard.NextButtonClick += new System.EventHandler(this.Wizard_NextButtonClick);
			// 
			// printPreviewWizard
			// 
			this.printPreviewWizard.BackButtonVisible = true;
			this.printPreviewWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.printPreviewWizard.Cursor = System.Windows.Forms.Cursors.Default;
			this.printPreviewWizard.ImportData = null;
			this.printPreviewWizard.Location = new System.Drawing.Point(80, 64);
			this.printPreviewWizard.Name = "printPreviewWizard";
			this.printPreviewWizard.PattoLabelData = null;
			this.printPreviewWizard.PattoLabelDataFileName = "";
			this.printPreviewWizard.Size = new System.Drawing.Size(840, 680);
			this.printPreviewWizard.StepDataImportVisible = true;
			this.printPreviewWizard.StepLabelLayoutVisible = true;
			this.printPreviewWizard.StepPattoLabelDataSelectVisible = true;
			this.printPreviewWizard.StepPrintPewviewVisible = true;
			this.printPreviewWizard.StepSheetEditVisible = true;
			this.printPreviewWizard.StepTemplateSelectVisible = true;
			this.printPreviewWizard.TabIndex = 2;
			this.printPreviewWizard.Visible = false;
			this.printPreviewWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.printPreviewWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.printPreviewWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.printPreviewWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.printPreviewWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			// 
			// dataImportWizard
			// 
			this.dataImportWizard.BackButtonVisible = true;
			this.dataImportWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.dataImportWizard.ImportData = null;
			this.dataImportWizard.Location = new System.Drawing.Point(48, 184);
			this.dataImportWizard.Name = "dataImportWizard";
			this.dataImportWizard.PattoLabelData = null;
			this.dataImportWizard.PattoLabelDataFileName = "";
			this.dataImportWizard.Size = new System.Drawing.Size(840, 680);
			this.dataImportWizard.StepDataImportVisible = true;
			this.dataImportWizard.StepLabelLayoutVisible = true;
			this.dataImportWizard.StepPattoLabelDataSelectVisible = true;
			this.dataImportWizard.StepPrintPewviewVisible = true;
			this.dataImportWizard.StepSheetEditVisible = true;
			this.dataImportWizard.StepTemplateSelectVisible = true;
			this.dataImportWizard.TabIndex = 3;
			this.dataImportWizard.Visible = false;
			this.dataImportWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.dataImportWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.dataImportWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.dataImportWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.dataImportWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.dataImportWizard.NextButtonClick += new System.EventHandler(this.Wizard_NextButtonClick);
			// 
			// dataImportAssignWizard
			// 
			this.dataImportAssignWizard.BackButtonVisible = true;
			this.dataImportAssignWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.dataImportAssignWizard.Cursor = System.Windows.Forms.Cursors.Default;
			this.dataImportAssignWizard.ImportData = null;
			this.dataImportAssignWizard.Location = new System.Drawing.Point(80, 216);
			this.dataImportAssignWizard.Name = "dataImportAssignWizard";
			this.dataImportAssignWizard.PattoLabelData = null;
			this.dataImportAssignWizard.PattoLabelDataFileName = "";
			this.dataImportAssignWizard.Size = new System.Drawing.Size(840, 680);
			this.dataImportAssignWizard.StepDataImportVisible = true;
			this.dataImportAssignWizard.StepLabelLayoutVisible = true;
			this.dataImportAssignWizard.StepPattoLabelDataSelectVisible = true;
			this.dataImportAssignWizard.StepPrintPewviewVisible = true;
			this.dataImportAssignWizard.StepSheetEditVisible = true;
			this.dataImportAssignWizard.StepTemplateSelectVisible = true;
			this.dataImportAssignWizard.TabIndex = 4;
			this.dataImportAssignWizard.Visible = false;
			this.dataImportAssignWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.dataImportAssignWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.dataImportAssignWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.dataImportAssignWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.dataImportAssignWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.dataImportAssignWizard.NextButtonClick += new System.EventHandler(this.Wizard_NextButtonClick);
			// 
			// layoutEditWizard
			// 
			this.layoutEditWizard.BackButtonVisible = true;
			this.layoutEditWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.layoutEditWizard.ImportData = null;
			this.layoutEditWizard.Location = new System.Drawing.Point(112, 248);
			this.layoutEditWizard.Name = "layoutEditWizard";
			this.layoutEditWizard.PattoLabelData = null;
			this.layoutEditWizard.PattoLabelDataFileName = "";
			this.layoutEditWizard.Size = new System.Drawing.Size(840, 680);
			this.layoutEditWizard.StepDataImportVisible = true;
			this.layoutEditWizard.StepLabelLayoutVisible = true;
			this.layoutEditWizard.StepPattoLabelDataSelectVisible = true;
			this.layoutEditWizard.StepPrintPewviewVisible = true;
			this.layoutEditWizard.StepSheetEditVisible = true;
			this.layoutEditWizard.StepTemplateSelectVisible = true;
			this.layoutEditWizard.TabIndex = 5;
			this.layoutEditWizard.Visible = false;
			this.layoutEditWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.layoutEditWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.layoutEditWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.layoutEditWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.layoutEditWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.layoutEditWizard.NextButtonClick += new System.EventHandler(this.Wizard_NextButtonClick);
			// 
			// pattoLabelDataSelectWizard
			// 
			this.pattoLabelDataSelectWizard.BackButtonVisible = true;
			this.pattoLabelDataSelectWizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.pattoLabelDataSelectWizard.ImportData = null;
			this.pattoLabelDataSelectWizard.Location = new System.Drawing.Point(16, 152);
			this.pattoLabelDataSelectWizard.Name = "pattoLabelDataSelectWizard";
			this.pattoLabelDataSelectWizard.PattoLabelData = null;
			this.pattoLabelDataSelectWizard.PattoLabelDataFileName = "";
			this.pattoLabelDataSelectWizard.Size = new System.Drawing.Size(840, 680);
			this.pattoLabelDataSelectWizard.StepDataImportVisible = true;
			this.pattoLabelDataSelectWizard.StepLabelLayoutVisible = true;
			this.pattoLabelDataSelectWizard.StepPattoLabelDataSelectVisible = true;
			this.pattoLabelDataSelectWizard.StepPrintPewviewVisible = true;
			this.pattoLabelDataSelectWizard.StepSheetEditVisible = true;
			this.pattoLabelDataSelectWizard.StepTemplateSelectVisible = true;
			this.pattoLabelDataSelectWizard.TabIndex = 6;
			this.pattoLabelDataSelectWizard.Visible = false;
			this.pattoLabelDataSelectWizard.BackButtonClick += new System.EventHandler(this.Wizard_BackButtonClick);
			this.pattoLabelDataSelectWizard.EndButtonClick += new System.EventHandler(this.Wizard_EndButtonClick);
			this.pattoLabelDataSelectWizard.MainMenuButtonClick += new System.EventHandler(this.Wizard_MainMenuButtonClick);
			this.pattoLabelDataSelectWizard.WebSiteButtonClick += new System.EventHandler(this.Wizard_WebSiteButtonClick);
			this.pattoLabelDataSelectWizard.HelpButtonClick += new System.EventHandler(this.Wizard_HelpButtonClick);
			this.pattoLabelDataSelectWizard.NextButtonClick += new System.EventHandler(this.Wizard_NextButtonClick);
			// 
			// WizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.ClientSize = new System.Drawing.Size(834, 690);
			this.Controls.Add(this.layoutEditWizard);
			this.Controls.Add(this.dataImportAssignWizard);
			this.Controls.Add(this.dataImportWizard);
			this.Controls.Add(this.pattoLabelDataSelectWizard);
			this.Controls.Add(this.printPreviewWizard);
			this.Controls.Add(this.sheetEditWizard);
			this.Controls.Add(this.templateSelectWizard);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "WizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "パッとラベル";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WizardForm_Closing);
			this.Load += new System.EventHandler(this.WizardForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// パッとラベルの起動モードを設定します。
		/// </summary>
		public MenuFlowModeStyle MenuFlowMode
		{
			set 
			{
				this._menuFlowMode  = value;
				this.SetMenuFlowMode();
			}
		}

		/// <summary>
		/// ウィザードのフローを設定します。
		/// </summary>
		private void SetMenuFlowMode()
		{
			// The manager is cleared and refilled on every assignment, so setting the mode again
			// rebuilds the step list; a mode with no case leaves the list empty.
			_wizardFlowManager.MenuFlowMode = _menuFlowMode;
			_wizardFlowManager.Clear();
			switch(this._menuFlowMode)
			{
				// ImportNew has six steps: template, data import, column assignment, layout, sheet
				// edit, preview.
				case MenuFlowModeStyle.ImportNew:
					_wizardFlowManager.Add(this.templateSelectWizard);
					_wizardFlowManager.Add(this.dataImportWizard);
					_wizardFlowManager.Add(this.dataImportAssignWizard);
					_wizardFlowManager.Add(this.layoutEditWizard);
					_wizardFlowManager.Add(this.sheetEditWizard);
					_wizardFlowManager.Add(this.printPreviewWizard);
					break;

				// Import has the same six steps but starts from selecting existing label data
				// instead of a template.
				case MenuFlowModeStyle.Import:
					_wizardFlowManager.Add(this.pattoLabelDataSelectWizard);
					_wizardFlowManager.Add(this.dataImportWizard);
					_wizardFlowManager.Add(this.dataImportAssignWizard);
					_wizardFlowManager.Add(this.layoutEditWizard);
					_wizardFlowManager.Add(this.sheetEditWizard);
					_wizardFlowManager.Add(this.printPreviewWizard);
					break;

				// New skips both import steps, leaving four: template, layout, sheet edit,
				// preview.
				case MenuFlowModeStyle.New:				
					_wizardFlowManager.Add(this.templateSelectWizard);
					_wizardFlowManager.Add(this.layoutEditWizard);
					_wizardFlowManager.Add(this.sheetEditWizard);
					_wizardFlowManager.Add(this.printPreviewWizard);
					break;

				// Open goes straight to sheet editing and preview.
				case MenuFlowModeStyle.Open:
					_wizardFlowManager.Add(this.sheetEditWizard);
					_wizardFlowManager.Add(this.printPreviewWizard);
					break;

			}
			
		}
		#endregion

		#region イベントハンドラ

		/// <summary>
		/// フロームのロード処理イベントハンドラです。
		/// </summary>
		private void WizardForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.AppStarting;

				// The designer placed the panels at staggered points; moving all of them to the
				// origin makes whichever step is shown occupy the same area.
				this.templateSelectWizard.Location		= new Point(0, 0);
				this.dataImportWizard.Location			= new Point(0, 0);
				this.dataImportAssignWizard.Location	= new Point(0, 0);
				this.layoutEditWizard.Location			= new Point(0, 0);
				this.sheetEditWizard.Location			= new Point(0, 0);
				this.printPreviewWizard.Location		= new Point(0, 0);
				this.pattoLabelDataSelectWizard.Location= new Point(0,0);

				// フォームサイズが画面サイズをオーバーした場合にスクロールさせる
				if(this.Width > Screen.GetWorkingArea(this).Width || this.Height > Screen.GetWorkingArea(this).Height)
				{
					// AutoScroll is only ever turned on here, measured against the working area of
					// the screen that holds the form.
					this.AutoScroll = true;
				}
			
				this.Show();
				// No panel is visible before this call, so this Next is what displays the first
				// step of the chosen flow.
				this._wizardFlowManager.Next();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// フォームの終了処理イベントハンドラです。
		/// </summary>
		private void WizardForm_Closing(object sender, CancelEventArgs e)
		{
			// Only a Cancel result prompts, and any answer other than Yes keeps the wizard open;
			// Abort from End and Ignore from Back close without a second question.
			if(this.DialogResult == DialogResult.Cancel && MessageBoxEx.ShowQuestionDialog("作業途中ですが、メインメニューに戻ってもよろしいですか？") != DialogResult.Yes)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// 終了ボタンが押された場合のイベントハンドラです。
		/// </summary>
		private void Wizard_EndButtonClick(object sender, System.EventArgs e)
		{
			if(MessageBoxEx.ShowQuestionDialog("パッとラベルを終了してもよろしいですか？") != DialogResult.Yes)
			{
				return;
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Abort marks a request to quit, which the caller can tell apart from Cancel (back
				// to menu) and Ignore (backed out of the first step).
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// メインメニューのボタンが押された場合のイベントハンドラです。
		/// </summary>
		private void Wizard_MainMenuButtonClick(object sender, System.EventArgs e)
		{
			// Cancel closes the modal wizard, and the Closing handler asks first; No keeps it open.
			this.DialogResult = DialogResult.Cancel;
		}


		/// <summary>
		/// 戻るボタンが押された場合のイベントハンドラです。
		/// </summary>
		private void Wizard_BackButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// When Back returns false the wizard closes instead of moving to an earlier step.
				if (!this._wizardFlowManager.Back())
				{
					DialogResult = DialogResult.None;
					DialogResult = DialogResult.Ignore;	// No,Cancelとかぶらないように！
					Close();
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

		}

		/// <summary>
		/// 次へボタンが押された場合のイベントハンドラです。
		/// </summary>
		private void Wizard_NextButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Every panel except the preview is wired to this handler, so the preview step is
				// left only by Back, End or the main menu button.
				this._wizardFlowManager.Next();
			}
			finally
			{
				this.Cursor = Cursors.Default;			
			}
		}

		/// <summary>
		/// ヘルプボタンのイベントハンドラです。
		/// </summary>
		private void Wizard_HelpButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// AppSettings yields null for an absent key; both null and empty skip the call
				// without any message. Otherwise Process.Start opens the value through the shell.
				if(!string.IsNullOrEmpty(Settings.HelpFile))
				{
					System.Diagnostics.Process.Start(Settings.HelpFile);
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;			
			}
		}

		/// <summary>
		/// WEBサイトボタンのイベントハンドラです。
		/// </summary>
		private void Wizard_WebSiteButtonClick(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Same handling as the help button: a missing or empty WebSite setting does
				// nothing, and any other value is passed to the shell as is.
				if(!string.IsNullOrEmpty(Settings.WebSite))
				{
					System.Diagnostics.Process.Start(Settings.WebSite);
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
