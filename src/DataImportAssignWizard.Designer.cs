using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// 差し込みデータ割り当てWizard の概要の説明です。
	/// </summary>
	public partial class DataImportAssignWizard : CaltaLor.ZenmeRel.PattoLabel.WizardBase
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
        private Panel pnlDataImportAssign;
        private CustomButton btnDeleteAssign;
        private CustomButton btnAddAssign;
        private ListBox lstAssignColumnDest;
        private ListBox lstAssignColumnSrc;
        private PictureBox picSrcData;
        private PictureBox picDestData;
        private PictureBox picDescription;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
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
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataImportAssignWizard));
            this.pnlDataImportAssign = new System.Windows.Forms.Panel();
            this.btnDeleteAssign = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
            this.btnAddAssign = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
            this.lstAssignColumnDest = new System.Windows.Forms.ListBox();
            this.lstAssignColumnSrc = new System.Windows.Forms.ListBox();
            this.picSrcData = new System.Windows.Forms.PictureBox();
            this.picDestData = new System.Windows.Forms.PictureBox();
            this.picDescription = new System.Windows.Forms.PictureBox();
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
            this.pnlDataImportAssign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSrcData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDestData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlWorkBackground
            // 
            this.pnlWorkBackground.Controls.Add(this.pnlDataImportAssign);
            // 
            // pnlTool
            // 
            this.pnlTool.Controls.Add(this.picDescription);
            this.pnlTool.Controls.SetChildIndex(this.picDescription, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
            this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
            // 
            // pnlToolCommon
            // 
            this.pnlToolCommon.TabIndex = 0;
            // 
            // pnlStep
            // 
            this.pnlStep.TabIndex = 1;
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
            this.picStepDataImport.Image = ((System.Drawing.Image)(resources.GetObject("picStepDataImport.Image")));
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
            // picStepPrintPewview
            // 
            this.picStepPrintPewview.Size = new System.Drawing.Size(97, 69);
            // 
            // picStepPattoLabelDataSelect
            // 
            this.picStepPattoLabelDataSelect.Size = new System.Drawing.Size(97, 69);
            // 
            // pnlDataImportAssign
            // 
            this.pnlDataImportAssign.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlDataImportAssign.Controls.Add(this.btnDeleteAssign);
            this.pnlDataImportAssign.Controls.Add(this.btnAddAssign);
            this.pnlDataImportAssign.Controls.Add(this.lstAssignColumnDest);
            this.pnlDataImportAssign.Controls.Add(this.lstAssignColumnSrc);
            this.pnlDataImportAssign.Controls.Add(this.picSrcData);
            this.pnlDataImportAssign.Controls.Add(this.picDestData);
            this.pnlDataImportAssign.Location = new System.Drawing.Point(24, 24);
            this.pnlDataImportAssign.Name = "pnlDataImportAssign";
            this.pnlDataImportAssign.Size = new System.Drawing.Size(560, 456);
            this.pnlDataImportAssign.TabIndex = 16;
            // 
            // btnDeleteAssign
            // 
            this.btnDeleteAssign.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteAssign.Image")));
            this.btnDeleteAssign.Location = new System.Drawing.Point(240, 136);
            this.btnDeleteAssign.Name = "btnDeleteAssign";
            this.btnDeleteAssign.Size = new System.Drawing.Size(81, 33);
            this.btnDeleteAssign.TabIndex = 2;
            this.btnDeleteAssign.Click += new System.EventHandler(this.btnDeleteAssign_Click);
            // 
            // btnAddAssign
            // 
            this.btnAddAssign.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAssign.Image")));
            this.btnAddAssign.Location = new System.Drawing.Point(240, 80);
            this.btnAddAssign.Name = "btnAddAssign";
            this.btnAddAssign.Size = new System.Drawing.Size(81, 33);
            this.btnAddAssign.TabIndex = 1;
            this.btnAddAssign.Click += new System.EventHandler(this.btnAddAssign_Click);
            // 
            // lstAssignColumnDest
            // 
            this.lstAssignColumnDest.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstAssignColumnDest.ItemHeight = 16;
            this.lstAssignColumnDest.Location = new System.Drawing.Point(336, 40);
            this.lstAssignColumnDest.Name = "lstAssignColumnDest";
            this.lstAssignColumnDest.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstAssignColumnDest.Size = new System.Drawing.Size(208, 388);
            this.lstAssignColumnDest.TabIndex = 3;
            // 
            // lstAssignColumnSrc
            // 
            this.lstAssignColumnSrc.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lstAssignColumnSrc.ItemHeight = 16;
            this.lstAssignColumnSrc.Location = new System.Drawing.Point(16, 40);
            this.lstAssignColumnSrc.Name = "lstAssignColumnSrc";
            this.lstAssignColumnSrc.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstAssignColumnSrc.Size = new System.Drawing.Size(208, 388);
            this.lstAssignColumnSrc.TabIndex = 0;
            // 
            // picSrcData
            // 
            this.picSrcData.Enabled = false;
            this.picSrcData.Image = ((System.Drawing.Image)(resources.GetObject("picSrcData.Image")));
            this.picSrcData.Location = new System.Drawing.Point(16, 8);
            this.picSrcData.Name = "picSrcData";
            this.picSrcData.Size = new System.Drawing.Size(180, 27);
            this.picSrcData.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picSrcData.TabIndex = 19;
            this.picSrcData.TabStop = false;
            // 
            // picDestData
            // 
            this.picDestData.Enabled = false;
            this.picDestData.Image = ((System.Drawing.Image)(resources.GetObject("picDestData.Image")));
            this.picDestData.Location = new System.Drawing.Point(336, 8);
            this.picDestData.Name = "picDestData";
            this.picDestData.Size = new System.Drawing.Size(180, 27);
            this.picDestData.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDestData.TabIndex = 20;
            this.picDestData.TabStop = false;
            // 
            // picDescription
            // 
            this.picDescription.Enabled = false;
            this.picDescription.Image = ((System.Drawing.Image)(resources.GetObject("picDescription.Image")));
            this.picDescription.Location = new System.Drawing.Point(2, 16);
            this.picDescription.Name = "picDescription";
            this.picDescription.Size = new System.Drawing.Size(176, 58);
            this.picDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picDescription.TabIndex = 11;
            this.picDescription.TabStop = false;
            // 
            // DataImportAssignWizard
            // 
            this.Name = "DataImportAssignWizard";
            this.Load += new System.EventHandler(this.DataImportAssignWizard_Load);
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
            this.pnlDataImportAssign.ResumeLayout(false);
            this.pnlDataImportAssign.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSrcData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDestData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDescription)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
