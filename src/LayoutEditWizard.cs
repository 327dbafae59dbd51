/*
 * The layout-edit step of the wizard: the editor shows the template's first label, and pressing
 * Next turns the edited RTF into the sheets of the shared label data. Import modes fill one label
 * per data row, replacing placeholders with column values; the new mode builds one sheet from the
 * edited RTF.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class LayoutEditWizard : WizardBase
	{
		private System.Windows.Forms.Panel pnlApply;
		private System.Windows.Forms.CheckBox chkApply;
		private System.Windows.Forms.PictureBox picApply;
		private System.Windows.Forms.PictureBox picDescription;
		private LabelEditControl ctrlLabelEdit;
		private System.ComponentModel.IContainer components;

		public LayoutEditWizard()
		{
			// この呼び出しはデザイナで必要です。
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayoutEditWizard));
			this.ctrlLabelEdit = new LabelEditControl();
			this.pnlApply = new System.Windows.Forms.Panel();
			this.chkApply = new System.Windows.Forms.CheckBox();
			this.picApply = new System.Windows.Forms.PictureBox();
			this.picDescription = new System.Windows.Forms.PictureBox();
			this.pnlWork.SuspendLayout();
			this.pnlWorkBackground.SuspendLayout();
			this.pnlTool.SuspendLayout();
			this.pnlTopMenu.SuspendLayout();
			this.pnlToolCommon.SuspendLayout();
			this.pnlStep.SuspendLayout();
			this.pnlToolGeneral.SuspendLayout();
			this.pnlApply.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlWork
			// 
			this.pnlWork.Name = "pnlWork";
			// 
			// pnlWorkBackground
			// 
			this.pnlWorkBackground.AutoScroll = true;
			this.pnlWorkBackground.Controls.Add(this.ctrlLabelEdit);
			this.pnlWorkBackground.DockPadding.All = 8;
			this.pnlWorkBackground.Name = "pnlWorkBackground";
			// 
			// lblProductNumber
			// 
			this.lblProductNumber.Name = "lblProductNumber";
			// 
			// pnlTool
			// 
			this.pnlTool.Controls.Add(this.pnlApply);
			this.pnlTool.Controls.Add(this.picDescription);
			this.pnlTool.Name = "pnlTool";
			this.pnlTool.Controls.SetChildIndex(this.picDescription, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
			this.pnlTool.Controls.SetChildIndex(this.pnlApply, 0);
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
			this.picStepLabelLayout.Image = ((System.Drawing.Image)(resources.GetObject("picStepLabelLayout.Image")));
			this.picStepLabelLayout.Name = "picStepLabelLayout";
			this.picStepLabelLayout.Size = new System.Drawing.Size(96, 76);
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
			// ctrlLabelEdit
			// 
			this.ctrlLabelEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(230)), ((System.Byte)(230)), ((System.Byte)(230)));
			this.ctrlLabelEdit.LabelData = null;
			this.ctrlLabelEdit.Location = new System.Drawing.Point(8, 8);
			this.ctrlLabelEdit.Modified = true;
			this.ctrlLabelEdit.Name = "ctrlLabelEdit";
			this.ctrlLabelEdit.Rtf = "{\\rtf1\\ansi\\ansicpg932\\deff0\\deflang1033\\deflangfe1041{\\fonttbl{\\f0\\fnil\\fcharset128" +
	" \\\'82\\\'6c\\\'82\\\'72 \\\'83\\\'53\\\'83\\\'56\\\'83\\\'62\\\'83\\\'4e;}}\r\n{\\*\\generator Rich" +
	"ed20 5.40.11.2210;}\\viewkind4\\uc1\\pard\\lang1041\\f0\\fs18\\par\r\n}\r\n\0";
			this.ctrlLabelEdit.Size = new System.Drawing.Size(528, 376);
			this.ctrlLabelEdit.TabIndex = 0;
			// 
			// pnlApply
			// 
			this.pnlApply.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(242)), ((System.Byte)(242)));
			this.pnlApply.Controls.Add(this.chkApply);
			this.pnlApply.Controls.Add(this.picApply);
			this.pnlApply.Location = new System.Drawing.Point(8, 152);
			this.pnlApply.Name = "pnlApply";
			this.pnlApply.Size = new System.Drawing.Size(167, 51);
			this.pnlApply.TabIndex = 0;
			// 
			// chkApply
			// 
			this.chkApply.BackColor = System.Drawing.Color.Transparent;
			this.chkApply.Checked = true;
			this.chkApply.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkApply.Location = new System.Drawing.Point(17, 11);
			this.chkApply.Name = "chkApply";
			this.chkApply.Size = new System.Drawing.Size(16, 16);
			this.chkApply.TabIndex = 0;
			// 
			// picApply
			// 
			this.picApply.Dock = System.Windows.Forms.DockStyle.Top;
			this.picApply.Enabled = false;
			this.picApply.Image = ((System.Drawing.Image)(resources.GetObject("picApply.Image")));
			this.picApply.Location = new System.Drawing.Point(0, 0);
			this.picApply.Name = "picApply";
			this.picApply.Size = new System.Drawing.Size(167, 51);
			this.picApply.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picApply.TabIndex = 0;
			this.picApply.TabStop = false;
			// 
			// picDescription
			// 
			this.picDescription.Enabled = false;
			this.picDescription.Image = ((System.Drawing.Image)(resources.GetObject("picDescription.Image")));
			this.picDescription.Location = new System.Drawing.Point(2, 16);
			this.picDescription.Name = "picDescription";
			this.picDescription.Size = new System.Drawing.Size(174, 119);
			this.picDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picDescription.TabIndex = 10;
			this.picDescription.TabStop = false;
			// 
			// LayoutEditWizard
			// 
			this.Name = "LayoutEditWizard";
			this.pnlWork.ResumeLayout(false);
			this.pnlWorkBackground.ResumeLayout(false);
			this.pnlTool.ResumeLayout(false);
			this.pnlTopMenu.ResumeLayout(false);
			this.pnlToolCommon.ResumeLayout(false);
			this.pnlStep.ResumeLayout(false);
			this.pnlToolGeneral.ResumeLayout(false);
			this.pnlApply.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public override void ReLoad()
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				lblProductNumber.Text = _pattoLabelData.TemplateSheetData.ProductNumber;
				ctrlLabelEdit.LabelData = _pattoLabelData.TemplateSheetData.LabelDatas[0];

				switch(_menuFlowMode)
				{
					case MenuFlowModeStyle.ImportNew:
					case MenuFlowModeStyle.Import:
						// The apply-to-all option is only used in the new mode, so it is hidden;
						// the editor reloads the placeholder RTF kept from the last pass.
						pnlApply.Hide();
						ctrlLabelEdit.Rtf = _pattoLabelData.ImportRtf;
						ctrlLabelEdit.Select(0, 0);
						break;
				}
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		protected override void OnNextButtonClick(EventArgs e)
		{
			try
			{
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				// Sheets are rebuilt on every Next, so repeated passes do not stack duplicates.
				_pattoLabelData.SheetDatas.Clear();

				switch(_menuFlowMode)
				{
					case MenuFlowModeStyle.ImportNew:
					case MenuFlowModeStyle.Import:
						CustomRichTextBox richInput = null;

						try
						{
							richInput = new CustomRichTextBox();

							for(int iRow=0; iRow<_importData.Rows.Count; iRow++)
							{
								// A template copy opens every LabelMaxCount rows; with 12 labels
								// per sheet, rows 0, 12 and 24 open sheets, and row 25 maps to
								// sheet 2, label 1.
								if(iRow % _pattoLabelData.TemplateSheetData.LabelMaxCount == 0)
								{
									SheetData sheetData = _pattoLabelData.TemplateSheetData.Copy();
									_pattoLabelData.SheetDatas.Add(sheetData);
								}

								int iSheet = iRow / _pattoLabelData.TemplateSheetData.LabelMaxCount;
								int iLabel = iRow % _pattoLabelData.TemplateSheetData.LabelMaxCount;
								LabelData labelData = _pattoLabelData.SheetDatas[iSheet, iLabel];

								// Each row starts again from the unfilled editor RTF so its
								// placeholders are intact.
								richInput.Rtf = ctrlLabelEdit.Rtf;

								foreach(ImportColumnData importColumnData in _pattoLabelData.ImportColumnDatas)
								{
									richInput.Replace(importColumnData.FieldString, Convert.ToString(_importData.Rows[iRow][importColumnData.Ordinal]));
								}

								labelData.Rtf = richInput.Rtf;
							}
						}
						catch
						{
							// Sheets filled before the failure stay; only the message wording
							// depends on the 5000-row threshold.
							if(_importData.Rows.Count > 5000)
							{
								MessageBoxEx.ShowErrorDialog("データの差し込みに失敗しました。\n差し込みデータの件数が多すぎる可能性があります。");
							}
							else
							{
								MessageBoxEx.ShowErrorDialog("データの差し込みに失敗しました。");
							}
						}
						if(richInput != null) richInput.Dispose();

						// Saved so ReLoad can restore the placeholder version later.
						_pattoLabelData.ImportRtf = ctrlLabelEdit.Rtf;
						break;

					case MenuFlowModeStyle.New:
						SheetData templateCopy = _pattoLabelData.TemplateSheetData.Copy();

						// Checked copies the RTF to every label; unchecked sets only the first and
						// leaves the others as copied from the template.
						if(chkApply.Checked)
						{
							foreach(LabelData labelData in templateCopy.LabelDatas)
							{
								labelData.Rtf = ctrlLabelEdit.Rtf;
							}
						}
						else
						{
							LabelData labelData = templateCopy.LabelDatas[0];
							labelData.Rtf = ctrlLabelEdit.Rtf;
						}

						_pattoLabelData.SheetDatas.Add(templateCopy);
						break;
				}
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}

			// Called even after a failed import.
			base.OnNextButtonClick(e);
		}
	}
}
