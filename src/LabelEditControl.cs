/*
 * A user control for editing one label's rich text inside the label's usable rectangle, which is
 * drawn as a red dotted frame. Setting LabelData calls SetData, which converts the label's
 * millimetre sizes to pixels, sizes the panels and loads the label's RTF. Reading LabelData calls
 * GetData, which writes the current RTF back first. The toolbar, keyboard shortcuts, combo boxes
 * and context menu all send formatting to the Change* methods. Those methods format a full copy of
 * the document in _tempRichText and copy the result back. MouseDown keeps an RTF snapshot that
 * TextChanged compares against to undo drag moves of embedded objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// ラベルの編集用コントロールクラス。
	/// </summary>
	public class LabelEditControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Designer-managed controls, created and wired only in InitializeComponent; the tag
		/// strings set there on the toolbar buttons are what tbrMain_ButtonClick switches on.
		/// </summary>
		private System.Windows.Forms.ImageList imlToolBar;
		private System.Windows.Forms.MenuItem menuCut;
		private System.Windows.Forms.MenuItem menuCopy;
		private System.Windows.Forms.MenuItem menuPaste;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuFont;
		private System.Windows.Forms.Panel pnlLabel;
		private CaltaLor.ZenmeRel.PattoLabel.CustomRichTextBox rtbLabelText;
		private System.Windows.Forms.Panel pnlToolBar;
		private System.Windows.Forms.ToolBar tbrMain;
		private System.Windows.Forms.Panel pnlToolBarFont;
		private System.Windows.Forms.ComboBox cboFontSize;
		private System.Windows.Forms.ComboBox cboFontName;
		private System.Windows.Forms.ToolBarButton tbbFontBold;
		private System.Windows.Forms.ToolBarButton tbbFontItalic;
		private System.Windows.Forms.ToolBarButton tbbFontUnderline;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton tbbAlignmentLeft;
		private System.Windows.Forms.ToolBarButton tbbAlignmentCenter;
		private System.Windows.Forms.ToolBarButton tbbAlignmentRight;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton tbbFontColor;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton tbbCut;
		private System.Windows.Forms.ToolBarButton tbbCopy;
		private System.Windows.Forms.ToolBarButton tbbPaste;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton tbbUnDo;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton tbbImageAdd;
		private System.Windows.Forms.RadioButton optModeText;
		private System.Windows.Forms.RadioButton optModeGraphic;
		private System.Windows.Forms.Panel pnlMode;
		private System.Windows.Forms.PictureBox picMode;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.Panel pnlLabelUsefulOutline;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Stays null until the LabelData property is set; while it is null, SetData and GetData do
		/// nothing.
		/// </summary>
		private LabelData _labelData = null; // フォームに表示されているデータモデル
		/// <summary>
		/// Written only by rtbLabelText_MouseDown on a left click and read only by
		/// rtbLabelText_TextChanged.
		/// </summary>
		private string _keepRtf = string.Empty; // テキストが変更されたときに画像の削除を取り消す処理に使用する変数。
		/// <summary>
		/// Never added to Controls, so Dispose frees it explicitly; the Change* methods each
		/// overwrite its whole content before use.
		/// </summary>
		private CustomRichTextBox _tempRichText = new CustomRichTextBox(); // 文字の書式設定のときに使用。

        /// <summary>
        /// コンストラクタ。
        /// </summary>
		public LabelEditControl()
		{
			// Must run first, since every other member reads the controls it creates.
			InitializeComponent();
			// The work box never gets the label's width, so its lines are not wrapped: Mono's
			// text box hangs when a format change makes it wrap a word wider than its line.
			_tempRichText.WordWrap = false;
		}

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				// The work box is not in components or Controls, so nothing else would dispose it.
				_tempRichText.Dispose();
			}
			
			base.Dispose(disposing);
		}

		////////////////////////////////////////////////////////////
		// Windows フォーム デザイナで生成されたコード
		////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelEditControl));
			this.imlToolBar = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuCut = new System.Windows.Forms.MenuItem();
			this.menuCopy = new System.Windows.Forms.MenuItem();
			this.menuPaste = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuFont = new System.Windows.Forms.MenuItem();
			this.pnlLabel = new System.Windows.Forms.Panel();
			this.pnlLabelUsefulOutline = new System.Windows.Forms.Panel();
			this.rtbLabelText = new CaltaLor.ZenmeRel.PattoLabel.CustomRichTextBox();
			this.pnlToolBar = new System.Windows.Forms.Panel();
			this.tbrMain = new System.Windows.Forms.ToolBar();
			this.tbbFontColor = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.tbbFontBold = new System.Windows.Forms.ToolBarButton();
			this.tbbFontItalic = new System.Windows.Forms.ToolBarButton();
			this.tbbFontUnderline = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignmentLeft = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignmentCenter = new System.Windows.Forms.ToolBarButton();
			this.tbbAlignmentRight = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.tbbCut = new System.Windows.Forms.ToolBarButton();
			this.tbbCopy = new System.Windows.Forms.ToolBarButton();
			this.tbbPaste = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.tbbUnDo = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.tbbImageAdd = new System.Windows.Forms.ToolBarButton();
			this.pnlToolBarFont = new System.Windows.Forms.Panel();
			this.cboFontSize = new System.Windows.Forms.ComboBox();
			this.cboFontName = new System.Windows.Forms.ComboBox();
			this.optModeText = new System.Windows.Forms.RadioButton();
			this.optModeGraphic = new System.Windows.Forms.RadioButton();
			this.pnlMode = new System.Windows.Forms.Panel();
			this.picMode = new System.Windows.Forms.PictureBox();
			this.pnlLabel.SuspendLayout();
			this.pnlToolBar.SuspendLayout();
			this.pnlToolBarFont.SuspendLayout();
			this.pnlMode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picMode)).BeginInit();
			this.SuspendLayout();
			// 
			// imlToolBar
			// 
			this.imlToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlToolBar.ImageStream")));
			this.imlToolBar.TransparentColor = System.Drawing.Color.Transparent;
			this.imlToolBar.Images.SetKeyName(0, "");
			this.imlToolBar.Images.SetKeyName(1, "");
			this.imlToolBar.Images.SetKeyName(2, "");
			this.imlToolBar.Images.SetKeyName(3, "");
			this.imlToolBar.Images.SetKeyName(4, "");
			this.imlToolBar.Images.SetKeyName(5, "");
			this.imlToolBar.Images.SetKeyName(6, "");
			this.imlToolBar.Images.SetKeyName(7, "");
			this.imlToolBar.Images.SetKeyName(8, "");
			this.imlToolBar.Images.SetKeyName(9, "");
			this.imlToolBar.Images.SetKeyName(10, "");
			this.imlToolBar.Images.SetKeyName(11, "");
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCut,
            this.menuCopy,
            this.menuPaste,
            this.menuItem4,
            this.menuFont});
			// 
			// menuCut
			// 
			this.menuCut.Index = 0;
			this.menuCut.Text = "切り取り";
			this.menuCut.Click += new System.EventHandler(this.menuCut_Click);
			// 
			// menuCopy
			// 
			this.menuCopy.Index = 1;
			this.menuCopy.Text = "コピー";
			this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
			// 
			// menuPaste
			// 
			this.menuPaste.Index = 2;
			this.menuPaste.Text = "貼り付け";
			this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "-";
			// 
			// menuFont
			// 
			this.menuFont.Index = 4;
			this.menuFont.Text = "フォント";
			this.menuFont.Click += new System.EventHandler(this.menuFont_Click);
			// 
			// pnlLabel
			// 
			this.pnlLabel.BackColor = System.Drawing.Color.White;
			this.pnlLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlLabel.Controls.Add(this.pnlLabelUsefulOutline);
			this.pnlLabel.Controls.Add(this.rtbLabelText);
			this.pnlLabel.Location = new System.Drawing.Point(8, 32);
			this.pnlLabel.Name = "pnlLabel";
			this.pnlLabel.Size = new System.Drawing.Size(512, 336);
			this.pnlLabel.TabIndex = 0;
			// 
			// pnlLabelUsefulOutline
			// 
			this.pnlLabelUsefulOutline.Location = new System.Drawing.Point(24, 24);
			this.pnlLabelUsefulOutline.Name = "pnlLabelUsefulOutline";
			this.pnlLabelUsefulOutline.Size = new System.Drawing.Size(464, 280);
			this.pnlLabelUsefulOutline.TabIndex = 1;
			this.pnlLabelUsefulOutline.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLabelUsefulOutline_Paint);
			// 
			// rtbLabelText
			// 
			this.rtbLabelText.AcceptsTab = true;
			this.rtbLabelText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbLabelText.ContextMenu = this.contextMenu;
			this.rtbLabelText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbLabelText.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.rtbLabelText.HideSelection = false;
			this.rtbLabelText.Location = new System.Drawing.Point(0, 0);
			this.rtbLabelText.Name = "rtbLabelText";
			this.rtbLabelText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.rtbLabelText.Size = new System.Drawing.Size(510, 334);
			this.rtbLabelText.TabIndex = 0;
			this.rtbLabelText.Text = "";
			this.rtbLabelText.SelectionChanged += new System.EventHandler(this.rtbLabelText_SelectionChanged);
			this.rtbLabelText.TextChanged += new System.EventHandler(this.rtbLabelText_TextChanged);
			this.rtbLabelText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbLabelText_KeyDown);
			this.rtbLabelText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbLabelText_KeyPress);
			this.rtbLabelText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rtbLabelText_MouseDown);
			// 
			// pnlToolBar
			// 
			this.pnlToolBar.Controls.Add(this.tbrMain);
			this.pnlToolBar.Controls.Add(this.pnlToolBarFont);
			this.pnlToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlToolBar.Location = new System.Drawing.Point(0, 0);
			this.pnlToolBar.Name = "pnlToolBar";
			this.pnlToolBar.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this.pnlToolBar.Size = new System.Drawing.Size(528, 32);
			this.pnlToolBar.TabIndex = 2;
			// 
			// tbrMain
			// 
			this.tbrMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbrMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbbFontColor,
            this.toolBarButton1,
            this.tbbFontBold,
            this.tbbFontItalic,
            this.tbbFontUnderline,
            this.toolBarButton2,
            this.tbbAlignmentLeft,
            this.tbbAlignmentCenter,
            this.tbbAlignmentRight,
            this.toolBarButton3,
            this.tbbCut,
            this.tbbCopy,
            this.tbbPaste,
            this.toolBarButton4,
            this.tbbUnDo,
            this.toolBarButton5,
            this.tbbImageAdd});
			this.tbrMain.ButtonSize = new System.Drawing.Size(23, 22);
			this.tbrMain.Divider = false;
			this.tbrMain.DropDownArrows = true;
			this.tbrMain.ImageList = this.imlToolBar;
			this.tbrMain.Location = new System.Drawing.Point(208, 4);
			this.tbrMain.Name = "tbrMain";
			this.tbrMain.ShowToolTips = true;
			this.tbrMain.Size = new System.Drawing.Size(320, 26);
			this.tbrMain.TabIndex = 4;
			this.tbrMain.Wrappable = false;
			this.tbrMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrMain_ButtonClick);
			// 
			// tbbFontColor
			// 
			this.tbbFontColor.ImageIndex = 0;
			this.tbbFontColor.Name = "tbbFontColor";
			this.tbbFontColor.Tag = "FontColor";
			this.tbbFontColor.ToolTipText = "フォントの色";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbFontBold
			// 
			this.tbbFontBold.ImageIndex = 1;
			this.tbbFontBold.Name = "tbbFontBold";
			this.tbbFontBold.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbFontBold.Tag = "FontBold";
			this.tbbFontBold.ToolTipText = "太字";
			// 
			// tbbFontItalic
			// 
			this.tbbFontItalic.ImageIndex = 2;
			this.tbbFontItalic.Name = "tbbFontItalic";
			this.tbbFontItalic.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbFontItalic.Tag = "FontItalic";
			this.tbbFontItalic.ToolTipText = "斜体";
			// 
			// tbbFontUnderline
			// 
			this.tbbFontUnderline.ImageIndex = 3;
			this.tbbFontUnderline.Name = "tbbFontUnderline";
			this.tbbFontUnderline.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbFontUnderline.Tag = "FontUnderline";
			this.tbbFontUnderline.ToolTipText = "下線";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbAlignmentLeft
			// 
			this.tbbAlignmentLeft.ImageIndex = 4;
			this.tbbAlignmentLeft.Name = "tbbAlignmentLeft";
			this.tbbAlignmentLeft.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbAlignmentLeft.Tag = "AlignmentLeft";
			this.tbbAlignmentLeft.ToolTipText = "左揃え";
			// 
			// tbbAlignmentCenter
			// 
			this.tbbAlignmentCenter.ImageIndex = 5;
			this.tbbAlignmentCenter.Name = "tbbAlignmentCenter";
			this.tbbAlignmentCenter.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbAlignmentCenter.Tag = "AlignmentCenter";
			this.tbbAlignmentCenter.ToolTipText = "中央揃え";
			// 
			// tbbAlignmentRight
			// 
			this.tbbAlignmentRight.ImageIndex = 6;
			this.tbbAlignmentRight.Name = "tbbAlignmentRight";
			this.tbbAlignmentRight.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbAlignmentRight.Tag = "AlignmentRight";
			this.tbbAlignmentRight.ToolTipText = "右揃え";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbCut
			// 
			this.tbbCut.ImageIndex = 7;
			this.tbbCut.Name = "tbbCut";
			this.tbbCut.Tag = "Cut";
			this.tbbCut.ToolTipText = "切り取り";
			// 
			// tbbCopy
			// 
			this.tbbCopy.ImageIndex = 8;
			this.tbbCopy.Name = "tbbCopy";
			this.tbbCopy.Tag = "Copy";
			this.tbbCopy.ToolTipText = "コピー";
			// 
			// tbbPaste
			// 
			this.tbbPaste.ImageIndex = 9;
			this.tbbPaste.Name = "tbbPaste";
			this.tbbPaste.Tag = "Paste";
			this.tbbPaste.ToolTipText = "貼り付け";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbUnDo
			// 
			this.tbbUnDo.ImageIndex = 10;
			this.tbbUnDo.Name = "tbbUnDo";
			this.tbbUnDo.Tag = "UnDo";
			this.tbbUnDo.ToolTipText = "やり直し";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 11;
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbbImageAdd
			// 
			this.tbbImageAdd.ImageIndex = 11;
			this.tbbImageAdd.Name = "tbbImageAdd";
			this.tbbImageAdd.Tag = "ImageAdd";
			this.tbbImageAdd.ToolTipText = "図の挿入";
			// 
			// pnlToolBarFont
			// 
			this.pnlToolBarFont.Controls.Add(this.cboFontSize);
			this.pnlToolBarFont.Controls.Add(this.cboFontName);
			this.pnlToolBarFont.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlToolBarFont.Location = new System.Drawing.Point(0, 4);
			this.pnlToolBarFont.Name = "pnlToolBarFont";
			this.pnlToolBarFont.Padding = new System.Windows.Forms.Padding(8, 1, 0, 0);
			this.pnlToolBarFont.Size = new System.Drawing.Size(208, 28);
			this.pnlToolBarFont.TabIndex = 3;
			// 
			// cboFontSize
			// 
			this.cboFontSize.Dock = System.Windows.Forms.DockStyle.Left;
			this.cboFontSize.ItemHeight = 12;
			this.cboFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
			this.cboFontSize.Location = new System.Drawing.Point(160, 1);
			this.cboFontSize.Name = "cboFontSize";
			this.cboFontSize.Size = new System.Drawing.Size(48, 20);
			this.cboFontSize.TabIndex = 1;
			this.cboFontSize.TabStop = false;
			this.cboFontSize.SelectedIndexChanged += new System.EventHandler(this.cboFontSize_SelectedIndexChanged);
			this.cboFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboFontSize_KeyDown);
			// 
			// cboFontName
			// 
			this.cboFontName.Dock = System.Windows.Forms.DockStyle.Left;
			this.cboFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFontName.ItemHeight = 12;
			this.cboFontName.Location = new System.Drawing.Point(8, 1);
			this.cboFontName.Name = "cboFontName";
			this.cboFontName.Size = new System.Drawing.Size(152, 20);
			this.cboFontName.TabIndex = 0;
			this.cboFontName.TabStop = false;
			this.cboFontName.SelectedIndexChanged += new System.EventHandler(this.cboFontName_SelectedIndexChanged);
			// 
			// optModeText
			// 
			this.optModeText.BackColor = System.Drawing.Color.Transparent;
			this.optModeText.Checked = true;
			this.optModeText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.optModeText.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.optModeText.Location = new System.Drawing.Point(8, 28);
			this.optModeText.Name = "optModeText";
			this.optModeText.Size = new System.Drawing.Size(16, 16);
			this.optModeText.TabIndex = 0;
			this.optModeText.TabStop = true;
			this.optModeText.UseVisualStyleBackColor = false;
			this.optModeText.CheckedChanged += new System.EventHandler(this.optModeText_CheckedChanged);
			// 
			// optModeGraphic
			// 
			this.optModeGraphic.BackColor = System.Drawing.Color.Transparent;
			this.optModeGraphic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.optModeGraphic.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.optModeGraphic.Location = new System.Drawing.Point(8, 44);
			this.optModeGraphic.Name = "optModeGraphic";
			this.optModeGraphic.Size = new System.Drawing.Size(16, 16);
			this.optModeGraphic.TabIndex = 1;
			this.optModeGraphic.UseVisualStyleBackColor = false;
			this.optModeGraphic.CheckedChanged += new System.EventHandler(this.optModeGraphic_CheckedChanged);
			// 
			// pnlMode
			// 
			this.pnlMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.pnlMode.Controls.Add(this.optModeGraphic);
			this.pnlMode.Controls.Add(this.optModeText);
			this.pnlMode.Controls.Add(this.picMode);
			this.pnlMode.Location = new System.Drawing.Point(384, 420);
			this.pnlMode.Name = "pnlMode";
			this.pnlMode.Size = new System.Drawing.Size(140, 65);
			this.pnlMode.TabIndex = 1;
			this.pnlMode.Visible = false;
			// 
			// picMode
			// 
			this.picMode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picMode.Image = ((System.Drawing.Image)(resources.GetObject("picMode.Image")));
			this.picMode.Location = new System.Drawing.Point(0, 0);
			this.picMode.Name = "picMode";
			this.picMode.Size = new System.Drawing.Size(140, 65);
			this.picMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMode.TabIndex = 0;
			this.picMode.TabStop = false;
			// 
			// LabelEditControl
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
			this.Controls.Add(this.pnlToolBar);
			this.Controls.Add(this.pnlLabel);
			this.Controls.Add(this.pnlMode);
			this.Name = "LabelEditControl";
			this.Size = new System.Drawing.Size(528, 488);
			this.Load += new System.EventHandler(this.LabelEdit_Load);
			this.pnlLabel.ResumeLayout(false);
			this.pnlToolBar.ResumeLayout(false);
			this.pnlToolBar.PerformLayout();
			this.pnlToolBarFont.ResumeLayout(false);
			this.pnlMode.ResumeLayout(false);
			this.pnlMode.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picMode)).EndInit();
			this.ResumeLayout(false);

		}

		////////////////////////////////////////////////////////////
		// プロパティ
		////////////////////////////////////////////////////////////
		/// <summary>
		/// LabelDataオブジェクト。
		/// </summary>
		public LabelData LabelData
		{
			// Reading the property copies the editor's RTF into the model first, so callers always
			// get the current text; it returns null if no model was set.
			get
			{
				GetData();
				return _labelData;
			}
			set
			{
				// Setting null stores null but leaves the display unchanged, since SetData skips a
				// null model.
				_labelData = value;
				SetData();
			}
		}

		/// <summary>
		/// ラベルテキストボックスの編集フラグ。
		/// false: 未編集状態
		/// true: 編集状態
		/// </summary>
		public bool Modified
		{
			get
			{
				// SetData resets this to false after loading, so only user edits made afterwards
				// count.
				return this.rtbLabelText.Modified;
			}
			set
			{
				this.rtbLabelText.Modified = value;
			}
		}

		/// <summary>
		/// RichTextBoxの入力文字列。
		/// </summary>
		public string Rtf
		{
			get
			{
				return this.rtbLabelText.Rtf;
			}
			set
			{
				this.rtbLabelText.Rtf = value;
			}
		}

		/// <summary>
		/// 文字列の長さ。
		/// </summary>
		public int TextLength
		{
			get { return rtbLabelText.TextLength; }
		}

		/// <summary>
		/// 入力可能ピクセルサイズ。
		/// </summary>
		public Size UsefulSize
		{
			// Same rectangle that ImageAdd hands to the zoom form as the label's usable size.
			get { return rtbLabelText.GetRect().Size; }
		}

		/// <summary>
		/// 指定した位置の文字を選択する。
		/// </summary>
		/// <param name="start">
		/// 選択の開始位置。
		/// </param>
		/// <param name="length">
		/// 選択する文字列の長さ。
		/// </param>
		public void Select(int start, int length)
		{
			rtbLabelText.Select(start, length);
		}

		////////////////////////////////////////////////////////////
		// メソッド
		////////////////////////////////////////////////////////////
		/// <summary>
		/// ラベルエディットコントロールのLoadイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void LabelEdit_Load(object sender, System.EventArgs e)
		{
			// In the designer, fonts are not enumerated and the combos are left empty.
			if (this.DesignMode)
				return;

			// フォント名、サイズをツールバーに設定する。
			this.cboFontName.Items.AddRange(Common.EnumFontName());
			// Shows the text box's starting font before any selection event has updated the
			// controls. The handlers are detached meanwhile, as in rtbLabelText_SelectionChanged,
			// so the font shown is not applied back to a label that SetData has already loaded.
			cboFontName.SelectedIndexChanged -= new EventHandler(cboFontName_SelectedIndexChanged);
			// cboFontName is a DropDownList, so this selects the matching enumerated name if there
			// is one.
			this.cboFontName.Text = this.rtbLabelText.Font.Name;
			cboFontName.SelectedIndexChanged += new EventHandler(cboFontName_SelectedIndexChanged);
			cboFontSize.SelectedIndexChanged -= new EventHandler(cboFontSize_SelectedIndexChanged);
			// Size is in points, e.g. the designer font gives "9", which matches an item in the
			// size list.
			cboFontSize.Text = Convert.ToString(this.rtbLabelText.Font.Size);
			cboFontSize.SelectedIndexChanged += new EventHandler(cboFontSize_SelectedIndexChanged);
		}

		/// <summary>
		/// データモデルオブジェクトの情報は画面に表示する。
		/// </summary>
		public void SetData()
		{
			// Both the designer check and the null check guard the whole layout, so nothing is
			// resized until a model is assigned.
			if (!this.DesignMode && _labelData != null)
			{
				// パネルのサイズ変更
				this.pnlLabel.ClientSize = new Size((int)Unit.MillimeterToPixel(_labelData.Width) + SystemInformation.VerticalScrollBarWidth,
					(int)Unit.MillimeterToPixel(_labelData.Height));

				// コントロールのサイズ変更。
				this.ClientSize = new Size(Math.Max(this.pnlLabel.Left + this.pnlLabel.Width + 8, 528),
					Math.Max(this.pnlLabel.Top + this.pnlLabel.Height + 8, 64));

				// 入力可能領域をピクセル単位に変換
				RectangleF pRect = _labelData.UsefulRectangle;
				// Each millimetre value is converted to pixels and truncated by the int cast, so
				// fractional pixels are dropped.
				Rectangle usefulRect = new Rectangle((int)Unit.MillimeterToPixel(pRect.Left),
					(int)Unit.MillimeterToPixel(_labelData.UsefulRectangle.Top),
					(int)Unit.MillimeterToPixel(_labelData.UsefulRectangle.Width),
					(int)Unit.MillimeterToPixel(_labelData.UsefulRectangle.Height));

				// ラベルテキストに入力可能領域を指定
				this.rtbLabelText.SetRect(usefulRect);

				// Usefulアウトラインパネルの設定。
				this.pnlLabelUsefulOutline.Location = new Point(usefulRect.Left - 2, usefulRect.Top - 2);
				// The outline sits 2 pixels outside the usable rectangle on every side, hence the
				// -2 offset and the +4 size.
				this.pnlLabelUsefulOutline.Size = new Size(usefulRect.Width + 4, usefulRect.Height + 4);

				// 線外領域を固定で操作不可にする。
				System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
				// The outer and inner rectangles together form a 2-pixel ring, which becomes the
				// panel's region. The panel is added before the text box, so it lies above it, and
				// this region lets the text box show and take clicks everywhere inside the frame.
				gp.AddRectangle(new Rectangle(0, 0, this.pnlLabelUsefulOutline.Width, this.pnlLabelUsefulOutline.Height));
				gp.AddRectangle(new Rectangle(2, 2, this.pnlLabelUsefulOutline.Width - 4, this.pnlLabelUsefulOutline.Height - 4));
				// SetData can run again for a new model, so the old region is disposed before it
				// is replaced.
				if (this.pnlLabelUsefulOutline.Region != null) this.pnlLabelUsefulOutline.Region.Dispose();
				this.pnlLabelUsefulOutline.Region = new Region(gp);
				gp.Dispose();

				// ラベルテキストにRTF形式でフォーム内容を表示。
				this.rtbLabelText.Rtf = _labelData.Rtf;
				// Loading the RTF counts as a change, so the flag is cleared to show the label as
				// unedited.
				this.rtbLabelText.Modified = false;
			}
		}

		/// <summary>
		/// フォームに表示されている内容はデータモデルオブジェクトに渡す。
		/// </summary>
		public void GetData()
		{
			// Only the RTF is written back; the size and usable rectangle of the model are not
			// touched.
			if (!this.DesignMode && _labelData != null)
				this._labelData.Rtf = this.rtbLabelText.Rtf;
		}

		/// <summary>
		/// Usefullパネルの枠線を描画する。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// Paintイベントのイベントデータ。
		/// </param>
		private void pnlLabelUsefulOutline_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// A 2-pixel pen centred on a rectangle inset by 1 pixel draws its stroke within the
			// 2-pixel ring that SetData leaves as the panel's region.
			using (Pen pen = new Pen(Brushes.Red, 2))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				e.Graphics.DrawRectangle(pen, 1, 1, pnlLabelUsefulOutline.Width - 2, pnlLabelUsefulOutline.Height - 2);
			}
		}

		/// <summary>
		/// テキストモードラジオボタンのCheckedChangedイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void optModeText_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 画像モードラジオボタンのCheckedChangedイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void optModeGraphic_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// ラベルテキストのMouseDownイベントハンドラ。
		/// マウスの左ボタンを押したときは、テキストが変更されたときに画像の削除を取り消す処理に使用する変数に
		/// RTF形式でフォーム内容を格納する。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">MouseEventArgs
		/// e引数。
		/// </param>
		private void rtbLabelText_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a left press takes a snapshot, so the comparison in TextChanged is against the
			// text as it was before the drag started.
			if (e.Button == MouseButtons.Left)
			{
				// テキストが変更されたときに画像の削除を取り消す処理に使用する変数（クラス内変数）に格納する。
				_keepRtf = Rtf;

				// マウスでオブジェクトを選択しても反転表示をしないように
				// SelectionLengthにゼロを代入する。
				if (rtbLabelText.SelectionType == RichTextBoxSelectionTypes.Object)
					rtbLabelText.SelectionLength = 0;
			}
		}

		/// <summary>
		/// ラベルテキストのTextChangedイベントハンドラ。
		/// マウスでオブジェクトを移動させられるので、移動した直後ならUndo操作で元に戻す。
		/// RichTextBoxはオブジェクト単位での移動でもTextChanged()イベントが発生するので、
		/// TextChanged()イベントの中で、移動した文字は戻さないようにすることをチェックしている。
		/// 移動は戻さないが、画像(RichTextBoxだとオブジェクト。IOLEObjectを継承している）は
		/// 削除されてしまうので、それは戻すような処理を追加した。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void rtbLabelText_TextChanged(object sender, System.EventArgs e)
		{
			// The check runs only while the selection is an embedded object; ordinary typing skips
			// it.
			if (rtbLabelText.SelectionType == RichTextBoxSelectionTypes.Object)
			{
				// A throwaway box loads the pre-drag snapshot, so the same range can be read from
				// the old text and from the new text.
				using (CustomRichTextBox compareWork = new CustomRichTextBox())
				{
					// テキストが変更される前のテキストを一時的に変数に保存しておく。
					compareWork.Rtf = _keepRtf;

					// 現在の選択範囲を比較用のテキストボックスに設定する。
					compareWork.SelectionStart = rtbLabelText.SelectionStart;
					// Reading the same start and length from both boxes shows whether the content
					// at the selection has moved.
					compareWork.SelectionLength = rtbLabelText.SelectionLength;

					// compareWorkは文字の移動を実行していないが、
					// rtbLabelTextはマウスで文字列をドラッグ移動しているので、
					// RTF形式で文字列の変更を比較して、変更があったら直前に格納した文字配置の状態に
					// Undo処理を使って戻す。
					if (rtbLabelText.SelectedRtf != compareWork.SelectedRtf)
					{
						// Undo reverts the drag; ClearUndo then drops the history so the reverted
						// move cannot be redone with Undo.
						rtbLabelText.Undo();
						rtbLabelText.ClearUndo();
						rtbLabelText.SelectionLength = 0;
					}
				}
			}
		}

		/// <summary>
		/// ラベルテキストのKeyDownイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// KeyEventArgs イベントデータを保持しているオブジェクト。
		/// </param>
		private void rtbLabelText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// 太字
			if (e.Control && e.KeyCode == Keys.B)
			{
				// The button is toggled first and its new state picks add or remove. With no
				// selection, ChangeFontStyle returns early, but the button keeps its new state
				// until the selection changes.
				tbbFontBold.Pushed = !tbbFontBold.Pushed;
				ChangeFontStyle(FontStyle.Bold, tbbFontBold.Pushed);
			}
			// 斜体
			else if (e.Control && e.KeyCode == Keys.I)
			{
				tbbFontItalic.Pushed = !tbbFontItalic.Pushed;
				ChangeFontStyle(FontStyle.Italic, tbbFontItalic.Pushed);
			}
			// 下線
			else if (e.Control && e.KeyCode == Keys.U)
			{
				tbbFontUnderline.Pushed = !tbbFontUnderline.Pushed;
				ChangeFontStyle(FontStyle.Underline, tbbFontUnderline.Pushed);
			}

			// タブキーには＜Tab＞文字を挿入する。
			if (e.KeyCode == Keys.Tab)
				this.rtbLabelText.SelectedText = "\t";
		}

		/// <summary>
		/// ラベルテキストのKeyPressイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// KeyPressEventArgs イベントデータを保持しているオブジェクト。
		/// </param>
		private void rtbLabelText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Marks the tab character as handled, since KeyDown has already inserted it.
			if (e.KeyChar == '\t')
				e.Handled = true;
		}

		/// <summary>
		/// ラベルテキストのSelectionChangedイベントハンドラ。
		/// 文字列の選択が変更されたときにツールバーの書式表示に反映する。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void rtbLabelText_SelectionChanged(object sender, System.EventArgs e)
		{
			// SelectionFont is null when the selection mixes fonts; the font controls then keep
			// their last values.
			if (rtbLabelText.SelectionFont != null)
			{
				// The handlers are detached so that showing the selection's font does not reapply
				// it through ChangeFontName or ChangeFontSize.
				cboFontName.SelectedIndexChanged -= new EventHandler(cboFontName_SelectedIndexChanged);
				cboFontName.Text = rtbLabelText.SelectionFont.OriginalFontName;
				cboFontName.SelectedIndexChanged += new EventHandler(cboFontName_SelectedIndexChanged);

				cboFontSize.SelectedIndexChanged -= new EventHandler(cboFontSize_SelectedIndexChanged);
				cboFontSize.Text = rtbLabelText.SelectionFont.Size.ToString();
				cboFontSize.SelectedIndexChanged += new EventHandler(cboFontSize_SelectedIndexChanged);

				tbbFontBold.Pushed = rtbLabelText.SelectionFont.Bold;
				tbbFontItalic.Pushed = rtbLabelText.SelectionFont.Italic;
				tbbFontUnderline.Pushed = rtbLabelText.SelectionFont.Underline;
			}

			// Alignment is refreshed even when the font is mixed; at most one of the three buttons
			// ends up pushed.
			tbbAlignmentLeft.Pushed = (rtbLabelText.SelectionAlignment == HorizontalAlignment.Left);
			tbbAlignmentCenter.Pushed = (rtbLabelText.SelectionAlignment == HorizontalAlignment.Center);
			tbbAlignmentRight.Pushed = (rtbLabelText.SelectionAlignment == HorizontalAlignment.Right);
		}

		/// <summary>
		/// ツールバーのButtonClickイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void tbrMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Cases match the Tag strings set in InitializeComponent; an unmatched tag does
			// nothing.
			switch (e.Button.Tag.ToString())
			{
				case "FontColor":
					ColorDialog dlg = new ColorDialog();
					dlg.Color = rtbLabelText.SelectionColor;
					if (dlg.ShowDialog() == DialogResult.OK)
						ChangeFontColor(dlg.Color);
					break;

				case "FontBold":
					// The toggle button's own Pushed state decides whether the style is added or
					// removed.
					ChangeFontStyle(FontStyle.Bold, tbbFontBold.Pushed);
					break;

				case "FontItalic":
					ChangeFontStyle(FontStyle.Italic, tbbFontItalic.Pushed);
					break;

				case "FontUnderline":
					ChangeFontStyle(FontStyle.Underline, tbbFontUnderline.Pushed);
					break;

				case "AlignmentLeft":
					rtbLabelText.SelectionAlignment = HorizontalAlignment.Left;
					// The other alignment buttons are released by hand, because toolbar toggle
					// buttons are independent.
					tbbAlignmentCenter.Pushed = false;
					tbbAlignmentRight.Pushed = false;
					break;

				case "AlignmentCenter":
					rtbLabelText.SelectionAlignment = HorizontalAlignment.Center;
					tbbAlignmentLeft.Pushed = false;
					tbbAlignmentRight.Pushed = false;
					break;

				case "AlignmentRight":
					rtbLabelText.SelectionAlignment = HorizontalAlignment.Right;
					tbbAlignmentLeft.Pushed = false;
					tbbAlignmentCenter.Pushed = false;
					break;

				case "Cut":
					// Routed through the context menu items so the toolbar and the menu share one
					// handler per action.
					menuCut.PerformClick();
					break;

				case "Copy":
					menuCopy.PerformClick();
					break;

				case "Paste":
					menuPaste.PerformClick();
					break;

				case "UnDo":
					// Undo is only attempted when the box reports something to undo.
					if (rtbLabelText.CanUndo)
						rtbLabelText.Undo();
					break;

				case "ImageAdd":
					// Declared outside the try so the finally block can dispose whatever was
					// created. A return after a cancelled dialog still runs the finally, which
					// restores the cursor.
					OpenFileDialog ofg = null;
					Bitmap imgSelected = null;
					ImageZoomFactorForm frmImageZoomFactor = null;
					try
					{
						this.Cursor = Cursors.WaitCursor;
						ofg = new OpenFileDialog();
						ofg.Title = "図の挿入";
						ofg.Filter = "画像ファイル(*.bmp;*.jpg;*.jpeg)|*.bmp;*.jpg;*.jpeg|すべてのファイル(*.*)|*.*";
						if (ofg.ShowDialog() != DialogResult.OK)
							return;
						// An unreadable or non-image file throws here and falls into the catch,
						// which shows the load error.
						imgSelected = new Bitmap(ofg.FileName);
						frmImageZoomFactor = new ImageZoomFactorForm();
						frmImageZoomFactor.Image = imgSelected;
						// ラベルの使用可能なサイズを設定する。
						frmImageZoomFactor.LabelUsefulSize = rtbLabelText.GetRect().Size;
						if (frmImageZoomFactor.ShowDialog(this) != DialogResult.OK)
							return;
						// The image returned by the zoom form is disposed once it has been
						// inserted.
						using (Image image = frmImageZoomFactor.Image)
							rtbLabelText.InsertImage(image);
					}
					catch
					{
						MessageBoxEx.ShowErrorDialog("ファイルの読み込みに失敗しました。");
					}
					finally
					{
						this.Cursor = Cursors.Default;
						if (frmImageZoomFactor != null) frmImageZoomFactor.Dispose();
						if (imgSelected != null) imgSelected.Dispose();
						if (ofg != null) ofg.Dispose();
					}
					break;
			}
		}

		/// <summary>
		/// フォントの名称コンボボックスのSelectedIndexChangedイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void cboFontName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The name comes from the enumerated list, because the combo is a DropDownList.
			ChangeFontName(cboFontName.Text);
		}

		/// <summary>
		/// フォントサイズコンボボックスのSelectedIndexChangedイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void cboFontSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// 未選択時に解決
			try
			{
				// Empty or non-numeric text, such as "" or "abc", throws here; the empty catch
				// then leaves the formatting unchanged.
				float fontSize = Convert.ToSingle(cboFontSize.Text);
				ChangeFontSize(fontSize);
			}
			catch { }
		}

		/// <summary>
		/// フォントサイズコンボボックスのKeyDownイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void cboFontSize_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter applies a size typed by hand, because typing alone does not raise
			// SelectedIndexChanged.
			if (e.KeyCode == Keys.Return)
				cboFontSize_SelectedIndexChanged(sender, new EventArgs());
		}

		////////////////////////////////////////////////////////////
		// コンテキストメニュー
		////////////////////////////////////////////////////////////
		/// <summary>
		/// コンテキストメニューの切り取りのClickイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void menuCut_Click(object sender, EventArgs e)
		{
			rtbLabelText.Cut();
		}

		/// <summary>
		/// コンテキストメニューのコピーのClickイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void menuCopy_Click(object sender, EventArgs e)
		{
			rtbLabelText.Copy();
		}

		/// <summary>
		/// コンテキストメニューの貼り付けのClickイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void menuPaste_Click(object sender, EventArgs e)
		{
			rtbLabelText.Paste();
		}

		/// <summary>
		/// コンテキストメニューのフォントのClickイベントハンドラ。
		/// </summary>
		/// <param name="sender">
		/// sender引数。
		/// </param>
		/// <param name="e">
		/// e引数。
		/// </param>
		private void menuFont_Click(object sender, EventArgs e)
		{
			using (FontDialog fontDialog = new FontDialog())
			{
				fontDialog.ShowColor = true;
				fontDialog.Font = rtbLabelText.SelectionFont;
				fontDialog.Color = rtbLabelText.SelectionColor;
				// On cancel, neither the font nor the colour changes.
				if (fontDialog.ShowDialog() != DialogResult.OK)
					return;
				// Font and colour are applied straight to the selection, without going through the
				// _tempRichText copy used by the toolbar path.
				rtbLabelText.SelectionFont = fontDialog.Font;
				rtbLabelText.SelectionColor = fontDialog.Color;
			}
		}

		/// <summary>
		/// フォント名の変更
		/// </summary>
		/// <param name="fontName">フォント名</param>
		private void ChangeFontName(string fontName)
		{
			// 現在の選択範囲を保存
			int sStart = rtbLabelText.SelectionStart;
			// Start and length are kept so the same range can be selected again after the content
			// is replaced.
			int sLength = rtbLabelText.SelectionLength;
			// Nothing selected leaves the text as it is. (Mono's RichTextBox cannot take RTF over
			// an empty document, so the copy back below would fail.)
			if (sLength == 0) return;

			// 現在の選択範囲のフォント名を変更
			_tempRichText.Rtf = rtbLabelText.Rtf;
			// Each character is changed on its own so its other attributes are kept.
			for (int i = 0; i < sLength; i++)
			{
				// Example: start 5, length 3 sets characters 5, 6 and 7 one by one, each keeping
				// its own size and style.
				_tempRichText.Select(sStart + i, 1);
				_tempRichText.SelectionFont = new Font(fontName, _tempRichText.SelectionFont.Size, _tempRichText.SelectionFont.Style);
			}

			// 一時テキストボックスで演算した結果を反映させる
			try
			{
				// Paint is suspended and SelectionChanged is detached, so the select-all and
				// reselect below neither flicker nor reset the toolbar.
				rtbLabelText.SuspendPaint();
				rtbLabelText.SelectionChanged -= new EventHandler(rtbLabelText_SelectionChanged);
				_tempRichText.SelectAll();
				rtbLabelText.SelectAll();
				// Replaces the whole document with the reworked copy, not just the selected range.
				rtbLabelText.SelectedRtf = _tempRichText.SelectedRtf;
				rtbLabelText.Select(sStart, sLength);
			}
			finally
			{
				// Reattached in finally so an exception while copying back cannot leave the
				// toolbar permanently out of sync.
				rtbLabelText.SelectionChanged += new EventHandler(rtbLabelText_SelectionChanged);
				rtbLabelText.ResumePaint();
			}
		}

		/// <summary>
		/// フォントサイズの変更
		/// </summary>
		/// <param name="fontSize">フォントサイズ</param>
		private void ChangeFontSize(float fontSize)
		{
			// 現在の選択範囲を保存
			int sStart = rtbLabelText.SelectionStart;
			int sLength = rtbLabelText.SelectionLength;
			// With no selection, nothing is formatted and the document is not copied.
			if (sLength == 0) return;

			// 現在の選択範囲のフォントサイズを変更
			_tempRichText.Rtf = rtbLabelText.Rtf;
			for (int i = 0; i < sLength; i++)
			{
				_tempRichText.Select(sStart + i, 1);
				// Keeps each character's family and style and changes only its size.
				_tempRichText.SelectionFont = new Font(_tempRichText.SelectionFont.FontFamily, fontSize, _tempRichText.SelectionFont.Style);
			}

			// 一時テキストボックスで演算した結果を反映させる
			try
			{
				// Same write-back as in ChangeFontName: the whole document is replaced and the
				// saved range is selected again.
				rtbLabelText.SuspendPaint();
				rtbLabelText.SelectionChanged -= new EventHandler(rtbLabelText_SelectionChanged);
				_tempRichText.SelectAll();
				rtbLabelText.SelectAll();
				rtbLabelText.SelectedRtf = _tempRichText.SelectedRtf;
				rtbLabelText.Select(sStart, sLength);
			}
			finally
			{
				rtbLabelText.SelectionChanged += new EventHandler(rtbLabelText_SelectionChanged);
				rtbLabelText.ResumePaint();
			}
		}

		/// <summary>
		/// フォントスタイルの変更
		/// </summary>
		/// <param name="fontStyle">フォントスタイル</param>
		/// <param name="add">トグル効果の有無</param>
		private void ChangeFontStyle(FontStyle fontStyle, bool add)
		{
			// 現在の選択範囲を保存
			int sStart = rtbLabelText.SelectionStart;
			int sLength = rtbLabelText.SelectionLength;
			// An empty selection returns before touching _tempRichText.
			if (sLength == 0) return;

			// 現在の選択範囲のスタイルを変更
			_tempRichText.Rtf = rtbLabelText.Rtf;
			for (int i = 0; i < sLength; i++)
			{
				_tempRichText.Select(sStart + i, 1);
				if (add)
				{
					// OR adds the flag and keeps the others, e.g. Italic | Bold gives Bold and
					// Italic. The Font(Font, style) constructor keeps the family and size.
					_tempRichText.SelectionFont = new Font( _tempRichText.SelectionFont ,
						_tempRichText.SelectionFont.Style | fontStyle);
				}
				else
				{
					// AND with the complement clears only this flag, e.g. (Bold | Italic) & ~Bold
					// leaves Italic.
					_tempRichText.SelectionFont = new Font(_tempRichText.SelectionFont ,
						_tempRichText.SelectionFont.Style & ~fontStyle);
				}
			}

			// 一時テキストボックスで演算した結果を反映させる
			try
			{
				// Same write-back as the other Change methods, with paint and SelectionChanged
				// paused.
				rtbLabelText.SuspendPaint();
				rtbLabelText.SelectionChanged -= new EventHandler(rtbLabelText_SelectionChanged);
				_tempRichText.SelectAll();
				rtbLabelText.SelectAll();
				rtbLabelText.SelectedRtf = _tempRichText.SelectedRtf;
				rtbLabelText.Select(sStart, sLength);
			}
			finally
			{
				rtbLabelText.SelectionChanged += new EventHandler(rtbLabelText_SelectionChanged);
				rtbLabelText.ResumePaint();
			}
		}

		/// <summary>
		/// フォントカラーの変更
		/// </summary>
		/// <param name="fontColor">フォントカラー</param>
		private void ChangeFontColor(Color fontColor)
		{
			// 現在の選択範囲を保存
			int sStart = rtbLabelText.SelectionStart;
			int sLength = rtbLabelText.SelectionLength;
			// An empty selection applies no colour, even after the colour dialog was accepted.
			if (sLength == 0) return;

			// 現在の選択範囲のフォントカラーを変更
			_tempRichText.Rtf = rtbLabelText.Rtf;
			for (int i = 0; i < sLength; i++)
			{
				_tempRichText.Select(sStart + i, 1);
				// Colour is set per character like the other properties, so each character's font
				// stays as it was.
				_tempRichText.SelectionColor = fontColor;
			}

			// 一時テキストボックスで演算した結果を反映させる
			try
			{
				// Copies the recoloured document back whole and selects the saved range again.
				rtbLabelText.SuspendPaint();
				rtbLabelText.SelectionChanged -= new EventHandler(rtbLabelText_SelectionChanged);
				_tempRichText.SelectAll();
				rtbLabelText.SelectAll();
				rtbLabelText.SelectedRtf = _tempRichText.SelectedRtf;
				rtbLabelText.Select(sStart, sLength);
			}
			finally
			{
				rtbLabelText.SelectionChanged += new EventHandler(rtbLabelText_SelectionChanged);
				rtbLabelText.ResumePaint();
			}
		}
	}
}
