/*
 * Shows a print preview of every sheet of the label data, then sends the sheets to a printer with
 * a user-set offset. ReLoad copies the shared label data, fits the paper size, the offsets and the
 * zoom to the template sheet, and refreshes the preview. Both PrintPage handlers draw one sheet
 * per event and share the page counter _curPrintPageNumber, which each finished run sets back to
 * 1. The print dialog edits the preview document's settings, and the print button copies them to
 * the second document before printing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class PrintPreviewWizard : WizardBase
	{
		private CustomButton btnNextPage;
		private Label lblPage;
		private CustomButton btnForwardPage;
		private CustomButton btnPrint;
		private CustomButton btnStartPosition;
		private Panel pnlPrintPosition;
		private CustomNumericUpDown nudPrintPositionLeft;
		private CustomNumericUpDown nudPrintPositionTop;
		private PictureBox picPrintPosition;
		private Panel pnlZoom;
		private CustomButton btnZoomDown;
		private TextBox txtZoom;
		private CustomButton btnZoomUp;
		private PictureBox picZoom;
		private PrintDocument printPreviewDocument;
		private PrintDocument printDocument;
		private PrintDialog printDialog;
		private PrintPreviewControl printPreviewControl;
		private ContextMenu contextMenu;
		private MenuItem menuSave;
		private MenuItem menuItem1;
		private MenuItem menuPrint;
		private PictureBox picTitle;
		private IContainer components;

		/// <summary>
		/// Working copy of _pattoLabelData taken by ReLoad. Start-position shifts change only this
		/// copy, while the offset spinners write to both.
		/// </summary>
		private PattoLabelData _printPattoLabelData;
		/// <summary>
		/// Label index last chosen in the start-position dialog. It is reset to 0 when going back.
		/// </summary>
		private int _printStartPosition;
		/// <summary>
		/// 1-based index of the next sheet to draw. It is shared by both PrintPage handlers.
		/// </summary>
		private int _curPrintPageNumber = 1;

		public PrintPreviewWizard()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides layout, this binds printDialog to printPreviewDocument, so the dialog's choices
		/// land in that document's PrinterSettings.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewWizard));
            this.btnNextPage = new CustomButton();
            this.lblPage = new System.Windows.Forms.Label();
            this.btnForwardPage = new CustomButton();
            this.btnPrint = new CustomButton();
            this.btnStartPosition = new CustomButton();
            this.pnlPrintPosition = new System.Windows.Forms.Panel();
            this.nudPrintPositionLeft = new CustomNumericUpDown();
            this.nudPrintPositionTop = new CustomNumericUpDown();
            this.picPrintPosition = new System.Windows.Forms.PictureBox();
            this.picTitle = new System.Windows.Forms.PictureBox();
            this.pnlZoom = new System.Windows.Forms.Panel();
            this.btnZoomDown = new CustomButton();
            this.txtZoom = new System.Windows.Forms.TextBox();
            this.btnZoomUp = new CustomButton();
            this.picZoom = new System.Windows.Forms.PictureBox();
            this.printPreviewDocument = new System.Drawing.Printing.PrintDocument();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuPrint = new System.Windows.Forms.MenuItem();
            this.pnlWork.SuspendLayout();
            this.pnlWorkBackground.SuspendLayout();
            this.pnlTool.SuspendLayout();
            this.pnlTopMenu.SuspendLayout();
            this.pnlToolCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.pnlStep.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStepSheetEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepLabelLayout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepDataImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepTemplateSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAppLogo)).BeginInit();
            this.pnlToolGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeparator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepPrintPewview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepPattoLabelDataSelect)).BeginInit();
            this.pnlPrintPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPrintPositionLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPrintPositionTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).BeginInit();
            this.pnlZoom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlWork
            // 
            this.pnlWork.Controls.Add(this.btnNextPage);
            this.pnlWork.Controls.Add(this.btnForwardPage);
            this.pnlWork.Controls.Add(this.lblPage);
            this.pnlWork.Controls.SetChildIndex(this.lblPage, 0);
            this.pnlWork.Controls.SetChildIndex(this.lblProductNumber, 0);
            this.pnlWork.Controls.SetChildIndex(this.pnlWorkBackground, 0);
            this.pnlWork.Controls.SetChildIndex(this.btnForwardPage, 0);
            this.pnlWork.Controls.SetChildIndex(this.btnNextPage, 0);
            // 
            // pnlWorkBackground
            // 
            this.pnlWorkBackground.Controls.Add(this.printPreviewControl);
            // 
            // lblProductNumber
            // 
            this.lblProductNumber.TabIndex = 0;
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.btnPrint);
            this.pnlTool.Controls.Add(this.btnStartPosition);
            this.pnlTool.Controls.Add(this.pnlPrintPosition);
            this.pnlTool.Controls.Add(this.picTitle);
            this.pnlTool.Controls.Add(this.pnlZoom);
            this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
            this.pnlTool.Controls.SetChildIndex(this.pnlZoom, 0);
            this.pnlTool.Controls.SetChildIndex(this.picTitle, 0);
            this.pnlTool.Controls.SetChildIndex(this.pnlPrintPosition, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnStartPosition, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnPrint, 0);
            // 
            // btnBack
            // 
            this.btnBack.TabIndex = 4;
            // 
            // btnEnd
            // 
            this.btnEnd.TabIndex = 6;
            // 
            // btnNext
            // 
            this.btnNext.TabIndex = 5;
            this.btnNext.Visible = false;
            // 
            // picStepSheetEdit
            // 
            this.picStepSheetEdit.Size = new System.Drawing.Size(97, 69);
            // 
            // picStepLabelLayout
            // 
            this.picStepLabelLayout.Size = new System.Drawing.Size(96, 69);
            // 
            // picStepDataImport
            // 
            this.picStepDataImport.Size = new System.Drawing.Size(97, 69);
            // 
            // picStepTemplateSelect
            // 
            this.picStepTemplateSelect.Size = new System.Drawing.Size(97, 69);
            // 
            // picAppLogo
            // 
            this.picAppLogo.Size = new System.Drawing.Size(109, 69);
            // 
            // pnlToolGeneral
            // 
            this.pnlToolGeneral.Visible = true;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnSave
            // 
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUnDo
            // 
            this.btnUnDo.Visible = false;
            // 
            // picSeparator1
            // 
            this.picSeparator1.Visible = false;
            // 
            // picStepPrintPewview
            // 
            this.picStepPrintPewview.Image = ((System.Drawing.Image)(resources.GetObject("picStepPrintPewview.Image")));
            this.picStepPrintPewview.Size = new System.Drawing.Size(97, 69);
            // 
            // picStepPattoLabelDataSelect
            // 
            this.picStepPattoLabelDataSelect.Size = new System.Drawing.Size(97, 69);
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
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(8, 120);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(167, 34);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnStartPosition
            // 
            this.btnStartPosition.Image = ((System.Drawing.Image)(resources.GetObject("btnStartPosition.Image")));
            this.btnStartPosition.Location = new System.Drawing.Point(8, 80);
            this.btnStartPosition.Name = "btnStartPosition";
            this.btnStartPosition.Size = new System.Drawing.Size(167, 34);
            this.btnStartPosition.TabIndex = 0;
            this.btnStartPosition.Click += new System.EventHandler(this.btnStartPosition_Click);
            // 
            // pnlPrintPosition
            // 
            this.pnlPrintPosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pnlPrintPosition.Controls.Add(this.nudPrintPositionLeft);
            this.pnlPrintPosition.Controls.Add(this.nudPrintPositionTop);
            this.pnlPrintPosition.Controls.Add(this.picPrintPosition);
            this.pnlPrintPosition.Location = new System.Drawing.Point(8, 256);
            this.pnlPrintPosition.Name = "pnlPrintPosition";
            this.pnlPrintPosition.Size = new System.Drawing.Size(167, 135);
            this.pnlPrintPosition.TabIndex = 3;
            // 
            // nudPrintPositionLeft
            // 
            this.nudPrintPositionLeft.DecimalPlaces = 1;
            this.nudPrintPositionLeft.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.nudPrintPositionLeft.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudPrintPositionLeft.Location = new System.Drawing.Point(48, 76);
            this.nudPrintPositionLeft.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudPrintPositionLeft.Minimum = new decimal(new int[] {
            99,
            0,
            0,
            -2147483648});
            this.nudPrintPositionLeft.Name = "nudPrintPositionLeft";
            this.nudPrintPositionLeft.Size = new System.Drawing.Size(64, 20);
            this.nudPrintPositionLeft.TabIndex = 1;
            this.nudPrintPositionLeft.Validated += new System.EventHandler(this.nudPrintPositionLeft_Validated);
            // 
            // nudPrintPositionTop
            // 
            this.nudPrintPositionTop.DecimalPlaces = 1;
            this.nudPrintPositionTop.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.nudPrintPositionTop.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudPrintPositionTop.Location = new System.Drawing.Point(48, 51);
            this.nudPrintPositionTop.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nudPrintPositionTop.Minimum = new decimal(new int[] {
            99,
            0,
            0,
            -2147483648});
            this.nudPrintPositionTop.Name = "nudPrintPositionTop";
            this.nudPrintPositionTop.Size = new System.Drawing.Size(64, 20);
            this.nudPrintPositionTop.TabIndex = 0;
            this.nudPrintPositionTop.Validated += new System.EventHandler(this.nudPrintPositionTop_Validated);
            // 
            // picPrintPosition
            // 
            this.picPrintPosition.Dock = System.Windows.Forms.DockStyle.Top;
            this.picPrintPosition.Enabled = false;
            this.picPrintPosition.Image = ((System.Drawing.Image)(resources.GetObject("picPrintPosition.Image")));
            this.picPrintPosition.Location = new System.Drawing.Point(0, 0);
            this.picPrintPosition.Name = "picPrintPosition";
            this.picPrintPosition.Size = new System.Drawing.Size(167, 135);
            this.picPrintPosition.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picPrintPosition.TabIndex = 3;
            this.picPrintPosition.TabStop = false;
            // 
            // picTitle
            // 
            this.picTitle.Enabled = false;
            this.picTitle.Image = ((System.Drawing.Image)(resources.GetObject("picTitle.Image")));
            this.picTitle.Location = new System.Drawing.Point(8, 16);
            this.picTitle.Name = "picTitle";
            this.picTitle.Size = new System.Drawing.Size(167, 20);
            this.picTitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picTitle.TabIndex = 10;
            this.picTitle.TabStop = false;
            // 
            // pnlZoom
            // 
            this.pnlZoom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.pnlZoom.Controls.Add(this.btnZoomDown);
            this.pnlZoom.Controls.Add(this.txtZoom);
            this.pnlZoom.Controls.Add(this.btnZoomUp);
            this.pnlZoom.Controls.Add(this.picZoom);
            this.pnlZoom.Location = new System.Drawing.Point(8, 176);
            this.pnlZoom.Name = "pnlZoom";
            this.pnlZoom.Size = new System.Drawing.Size(167, 71);
            this.pnlZoom.TabIndex = 2;
            // 
            // btnZoomDown
            // 
            this.btnZoomDown.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomDown.Image")));
            this.btnZoomDown.Location = new System.Drawing.Point(56, 28);
            this.btnZoomDown.Name = "btnZoomDown";
            this.btnZoomDown.Size = new System.Drawing.Size(28, 29);
            this.btnZoomDown.TabIndex = 1;
            this.btnZoomDown.Click += new System.EventHandler(this.btnZoomDown_Click);
            // 
            // txtZoom
            // 
            this.txtZoom.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtZoom.Location = new System.Drawing.Point(101, 32);
            this.txtZoom.Name = "txtZoom";
            this.txtZoom.ReadOnly = true;
            this.txtZoom.Size = new System.Drawing.Size(44, 20);
            this.txtZoom.TabIndex = 2;
            this.txtZoom.Text = "100%";
            this.txtZoom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnZoomUp
            // 
            this.btnZoomUp.Image = ((System.Drawing.Image)(resources.GetObject("btnZoomUp.Image")));
            this.btnZoomUp.Location = new System.Drawing.Point(16, 28);
            this.btnZoomUp.Name = "btnZoomUp";
            this.btnZoomUp.Size = new System.Drawing.Size(28, 29);
            this.btnZoomUp.TabIndex = 0;
            this.btnZoomUp.Click += new System.EventHandler(this.btnZoomUp_Click);
            // 
            // picZoom
            // 
            this.picZoom.Dock = System.Windows.Forms.DockStyle.Top;
            this.picZoom.Enabled = false;
            this.picZoom.Image = ((System.Drawing.Image)(resources.GetObject("picZoom.Image")));
            this.picZoom.Location = new System.Drawing.Point(0, 0);
            this.picZoom.Name = "picZoom";
            this.picZoom.Size = new System.Drawing.Size(167, 71);
            this.picZoom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picZoom.TabIndex = 3;
            this.picZoom.TabStop = false;
            // 
            // printPreviewDocument
            // 
            this.printPreviewDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printPreviewDocument_PrintPage);
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // printDialog
            // 
            this.printDialog.AllowSomePages = true;
            this.printDialog.Document = this.printPreviewDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.AutoZoom = false;
            this.printPreviewControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(134)))), ((int)(((byte)(134)))));
            this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreviewControl.Location = new System.Drawing.Point(0, 0);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new System.Drawing.Size(600, 504);
            this.printPreviewControl.TabIndex = 0;
            this.printPreviewControl.Zoom = 1;
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSave,
            this.menuItem1,
            this.menuPrint});
            // 
            // menuSave
            // 
            this.menuSave.Index = 0;
            this.menuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuSave.Text = "上書き保存";
            this.menuSave.Visible = false;
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            this.menuItem1.Visible = false;
            // 
            // menuPrint
            // 
            this.menuPrint.Index = 2;
            this.menuPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuPrint.Text = "印刷";
            this.menuPrint.Visible = false;
            this.menuPrint.Click += new System.EventHandler(this.menuPrint_Click);
            // 
            // PrintPreviewWizard
            // 
            this.ContextMenu = this.contextMenu;
            this.Name = "PrintPreviewWizard";
            this.Load += new System.EventHandler(this.PrintPreviewWizard_Load);
            this.pnlWork.ResumeLayout(false);
            this.pnlWorkBackground.ResumeLayout(false);
            this.pnlTool.ResumeLayout(false);
            this.pnlTool.PerformLayout();
            this.pnlTopMenu.ResumeLayout(false);
            this.pnlToolCommon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.pnlStep.ResumeLayout(false);
            this.pnlStep.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStepSheetEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepLabelLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepDataImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepTemplateSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAppLogo)).EndInit();
            this.pnlToolGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSeparator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepPrintPewview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStepPattoLabelDataSelect)).EndInit();
            this.pnlPrintPosition.ResumeLayout(false);
            this.pnlPrintPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPrintPositionLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPrintPositionTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTitle)).EndInit();
            this.pnlZoom.ResumeLayout(false);
            this.pnlZoom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picZoom)).EndInit();
            this.ResumeLayout(false);

		}

		private void PrintPreviewWizard_Load(object sender, EventArgs e)
		{
			if (DesignMode)
			{
				return;
			}
			try
			{
				Cursor = Cursors.WaitCursor;
				Refresh();
				// StandardPrintController replaces the default WinForms controller, so no
				// printing-status dialog pops up for the preview or the print run.
				printPreviewDocument.PrintController = new StandardPrintController();
				printDocument.PrintController = new StandardPrintController();
				printPreviewDocument.DocumentName = "パッとラベル";
				printDocument.DocumentName = "パッとラベル";
				printPreviewControl.Document = printPreviewDocument;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		public override void ReLoad()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// With no printer installed there are no paper sizes to match, so the wizard
				// reports the error and steps back.
				if (PrinterSettings.InstalledPrinters.Count <= 0)
				{
					MessageBoxEx.ShowErrorDialog("プリンタを検出できませんでした。");
					OnBackButtonClick(new EventArgs());
					return;
				}
				_printPattoLabelData = _pattoLabelData.Copy();
				lblProductNumber.Text = _printPattoLabelData.TemplateSheetData.ProductNumber;
				SheetData templateSheetData = _printPattoLabelData.TemplateSheetData;
				// The shorter side becomes the width and the longer side the height. The paper is
				// always described upright, and the Landscape flag rotates it.
				float width = Math.Min(templateSheetData.SheetWidth, templateSheetData.SheetHeight);
				float height = Math.Max(templateSheetData.SheetWidth, templateSheetData.SheetHeight);
				// PaperSize takes hundredths of an inch, so the inch values are scaled by 100 and
				// rounded. An inch width of 8.27 gives 827.
				PaperSize paperSize = new PaperSize(string.Format("{0} ( {1} × {2} mm )", templateSheetData.ProductNumber, width, height), Convert.ToInt32(Unit.MillimeterToInch(width) * 100f), Convert.ToInt32(Unit.MillimeterToInch(height) * 100f));
				foreach (PaperSize printerPaperSize in printPreviewDocument.DefaultPageSettings.PrinterSettings.PaperSizes)
				{
					// Only an exact width and height match replaces the custom size with the
					// printer's own entry. Otherwise the custom size is used.
					if (printerPaperSize.Width != paperSize.Width || printerPaperSize.Height != paperSize.Height)
					{
						continue;
					}
					paperSize = printerPaperSize;
					break;
				}
				printPreviewDocument.DefaultPageSettings.PaperSize = paperSize;
				printPreviewDocument.DefaultPageSettings.Landscape = templateSheetData.SheetLandscape;
				// The spinners show offsets relative to the template. With a template left of 5
				// and a data left of 6.5, the spinner shows 1.5.
				nudPrintPositionLeft.Value = (decimal)(_printPattoLabelData.PrintPositionLeft - templateSheetData.PrintPositionLeft);
				nudPrintPositionTop.Value = (decimal)(_printPattoLabelData.PrintPositionTop - templateSheetData.PrintPositionTop);
				if (!templateSheetData.SheetLandscape)
				{
					// Fits the long side of the sheet into the control, keeping a 20-pixel margin.
					printPreviewControl.Zoom = (printPreviewControl.Height - 20) / Unit.MillimeterToPixel(templateSheetData.SheetHeight);
				}
				else
				{
					printPreviewControl.Zoom = (printPreviewControl.Width - 20) / Unit.MillimeterToPixel(templateSheetData.SheetWidth);
				}
				// The cast truncates, so a zoom of 0.437 shows as "43%".
				txtZoom.Text = string.Format("{0}%", (int)(printPreviewControl.Zoom * 100.0));
				printPreviewControl.StartPage = 0;
				lblPage.Text = string.Format("{0}/{1}", printPreviewControl.StartPage + 1, _printPattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = printPreviewControl.StartPage > 0;
				btnNextPage.Enabled = printPreviewControl.StartPage < _printPattoLabelData.SheetDatas.Count - 1;
				// Makes the preview control re-run printPreviewDocument_PrintPage for every sheet.
				printPreviewControl.InvalidatePreview();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		protected override void OnBackButtonClick(EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// With the copy cleared, the Validated handlers return early while another step
				// shows.
				_printPattoLabelData = null;
				_printStartPosition = 0;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			base.OnBackButtonClick(e);
		}

		private void btnStartPosition_Click(object sender, EventArgs e)
		{
			PrintStartPositionForm printStartPositionForm = null;
			try
			{
				Cursor = Cursors.WaitCursor;
				printStartPositionForm = new PrintStartPositionForm();
				// The dialog is shown the first sheet only, to pick a label position on it.
				printStartPositionForm.SheetData = _printPattoLabelData.SheetDatas[0];
				if (printStartPositionForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				_printStartPosition = printStartPositionForm.LabelSelectedIndex;
				// A zero result returns early, with no change to the page label or the preview.
				if (_printPattoLabelData.ShiftLabelStartPosition(_printStartPosition) == 0)
				{
					return;
				}
				// The shift can change the sheet count, so StartPage is pulled back to the last
				// page when it now lies past the end.
				if (printPreviewControl.StartPage >= _printPattoLabelData.SheetDatas.Count)
				{
					printPreviewControl.StartPage = _printPattoLabelData.SheetDatas.Count - 1;
				}
				lblPage.Text = string.Format("{0}/{1}", printPreviewControl.StartPage + 1, _printPattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = printPreviewControl.StartPage > 0;
				btnNextPage.Enabled = printPreviewControl.StartPage < _printPattoLabelData.SheetDatas.Count - 1;
				printPreviewControl.InvalidatePreview();
			}
			finally
			{
				Cursor = Cursors.Default;
				if (printStartPositionForm != null) printStartPositionForm.Dispose();
			}
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				MessageBoxEx.ShowInformationDialog("プリンタの機種・環境によっては、プレビュー画面と印刷結果が異なる場合があります。\nラベル印刷前のテスト印刷を推奨いたします。");
				// These settings belong to printPreviewDocument, because printDialog is bound to
				// it. The range covers pages 1 to the sheet count.
				printDialog.PrinterSettings.PrintRange = PrintRange.AllPages;
				printDialog.PrinterSettings.MinimumPage = 1;
				printDialog.PrinterSettings.MaximumPage = _printPattoLabelData.SheetDatas.Count;
				printDialog.PrinterSettings.FromPage = printDialog.PrinterSettings.MinimumPage;
				printDialog.PrinterSettings.ToPage = printDialog.PrinterSettings.MaximumPage;
				if (printDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// The dialog's choices, including the page range, move to printDocument, whose
				// handler draws with the offsets.
				printDocument.PrinterSettings = printPreviewDocument.PrinterSettings;
				printDocument.DefaultPageSettings = printPreviewDocument.DefaultPageSettings;
				printDocument.Print();
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnZoomUp_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Moves to the next higher step of 0.1, 0.25, 0.5, 0.75, 1, 1.5, 2 and 5. A value
				// between steps goes up to the next one, so 0.43 becomes 0.5, and 5.0 stays 5.0.
				if (printPreviewControl.Zoom < 0.1)
				{
					printPreviewControl.Zoom = 0.1;
				}
				else if (0.1 <= printPreviewControl.Zoom && printPreviewControl.Zoom < 0.25)
				{
					printPreviewControl.Zoom = 0.25;
				}
				else if (0.25 <= printPreviewControl.Zoom && printPreviewControl.Zoom < 0.5)
				{
					printPreviewControl.Zoom = 0.5;
				}
				else if (0.5 <= printPreviewControl.Zoom && printPreviewControl.Zoom < 0.75)
				{
					printPreviewControl.Zoom = 0.75;
				}
				else if (0.75 <= printPreviewControl.Zoom && printPreviewControl.Zoom < 1.0)
				{
					printPreviewControl.Zoom = 1.0;
				}
				else if (1.0 <= printPreviewControl.Zoom && printPreviewControl.Zoom < 1.5)
				{
					printPreviewControl.Zoom = 1.5;
				}
				else if (1.5 <= printPreviewControl.Zoom && printPreviewControl.Zoom < 2.0)
				{
					printPreviewControl.Zoom = 2.0;
				}
				else if (printPreviewControl.Zoom >= 2.0)
				{
					printPreviewControl.Zoom = 5.0;
				}
				txtZoom.Text = string.Format("{0}%", (int)(printPreviewControl.Zoom * 100.0));
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnZoomDown_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Moves to the next lower step of the same ladder. 0.43 becomes 0.25, and 0.1
				// stays 0.1.
				if (printPreviewControl.Zoom > 5.0)
				{
					printPreviewControl.Zoom = 5.0;
				}
				else if (2.0 < printPreviewControl.Zoom && printPreviewControl.Zoom <= 5.0)
				{
					printPreviewControl.Zoom = 2.0;
				}
				else if (1.5 < printPreviewControl.Zoom && printPreviewControl.Zoom <= 2.0)
				{
					printPreviewControl.Zoom = 1.5;
				}
				else if (1.0 < printPreviewControl.Zoom && printPreviewControl.Zoom <= 1.5)
				{
					printPreviewControl.Zoom = 1.0;
				}
				else if (0.75 < printPreviewControl.Zoom && printPreviewControl.Zoom <= 1.0)
				{
					printPreviewControl.Zoom = 0.75;
				}
				else if (0.5 < printPreviewControl.Zoom && printPreviewControl.Zoom <= 0.75)
				{
					printPreviewControl.Zoom = 0.5;
				}
				else if (0.25 < printPreviewControl.Zoom && printPreviewControl.Zoom <= 0.5)
				{
					printPreviewControl.Zoom = 0.25;
				}
				else if (printPreviewControl.Zoom <= 0.25)
				{
					printPreviewControl.Zoom = 0.1;
				}
				txtZoom.Text = string.Format("{0}%", (int)(printPreviewControl.Zoom * 100.0));
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void nudPrintPositionLeft_Validated(object sender, EventArgs e)
		{
			// Mono validates every control of a form that closes, also these spinners while
			// another step shows and there is no preview data.
			if (_printPattoLabelData == null) return;
			// Adds the template position back, so the stored value is absolute. Entering 2.0 over
			// a template left of 5 stores 7.0 in both the copy and the shared data.
			_printPattoLabelData.PrintPositionLeft = _pattoLabelData.PrintPositionLeft = (float)nudPrintPositionLeft.Value + _printPattoLabelData.TemplateSheetData.PrintPositionLeft;
		}

		private void nudPrintPositionTop_Validated(object sender, EventArgs e)
		{
			if (_printPattoLabelData == null) return;
			_printPattoLabelData.PrintPositionTop = _pattoLabelData.PrintPositionTop = (float)nudPrintPositionTop.Value + _printPattoLabelData.TemplateSheetData.PrintPositionTop;
		}

		private void btnForwardPage_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// The buttons are enabled only when a page exists in that direction, so StartPage
				// stays between 0 and the sheet count minus 1.
				printPreviewControl.StartPage -= 1;
				lblPage.Text = string.Format("{0}/{1}", printPreviewControl.StartPage + 1, _printPattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = printPreviewControl.StartPage > 0;
				btnNextPage.Enabled = printPreviewControl.StartPage < _printPattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnNextPage_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				printPreviewControl.StartPage += 1;
				lblPage.Text = string.Format("{0}/{1}", printPreviewControl.StartPage + 1, _printPattoLabelData.SheetDatas.Count);
				btnForwardPage.Enabled = printPreviewControl.StartPage > 0;
				btnNextPage.Enabled = printPreviewControl.StartPage < _printPattoLabelData.SheetDatas.Count - 1;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void printPreviewDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Preview pages draw at zero offset, with true as the last argument. Print pages use
			// the user's offsets and false.
			SheetData sheetData = _printPattoLabelData.SheetDatas[_curPrintPageNumber - 1];
			sheetData.PrintSheet(e.Graphics, 0f, 0f, true);
			// Asks for another page until the last sheet is drawn, then resets the counter so the
			// next preview run starts at sheet 1.
			if (_curPrintPageNumber < _printPattoLabelData.SheetDatas.Count)
			{
				e.HasMorePages = true;
				_curPrintPageNumber++;
			}
			else
			{
				e.HasMorePages = false;
				_curPrintPageNumber = 1;
			}
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			// On the first page of a partial run, the counter jumps to FromPage.
			if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && _curPrintPageNumber == 1)
			{
				_curPrintPageNumber = e.PageSettings.PrinterSettings.FromPage;
			}
			SheetData sheetData = _printPattoLabelData.SheetDatas[_curPrintPageNumber - 1];
			sheetData.PrintSheet(e.Graphics, _printPattoLabelData.PrintPositionLeft, _printPattoLabelData.PrintPositionTop, false);
			// Example with 5 sheets and pages 2 to 3: the counter goes from 1 to 2 and sheet 2
			// prints. Since 2 < 3, another page follows and sheet 3 prints. At 3 the run stops and
			// the counter returns to 1.
			if (_curPrintPageNumber >= _printPattoLabelData.SheetDatas.Count || (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && _curPrintPageNumber >= e.PageSettings.PrinterSettings.ToPage))
			{
				e.HasMorePages = false;
				_curPrintPageNumber = 1;
			}
			else
			{
				e.HasMorePages = true;
				_curPrintPageNumber++;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// The save dialog opens only when there is no file name yet. Cancelling it writes
				// nothing.
				if (_pattoLabelDataFileName == string.Empty)
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.Title = "パッとラベルデータファイルの保存";
					// This gives the filter "パッとラベルデータ(*.pld)|*.pld".
					saveFileDialog.Filter = string.Format("パッとラベルデータ(*{0})|*{0}", Common.FileExtensionPattoLabelData);
					saveFileDialog.DefaultExt = Common.FileExtensionPattoLabelData;
					saveFileDialog.AddExtension = true;
					if (saveFileDialog.ShowDialog() != DialogResult.OK)
					{
						return;
					}
					_pattoLabelDataFileName = saveFileDialog.FileName;
				}
				// This writes the shared data, not the working copy, so start-position shifts are
				// not saved, while offsets from the spinners are.
				_pattoLabelData.WritePattoLabelData(_pattoLabelDataFileName);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnSaveAs_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Title = "パッとラベルデータファイルの保存";
				saveFileDialog.Filter = string.Format("パッとラベルデータ(*{0})|*{0}", Common.FileExtensionPattoLabelData);
				saveFileDialog.DefaultExt = Common.FileExtensionPattoLabelData;
				saveFileDialog.AddExtension = true;
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// Save As always asks for a name, and later plain saves reuse it.
				_pattoLabelDataFileName = saveFileDialog.FileName;
				_pattoLabelData.WritePattoLabelData(_pattoLabelDataFileName);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void menuSave_Click(object sender, EventArgs e)
		{
			// Routes the menu command through the button's Click handler, so the save logic stays
			// in one place.
			btnSave.PerformClick();
		}

		private void menuPrint_Click(object sender, EventArgs e)
		{
			btnPrint.PerformClick();
		}
	}
}
