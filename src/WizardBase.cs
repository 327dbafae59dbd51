/*
 * Builds a shared wizard frame as a UserControl: a top menu with common buttons and a strip of
 * step images, a work panel on the left, and a tool column on the right with back, next and end
 * buttons. Each wired button click passes through a private handler to a protected virtual On
 * method, which raises a public event with this control as sender. Subclasses can override these
 * On methods to act before or instead of notifying the host. The control also holds the label
 * data, its file name and the imported table behind virtual properties, so the host can pass them
 * from one wizard step to the next, and ReLoad is an empty hook the host can call.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;


namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// WizardBase の概要の説明です。
	/// </summary>
	public class WizardBase : System.Windows.Forms.UserControl
	{
		#region フィールド　---------------------------------------------------------------------------------------

		/// <summary>
		/// Docked left at 640 by 579, just below the 109-pixel top menu; holds the grey work
		/// background and the product number label anchored to its bottom-left.
		/// </summary>
		protected System.Windows.Forms.Panel pnlWork;
		protected System.Windows.Forms.Panel pnlWorkBackground;
		protected System.Windows.Forms.Label lblProductNumber;
		/// <summary>
		/// Fills the space to the right of pnlWork, 192 pixels wide. Back, next and end are
		/// anchored bottom-left at fixed positions, so hiding one button does not move the others.
		/// </summary>
		protected System.Windows.Forms.Panel pnlTool;
		protected CustomButton btnBack;
		protected CustomButton btnEnd;
		protected CustomButton btnNext;
		/// <summary>
		/// Docked at the top, 109 pixels high: the 40-pixel common tool row, then below it the step
		/// strip on the left and the general tools filling the rest.
		/// </summary>
		protected System.Windows.Forms.Panel pnlTopMenu;
		protected System.Windows.Forms.Panel pnlToolCommon;
		protected System.Windows.Forms.PictureBox picLogo;
		protected CustomButton btnWebSite;
		protected CustomButton btnHelp;
		protected CustomButton btnMainMenu;
		/// <summary>
		/// Every image in this strip is docked Left. WinForms docks the last-added control first,
		/// so picAppLogo sits at x=0, followed by template select at 109, label data select at 206,
		/// data import at 303, layout at 400, sheet edit at 496 and print preview at 593.
		/// </summary>
		protected System.Windows.Forms.Panel pnlStep;
		protected System.Windows.Forms.PictureBox picStepSheetEdit;
		protected System.Windows.Forms.PictureBox picStepLabelLayout;
		protected System.Windows.Forms.PictureBox picStepDataImport;
		protected System.Windows.Forms.PictureBox picStepTemplateSelect;
		protected System.Windows.Forms.PictureBox picAppLogo;
		/// <summary>
		/// Starts hidden. No Click handler is attached in this class to the undo, save or save-as
		/// buttons it holds.
		/// </summary>
		protected System.Windows.Forms.Panel pnlToolGeneral;
		protected CustomButton btnSaveAs;
		protected CustomButton btnSave;
		protected CustomButton btnUnDo;
		protected System.Windows.Forms.PictureBox picSeparator1;
		protected System.Windows.Forms.PictureBox picSeparator2;
		protected System.Windows.Forms.PictureBox picStepPrintPewview;
		protected System.Windows.Forms.PictureBox picStepPattoLabelDataSelect;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>ホームの状態</summary>
		private enum MenuFlowModeStyle
		{
			/// <summary>ホーム</summary>
			Home,
			/// <summary>新規 - 始め方</summary>
			New
		}
		/// <summary>ホームの状態</summary>
		protected CaltaLor.ZenmeRel.PattoLabel.MenuFlowModeStyle		_menuFlowMode = CaltaLor.ZenmeRel.PattoLabel.MenuFlowModeStyle.New;


		/// <summary>ﾊﾟｯﾄﾗﾍﾞﾙﾃﾞｰﾀ</summary>
		protected PattoLabelData		_pattoLabelData;

		/// <summary>パッとラベルデータファイル名</summary>
		protected string				_pattoLabelDataFileName = string.Empty;	// プロパティ

		/// <summary>CSV取込データ</summary>
		protected DataTable				_importData;	// プロパティ

		#endregion ---------------------------------------------------------------------------------------

		#region   公開プロパティ　-------------------------------------------------------------------------
		/// <summary>
		/// ホームの状態を設定します。
		/// </summary>
		public CaltaLor.ZenmeRel.PattoLabel.MenuFlowModeStyle FlowMode
		{
			// Write-only: the value is stored in the protected _menuFlowMode field, which starts
			// as New, and is not read anywhere in this class.
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this._menuFlowMode = value;
			}
		}

		/// <summary>
		/// 戻るボタンの表示/非表示を設定します。
		/// </summary>
		public bool BackButtonVisible
		{
			// Passes straight through to btnBack. Next keeps its fixed location at x=93 when Back
			// is hidden.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.btnBack.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.btnBack.Visible = value;
			}
		}


		/// <summary>
		/// テンプレート選択ステップを表示するか非表示にするかを設定します。
		/// </summary>
		public bool StepTemplateSelectVisible
		{
			// Because the step images are docked Left, a hidden step takes up no width and the
			// images after it shift left. For example, hiding template select moves label data
			// select from x=206 to x=109.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.picStepTemplateSelect.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.picStepTemplateSelect.Visible = value;
			}
		}

		/// <summary>
		/// パッとラベルデータ選択ステップを表示するか非表示にするかを設定します。
		/// </summary>
		public bool StepPattoLabelDataSelectVisible
		{
			// Same pass-through as the other step properties; hiding this image shifts data import
			// and the later steps left by its width.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.picStepPattoLabelDataSelect.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.picStepPattoLabelDataSelect.Visible = value;
			}
		}

		/// <summary>
		/// データ取込ステップを表示するか非表示にするかを設定します。
		/// </summary>
		public bool StepDataImportVisible
		{
			// Writes the Visible flag of the data import step image directly; this class keeps no
			// separate state for it.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.picStepDataImport.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.picStepDataImport.Visible = value;
			}
		}

		/// <summary>
		/// ラベルレイアウトステップを表示するか非表示にするかを設定します。
		/// </summary>
		public bool StepLabelLayoutVisible
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.picStepLabelLayout.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.picStepLabelLayout.Visible = value;
			}
		}

		/// <summary>
		/// シート編集ステップを表示するか非表示にするかを設定します。
		/// </summary>
		public bool StepSheetEditVisible
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.picStepSheetEdit.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.picStepSheetEdit.Visible = value;
			}
		}

		/// <summary>
		/// 印刷プレビューステップを表示するか非表示にするかを設定します。
		/// </summary>
		public bool StepPrintPewviewVisible
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.picStepPrintPewview.Visible;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.picStepPrintPewview.Visible = value;
			}
		}

		/// <summary>
		/// 子クラスでオーバーライドする場合は、パッとラベルデータファイル名を取得/設定するプロパティにinterfaceを使用すること!!
		/// </summary>
		/// <remarks>
		/// mainからwfm_FileOpen2.ucxに転送するため。
		/// プロパティ名が他と重複するため、利用可能とする範囲の指定が必要であるため接続して、
		/// パブリックもたせて利用する。
		/// </remarks>
		public virtual string PattoLabelDataFileName
		{
			// Plain backing-field property. The file name starts as an empty string rather than
			// null, so callers can test its length without a null check.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this._pattoLabelDataFileName;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this._pattoLabelDataFileName = value;
			}
		}

		/// <summary>
		/// 子クラスでオーバーライドする場合は、パッとラベルデータを取得/設定するプロパティにinterfaceを使用すること!!
		/// </summary>
		/// <remarks>
		/// mainからwfm_FileOpen.ucxに転送するため。
		/// プロパティ名が他と重複するため、利用可能とする範囲の指定が必要であるため接続して、
		/// パブリックもたせて利用する。
		/// </remarks>
		public virtual PattoLabelData PattoLabelData
		{
			// Returns null until the host or a subclass assigns it. The property stores the
			// reference itself, so every step given the same object shares and sees the same
			// edits.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this._pattoLabelData;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this._pattoLabelData = value;
			}
		}

		/// <summary>
		/// 子クラスでオーバーライドする場合は、データ取込データを取得/設定するプロパティにinterfaceを使用すること!!
		/// </summary>
		/// <remarks>
		/// mainからwfm_FileOpen2.ucxに転送するため。
		/// プロパティ名が他と重複するため、利用可能とする範囲の指定が必要であるため接続して、
		/// パブリックもたせて利用する。
		/// </remarks>
		public virtual DataTable ImportData
		{
			// Holds a reference to the host's DataTable, which starts as null; changes to rows
			// made through one step are visible to every other holder of the same table.
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this._importData;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this._importData = value;
			}
		}

		/// <summary> 子クラスでオーバーライドする場合は、リロードできるようにすること!!</summary>
		/// <remarks>パッとラベルで自分のコントロールに状態を反映する時に利用する。mainから実行される。</remarks>
		public virtual void ReLoad()
		{
		}

		#endregion   ------------------------------------------------------------------------- 公開プロパティ

		#region   パッとラベルボタンイベント　-------------------------------------------------------------------
		// trainから抜けた場合 このコントロールでキャッチする。
		// 呼び元Mainには、trainから抜けたことを連絡する。

		#region メインメニューへ戻る（btnMainMenu）
		/// <summary> イベント委譲（メインメニューボタンクリック）</summary>
		public event System.EventHandler MainMenuButtonClick;

		/// <summary>
		/// MainMenuButtonClick：イベント発行処理（呼び出し元：btnMainMenu_Click）
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMainMenuButtonClick(System.EventArgs e)
		{
			// Raising an event that has no subscribers would throw a NullReferenceException, so
			// the event is only invoked when a handler is attached.
			if (MainMenuButtonClick != null)
			{
				// The sender is this wizard control, not the button that was clicked, so host
				// handlers cannot tell which button raised the event from the sender alone.
				MainMenuButtonClick(this, e);
			}
		}

		/// <summary>
		/// イベント処理 メインメニューに戻る（MainMenuButtonClick）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnMainMenu_Click(object sender, System.EventArgs e)
		{
			// Forwards the button's own EventArgs unchanged; overriding OnMainMenuButtonClick is
			// the way for a subclass to intercept this click.
			OnMainMenuButtonClick(e);
		}
		#endregion

		#region 終了（btnEnd）
		/// <summary> イベント委譲（終了ボタンクリック）</summary>
		public event System.EventHandler EndButtonClick;

		/// <summary>
		/// EndButtonClick：イベント発行処理（呼び出し元：btnEnd_Click）
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnEndButtonClick(System.EventArgs e)
		{
			// Same guarded raise as the other buttons; with no subscriber, clicking End does
			// nothing.
			if (EndButtonClick != null)
			{
				EndButtonClick(this, e);
			}
		}

		/// <summary>
		/// イベント処理 終了する場合（EndButtonClick）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnEnd_Click(object sender, System.EventArgs e)
		{
			// Routes through the virtual method so a subclass can, for example, stop the host
			// being told before it has saved its own state.
			OnEndButtonClick(e);
		}
		#endregion

		#region 戻る（btnBack）
		/// <summary> イベント委譲（戻るボタンクリック）</summary>
		public event System.EventHandler BackButtonClick;

		/// <summary>
		/// BackButtonClick：イベント発行処理（呼び出し元：btnBack_Click）
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBackButtonClick(System.EventArgs e)
		{
			// Host handlers receive this control as sender, so a host serving several wizard pages
			// can tell which page asked to go back.
			if (BackButtonClick != null)
			{
				BackButtonClick(this, e);
			}
		}

		/// <summary>
		/// イベント処理 戻る場合（btnBack_Click）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			OnBackButtonClick(e);
		}
		#endregion

		#region 次へ（btnNext）
		/// <summary> イベント委譲（次へボタンクリック）</summary>
		public event System.EventHandler NextButtonClick;

		/// <summary>
		/// NextButtonClick：イベント発行処理（呼び出し元：btnNext_Click）
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnNextButtonClick(System.EventArgs e)
		{
			// Only the host's handler decides what "next" means; this base class neither validates
			// the step nor changes any step image.
			if (NextButtonClick != null)
			{
				NextButtonClick(this, e);
			}
		}

		/// <summary>
		/// イベント処理 次へ進む（btnNext_Click）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			OnNextButtonClick(e);
		}
		#endregion

		#region ヘルプ（btnHelp）
		/// <summary> イベント委譲（ヘルプボタンクリック）</summary>
		public event System.EventHandler HelpButtonClick;

		/// <summary>
		/// HelpButtonClick：イベント発行処理（呼び出し元：btnHelp_Click）
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnHelpButtonClick(System.EventArgs e)
		{
			// Guarded raise; the help action itself belongs entirely to whichever handler
			// subscribes.
			if (HelpButtonClick != null)
			{
				HelpButtonClick(this, e);
			}
		}

		/// <summary>
		/// イベント処理 ヘルプを開く（btnHelp_Click）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			OnHelpButtonClick(e);
		}
		#endregion

		#region ホームページボタン（btnWebSite）
		/// <summary> イベント委譲（ホームページボタンクリック）</summary>
		public event System.EventHandler WebSiteButtonClick;

		/// <summary>
		/// WebSiteButtonClick：イベント発行処理（呼び出し元：btnWebSite_Click）
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnWebSiteButtonClick(System.EventArgs e)
		{
			// Guarded raise; no address or browser call is made here, only the event is passed to
			// subscribers.
			if (WebSiteButtonClick != null)
			{
				WebSiteButtonClick(this, e);
			}
		}

		/// <summary>
		/// イベント処理 ホームページに行く（btnWebSite_Click）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnWebSite_Click(object sender, System.EventArgs e)
		{
			OnWebSiteButtonClick(e);
		}
		#endregion
		#endregion    ------------------------------------------------- パッとラベルボタンイベント


		#region コンストラクタ・デストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public WizardBase()
		{
			// この呼び出しは、Windows.Forms コンポーネント コンストラクタで必要です。
			InitializeComponent();
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Managed resources are released only on an explicit Dispose call; during finalization
			// (disposing false), other managed objects may already be gone.
			if (disposing)
			{
				// InitializeComponent does not assign components and the field is private, so it
				// stays null here and this check keeps Dispose from throwing. Child controls are
				// disposed by base.Dispose instead.
				if (components != null)
				{
					components.Dispose();
				}
			}

			// 基本クラスのメソッドを呼び出します。
			base.Dispose(disposing);
		}
		#endregion

		#region Windows フォーム デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardBase));
			this.pnlWork = new System.Windows.Forms.Panel();
			this.lblProductNumber = new System.Windows.Forms.Label();
			this.pnlWorkBackground = new System.Windows.Forms.Panel();
			this.pnlTool = new System.Windows.Forms.Panel();
			this.btnEnd = new CustomButton();
			this.btnNext = new CustomButton();
			this.btnBack = new CustomButton();
			this.pnlTopMenu = new System.Windows.Forms.Panel();
			this.pnlToolGeneral = new System.Windows.Forms.Panel();
			this.btnSaveAs = new CustomButton();
			this.btnSave = new CustomButton();
			this.btnUnDo = new CustomButton();
			this.picSeparator1 = new System.Windows.Forms.PictureBox();
			this.picSeparator2 = new System.Windows.Forms.PictureBox();
			this.pnlStep = new System.Windows.Forms.Panel();
			this.picStepPrintPewview = new System.Windows.Forms.PictureBox();
			this.picStepSheetEdit = new System.Windows.Forms.PictureBox();
			this.picStepLabelLayout = new System.Windows.Forms.PictureBox();
			this.picStepDataImport = new System.Windows.Forms.PictureBox();
			this.picStepPattoLabelDataSelect = new System.Windows.Forms.PictureBox();
			this.picStepTemplateSelect = new System.Windows.Forms.PictureBox();
			this.picAppLogo = new System.Windows.Forms.PictureBox();
			this.pnlToolCommon = new System.Windows.Forms.Panel();
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.btnWebSite = new CustomButton();
			this.btnHelp = new CustomButton();
			this.btnMainMenu = new CustomButton();
			this.pnlWork.SuspendLayout();
			this.pnlTool.SuspendLayout();
			this.pnlTopMenu.SuspendLayout();
			this.pnlToolGeneral.SuspendLayout();
			this.pnlStep.SuspendLayout();
			this.pnlToolCommon.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlWork
			// 
			this.pnlWork.Controls.Add(this.lblProductNumber);
			this.pnlWork.Controls.Add(this.pnlWorkBackground);
			this.pnlWork.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlWork.Location = new System.Drawing.Point(0, 109);
			this.pnlWork.Name = "pnlWork";
			this.pnlWork.Size = new System.Drawing.Size(640, 579);
			this.pnlWork.TabIndex = 0;
			// 
			// lblProductNumber
			// 
			this.lblProductNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblProductNumber.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblProductNumber.ForeColor = System.Drawing.Color.White;
			this.lblProductNumber.Image = ((System.Drawing.Image)(resources.GetObject("lblProductNumber.Image")));
			this.lblProductNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblProductNumber.Location = new System.Drawing.Point(22, 520);
			this.lblProductNumber.Name = "lblProductNumber";
			this.lblProductNumber.Size = new System.Drawing.Size(96, 22);
			this.lblProductNumber.TabIndex = 1;
			this.lblProductNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlWorkBackground
			// 
			this.pnlWorkBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlWorkBackground.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(134)), ((System.Byte)(134)), ((System.Byte)(134)));
			this.pnlWorkBackground.Location = new System.Drawing.Point(24, 16);
			this.pnlWorkBackground.Name = "pnlWorkBackground";
			this.pnlWorkBackground.Size = new System.Drawing.Size(600, 504);
			this.pnlWorkBackground.TabIndex = 0;
			// 
			// pnlTool
			// 
			this.pnlTool.Controls.Add(this.btnEnd);
			this.pnlTool.Controls.Add(this.btnNext);
			this.pnlTool.Controls.Add(this.btnBack);
			this.pnlTool.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTool.Location = new System.Drawing.Point(640, 109);
			this.pnlTool.Name = "pnlTool";
			this.pnlTool.Size = new System.Drawing.Size(192, 579);
			this.pnlTool.TabIndex = 1;
			// 
			// btnEnd
			// 
			this.btnEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnEnd.Image = ((System.Drawing.Image)(resources.GetObject("btnEnd.Image")));
			this.btnEnd.Location = new System.Drawing.Point(8, 536);
			this.btnEnd.Name = "btnEnd";
			this.btnEnd.Size = new System.Drawing.Size(167, 34);
			this.btnEnd.TabIndex = 2;
			this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
			this.btnNext.Location = new System.Drawing.Point(93, 496);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(82, 34);
			this.btnNext.TabIndex = 1;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnBack.Image = ((System.Drawing.Image)(resources.GetObject("btnBack.Image")));
			this.btnBack.Location = new System.Drawing.Point(8, 496);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(82, 34);
			this.btnBack.TabIndex = 0;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// pnlTopMenu
			// 
			this.pnlTopMenu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlTopMenu.BackgroundImage")));
			this.pnlTopMenu.Controls.Add(this.pnlToolGeneral);
			this.pnlTopMenu.Controls.Add(this.pnlStep);
			this.pnlTopMenu.Controls.Add(this.pnlToolCommon);
			this.pnlTopMenu.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTopMenu.Location = new System.Drawing.Point(0, 0);
			this.pnlTopMenu.Name = "pnlTopMenu";
			this.pnlTopMenu.Size = new System.Drawing.Size(832, 109);
			this.pnlTopMenu.TabIndex = 6;
			// 
			// pnlToolGeneral
			// 
			this.pnlToolGeneral.BackColor = System.Drawing.Color.Transparent;
			this.pnlToolGeneral.Controls.Add(this.btnSaveAs);
			this.pnlToolGeneral.Controls.Add(this.btnSave);
			this.pnlToolGeneral.Controls.Add(this.btnUnDo);
			this.pnlToolGeneral.Controls.Add(this.picSeparator1);
			this.pnlToolGeneral.Controls.Add(this.picSeparator2);
			this.pnlToolGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlToolGeneral.Location = new System.Drawing.Point(640, 40);
			this.pnlToolGeneral.Name = "pnlToolGeneral";
			this.pnlToolGeneral.Size = new System.Drawing.Size(192, 69);
			this.pnlToolGeneral.TabIndex = 1;
			this.pnlToolGeneral.Visible = false;
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnSaveAs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.BackgroundImage")));
			this.btnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Image")));
			this.btnSaveAs.Location = new System.Drawing.Point(140, 6);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(60, 59);
			this.btnSaveAs.TabIndex = 2;
			this.btnSaveAs.TabStop = false;
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
			this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
			this.btnSave.Location = new System.Drawing.Point(72, 6);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(60, 59);
			this.btnSave.TabIndex = 1;
			this.btnSave.TabStop = false;
			// 
			// btnUnDo
			// 
			this.btnUnDo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnUnDo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUnDo.BackgroundImage")));
			this.btnUnDo.Image = ((System.Drawing.Image)(resources.GetObject("btnUnDo.Image")));
			this.btnUnDo.Location = new System.Drawing.Point(0, 6);
			this.btnUnDo.Name = "btnUnDo";
			this.btnUnDo.Size = new System.Drawing.Size(60, 59);
			this.btnUnDo.TabIndex = 0;
			this.btnUnDo.TabStop = false;
			// 
			// picSeparator1
			// 
			this.picSeparator1.Enabled = false;
			this.picSeparator1.Image = ((System.Drawing.Image)(resources.GetObject("picSeparator1.Image")));
			this.picSeparator1.Location = new System.Drawing.Point(64, 0);
			this.picSeparator1.Name = "picSeparator1";
			this.picSeparator1.Size = new System.Drawing.Size(8, 69);
			this.picSeparator1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picSeparator1.TabIndex = 22;
			this.picSeparator1.TabStop = false;
			// 
			// picSeparator2
			// 
			this.picSeparator2.Enabled = false;
			this.picSeparator2.Image = ((System.Drawing.Image)(resources.GetObject("picSeparator2.Image")));
			this.picSeparator2.Location = new System.Drawing.Point(132, 0);
			this.picSeparator2.Name = "picSeparator2";
			this.picSeparator2.Size = new System.Drawing.Size(8, 69);
			this.picSeparator2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picSeparator2.TabIndex = 20;
			this.picSeparator2.TabStop = false;
			// 
			// pnlStep
			// 
			this.pnlStep.BackColor = System.Drawing.Color.Transparent;
			this.pnlStep.Controls.Add(this.picStepPrintPewview);
			this.pnlStep.Controls.Add(this.picStepSheetEdit);
			this.pnlStep.Controls.Add(this.picStepLabelLayout);
			this.pnlStep.Controls.Add(this.picStepDataImport);
			this.pnlStep.Controls.Add(this.picStepPattoLabelDataSelect);
			this.pnlStep.Controls.Add(this.picStepTemplateSelect);
			this.pnlStep.Controls.Add(this.picAppLogo);
			this.pnlStep.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlStep.Location = new System.Drawing.Point(0, 40);
			this.pnlStep.Name = "pnlStep";
			this.pnlStep.Size = new System.Drawing.Size(640, 69);
			this.pnlStep.TabIndex = 0;
			// 
			// picStepPrintPewview
			// 
			this.picStepPrintPewview.Dock = System.Windows.Forms.DockStyle.Left;
			this.picStepPrintPewview.Enabled = false;
			this.picStepPrintPewview.Image = ((System.Drawing.Image)(resources.GetObject("picStepPrintPewview.Image")));
			this.picStepPrintPewview.Location = new System.Drawing.Point(593, 0);
			this.picStepPrintPewview.Name = "picStepPrintPewview";
			this.picStepPrintPewview.Size = new System.Drawing.Size(97, 70);
			this.picStepPrintPewview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picStepPrintPewview.TabIndex = 10;
			this.picStepPrintPewview.TabStop = false;
			// 
			// picStepSheetEdit
			// 
			this.picStepSheetEdit.Dock = System.Windows.Forms.DockStyle.Left;
			this.picStepSheetEdit.Enabled = false;
			this.picStepSheetEdit.Image = ((System.Drawing.Image)(resources.GetObject("picStepSheetEdit.Image")));
			this.picStepSheetEdit.Location = new System.Drawing.Point(496, 0);
			this.picStepSheetEdit.Name = "picStepSheetEdit";
			this.picStepSheetEdit.Size = new System.Drawing.Size(97, 70);
			this.picStepSheetEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picStepSheetEdit.TabIndex = 9;
			this.picStepSheetEdit.TabStop = false;
			// 
			// picStepLabelLayout
			// 
			this.picStepLabelLayout.Dock = System.Windows.Forms.DockStyle.Left;
			this.picStepLabelLayout.Enabled = false;
			this.picStepLabelLayout.Image = ((System.Drawing.Image)(resources.GetObject("picStepLabelLayout.Image")));
			this.picStepLabelLayout.Location = new System.Drawing.Point(400, 0);
			this.picStepLabelLayout.Name = "picStepLabelLayout";
			this.picStepLabelLayout.Size = new System.Drawing.Size(96, 70);
			this.picStepLabelLayout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picStepLabelLayout.TabIndex = 8;
			this.picStepLabelLayout.TabStop = false;
			// 
			// picStepDataImport
			// 
			this.picStepDataImport.Dock = System.Windows.Forms.DockStyle.Left;
			this.picStepDataImport.Enabled = false;
			this.picStepDataImport.Image = ((System.Drawing.Image)(resources.GetObject("picStepDataImport.Image")));
			this.picStepDataImport.Location = new System.Drawing.Point(303, 0);
			this.picStepDataImport.Name = "picStepDataImport";
			this.picStepDataImport.Size = new System.Drawing.Size(97, 70);
			this.picStepDataImport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picStepDataImport.TabIndex = 7;
			this.picStepDataImport.TabStop = false;
			// 
			// picStepPattoLabelDataSelect
			// 
			this.picStepPattoLabelDataSelect.Dock = System.Windows.Forms.DockStyle.Left;
			this.picStepPattoLabelDataSelect.Enabled = false;
			this.picStepPattoLabelDataSelect.Image = ((System.Drawing.Image)(resources.GetObject("picStepPattoLabelDataSelect.Image")));
			this.picStepPattoLabelDataSelect.Location = new System.Drawing.Point(206, 0);
			this.picStepPattoLabelDataSelect.Name = "picStepPattoLabelDataSelect";
			this.picStepPattoLabelDataSelect.Size = new System.Drawing.Size(97, 70);
			this.picStepPattoLabelDataSelect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picStepPattoLabelDataSelect.TabIndex = 11;
			this.picStepPattoLabelDataSelect.TabStop = false;
			// 
			// picStepTemplateSelect
			// 
			this.picStepTemplateSelect.Dock = System.Windows.Forms.DockStyle.Left;
			this.picStepTemplateSelect.Enabled = false;
			this.picStepTemplateSelect.Image = ((System.Drawing.Image)(resources.GetObject("picStepTemplateSelect.Image")));
			this.picStepTemplateSelect.Location = new System.Drawing.Point(109, 0);
			this.picStepTemplateSelect.Name = "picStepTemplateSelect";
			this.picStepTemplateSelect.Size = new System.Drawing.Size(97, 70);
			this.picStepTemplateSelect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picStepTemplateSelect.TabIndex = 6;
			this.picStepTemplateSelect.TabStop = false;
			// 
			// picAppLogo
			// 
			this.picAppLogo.Dock = System.Windows.Forms.DockStyle.Left;
			this.picAppLogo.Enabled = false;
			this.picAppLogo.Image = ((System.Drawing.Image)(resources.GetObject("picAppLogo.Image")));
			this.picAppLogo.Location = new System.Drawing.Point(0, 0);
			this.picAppLogo.Name = "picAppLogo";
			this.picAppLogo.Size = new System.Drawing.Size(109, 70);
			this.picAppLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picAppLogo.TabIndex = 5;
			this.picAppLogo.TabStop = false;
			// 
			// pnlToolCommon
			// 
			this.pnlToolCommon.BackColor = System.Drawing.Color.Transparent;
			this.pnlToolCommon.Controls.Add(this.picLogo);
			this.pnlToolCommon.Controls.Add(this.btnWebSite);
			this.pnlToolCommon.Controls.Add(this.btnHelp);
			this.pnlToolCommon.Controls.Add(this.btnMainMenu);
			this.pnlToolCommon.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlToolCommon.Location = new System.Drawing.Point(0, 0);
			this.pnlToolCommon.Name = "pnlToolCommon";
			this.pnlToolCommon.Size = new System.Drawing.Size(832, 40);
			this.pnlToolCommon.TabIndex = 2;
			// 
			// picLogo
			// 
			this.picLogo.Dock = System.Windows.Forms.DockStyle.Right;
			this.picLogo.Enabled = false;
			this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
			this.picLogo.Location = new System.Drawing.Point(728, 0);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(104, 40);
			this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picLogo.TabIndex = 16;
			this.picLogo.TabStop = false;
			// 
			// btnWebSite
			// 
			this.btnWebSite.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnWebSite.Image = ((System.Drawing.Image)(resources.GetObject("btnWebSite.Image")));
			this.btnWebSite.Location = new System.Drawing.Point(207, 7);
			this.btnWebSite.Name = "btnWebSite";
			this.btnWebSite.Size = new System.Drawing.Size(153, 26);
			this.btnWebSite.TabIndex = 2;
			this.btnWebSite.TabStop = false;
			this.btnWebSite.Click += new System.EventHandler(this.btnWebSite_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
			this.btnHelp.Location = new System.Drawing.Point(140, 7);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(64, 26);
			this.btnHelp.TabIndex = 1;
			this.btnHelp.TabStop = false;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnMainMenu
			// 
			this.btnMainMenu.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.btnMainMenu.Image = ((System.Drawing.Image)(resources.GetObject("btnMainMenu.Image")));
			this.btnMainMenu.Location = new System.Drawing.Point(8, 7);
			this.btnMainMenu.Name = "btnMainMenu";
			this.btnMainMenu.Size = new System.Drawing.Size(129, 26);
			this.btnMainMenu.TabIndex = 0;
			this.btnMainMenu.TabStop = false;
			this.btnMainMenu.Click += new System.EventHandler(this.btnMainMenu_Click);
			// 
			// WizardBase
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.Controls.Add(this.pnlTool);
			this.Controls.Add(this.pnlWork);
			this.Controls.Add(this.pnlTopMenu);
			this.Name = "WizardBase";
			this.Size = new System.Drawing.Size(832, 688);
			this.pnlWork.ResumeLayout(false);
			this.pnlTool.ResumeLayout(false);
			this.pnlTopMenu.ResumeLayout(false);
			this.pnlToolGeneral.ResumeLayout(false);
			this.pnlStep.ResumeLayout(false);
			this.pnlToolCommon.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
