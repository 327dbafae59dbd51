/*
 * A wizard step loads the first sheet of an Excel file, or a comma-separated file read as
 * Shift-JIS, into a grid. The user ticks the rows to use, and moving forward turns the ticked rows
 * into a DataTable. After a load, the first row is made the caption row and each caption gets its
 * spreadsheet column letter. Blank columns and rows are then dropped, and a ticked checkbox column
 * is prepended at index 0. ReLoad opens the file dialog by itself while no import data exists.
 * Moving forward is refused on duplicate captions or when nothing is ticked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using C1.Win.C1FlexGrid;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class DataImportWizard : WizardBase
	{
		#region ■ 変数 ■

		#region メンバーフィールド
		/// <summary>必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region フィールド
		private System.Windows.Forms.Panel pnlDataImportRead;
		private CustomButton btnUnSelectAll;
		private CustomButton btnSelectAll;
		private CustomButton btnOpenFile;
		private C1.Win.C1FlexGrid.C1FlexGrid fgImportData;
		private System.Windows.Forms.PictureBox picDescription;
		private System.Windows.Forms.PictureBox picDataImport;
		private System.Windows.Forms.Panel pnlSelect;
		#endregion

		#endregion


		#region ■ 構築/破棄 ■
		/// <summary>
		/// コンストラクターです。
		/// </summary>
		public DataImportWizard()
		{
			//
			// Windows コントロール デザイナのサポートに必要な設定 
			//
			InitializeComponent();
		}
		/// <summary>
		/// 使用されているすべてのリソースをクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion


		#region ■ Windows フォーム デザイナで生成されたコード ■

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで修正しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaltaLor.ZenmeRel.PattoLabel.DataImportWizard));
			this.pnlDataImportRead = new System.Windows.Forms.Panel();
			this.picDataImport = new System.Windows.Forms.PictureBox();
			this.pnlSelect = new System.Windows.Forms.Panel();
			this.btnUnSelectAll = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.btnSelectAll = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
			this.fgImportData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnOpenFile = new CaltaLor.ZenmeRel.PattoLabel.CustomButton();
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
			this.pnlDataImportRead.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picDataImport)).BeginInit();
			this.pnlSelect.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgImportData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picDescription)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlWorkBackground
			// 
			this.pnlWorkBackground.Controls.Add(this.pnlDataImportRead);
			// 
			// pnlTool
			// 
			this.pnlTool.Controls.Add(this.btnOpenFile);
			this.pnlTool.Controls.Add(this.picDescription);
			this.pnlTool.Controls.SetChildIndex(this.picDescription, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnEnd, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnBack, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnNext, 0);
			this.pnlTool.Controls.SetChildIndex(this.btnOpenFile, 0);
			// 
			// btnBack
			// 
			this.btnBack.TabIndex = 1;
			// 
			// btnEnd
			// 
			this.btnEnd.TabIndex = 3;
			// 
			// btnNext
			// 
			this.btnNext.TabIndex = 2;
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
			// pnlDataImportRead
			// 
			this.pnlDataImportRead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
			this.pnlDataImportRead.Controls.Add(this.picDataImport);
			this.pnlDataImportRead.Controls.Add(this.pnlSelect);
			this.pnlDataImportRead.Controls.Add(this.fgImportData);
			this.pnlDataImportRead.Location = new System.Drawing.Point(24, 24);
			this.pnlDataImportRead.Name = "pnlDataImportRead";
			this.pnlDataImportRead.Size = new System.Drawing.Size(560, 456);
			this.pnlDataImportRead.TabIndex = 0;
			// 
			// picDataImport
			// 
			this.picDataImport.Enabled = false;
			this.picDataImport.Image = ((System.Drawing.Image)(resources.GetObject("picDataImport.Image")));
			this.picDataImport.Location = new System.Drawing.Point(16, 8);
			this.picDataImport.Name = "picDataImport";
			this.picDataImport.Size = new System.Drawing.Size(167, 27);
			this.picDataImport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picDataImport.TabIndex = 17;
			this.picDataImport.TabStop = false;
			// 
			// pnlSelect
			// 
			this.pnlSelect.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlSelect.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlSelect.Controls.Add(this.btnUnSelectAll);
			this.pnlSelect.Controls.Add(this.btnSelectAll);
			this.pnlSelect.Location = new System.Drawing.Point(16, 368);
			this.pnlSelect.Name = "pnlSelect";
			this.pnlSelect.Size = new System.Drawing.Size(120, 72);
			this.pnlSelect.TabIndex = 1;
			// 
			// btnUnSelectAll
			// 
			this.btnUnSelectAll.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnUnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnUnSelectAll.Image")));
			this.btnUnSelectAll.Location = new System.Drawing.Point(5, 40);
			this.btnUnSelectAll.Name = "btnUnSelectAll";
			this.btnUnSelectAll.Size = new System.Drawing.Size(106, 20);
			this.btnUnSelectAll.TabIndex = 1;
			this.btnUnSelectAll.Click += new System.EventHandler(this.btnUnSelectAll_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.Image")));
			this.btnSelectAll.Location = new System.Drawing.Point(5, 8);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(106, 20);
			this.btnSelectAll.TabIndex = 0;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// fgImportData
			// 
			this.fgImportData.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
			this.fgImportData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgImportData.ColumnInfo = "0,0,0,0,0,90,Columns:";
			this.fgImportData.Location = new System.Drawing.Point(16, 40);
			this.fgImportData.Name = "fgImportData";
			this.fgImportData.Rows.Count = 0;
			this.fgImportData.Rows.DefaultSize = 18;
			this.fgImportData.Rows.Fixed = 0;
			this.fgImportData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.fgImportData.Size = new System.Drawing.Size(528, 312);
			this.fgImportData.StyleInfo = resources.GetString("fgImportData.StyleInfo");
			this.fgImportData.TabIndex = 0;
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
			this.picDescription.Size = new System.Drawing.Size(177, 63);
			this.picDescription.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picDescription.TabIndex = 10;
			this.picDescription.TabStop = false;
			// 
			// DataImportWizard
			// 
			this.Name = "DataImportWizard";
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
			this.pnlDataImportRead.ResumeLayout(false);
			this.pnlDataImportRead.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picDataImport)).EndInit();
			this.pnlSelect.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fgImportData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picDescription)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region ■ メインメソッド ■
		/// <summary>
		/// 差し込みデータ読込みウィザードを開始します。
		/// </summary>
		public override void ReLoad()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				InitializeGrid();

				lblProductNumber.Text = _pattoLabelData.TemplateSheetData.ProductNumber;

				// The file dialog opens automatically only while nothing has been imported;
				// Refresh paints the step first so the dialog does not appear over an unpainted
				// form.
				if(_importData == null)
				{
					this.Refresh();
					btnOpenFile.PerformClick();
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion


		#region ■ イベントハンドラ ■

		// 進むボタンがクリックされた場合に呼び出されます。
		protected override void OnNextButtonClick(System.EventArgs e)
		{
			// Captions become DataTable column names, which must be distinct, so this check runs
			// before anything is built.
			if(!CheckDuplicateColumnCaption())
			{
				return;
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// The table is rebuilt on every click, so any earlier selection is replaced.
				_importData = new System.Data.DataTable();

				// Grid column 0 is the checkbox column, so grid column j becomes table column j -
				// 1.
				for(int i = 1; i < fgImportData.Cols.Count; i++)
				{
					_importData.Columns.Add(fgImportData.Cols[i].Caption);
				}

				// Row 0 is the caption row fixed after loading, so data rows start at 1.
				for(int i = 1; i < fgImportData.Rows.Count; i++)
				{
					if((bool)fgImportData.Rows[i][0])
					{
						DataRow dr = _importData.NewRow();

						for(int j = 1; j < fgImportData.Cols.Count; j++)
						{
							dr[j - 1] = fgImportData.Rows[i][j];
						}

						_importData.Rows.Add(dr);
					}
				}

				// Returning here skips the base handler, keeping the wizard on this step; the
				// finally still restores the cursor.
				if(_importData.Rows.Count <= 0)
				{
					MessageBoxEx.ShowWarningDialog("差し込みデータが選択されていません。");
					return;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			base.OnNextButtonClick(e);
		}

		//「開く」ボタンをクリックした時
		private void btnOpenFile_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = string.Format("データファイル(*{0};*{1};*{2})|*{0};*{1};*{2}", Common.FileExtensionExcel, Common.FileExtensionExcelNew, Common.FileExtensionCsv);

			if(dialog.ShowDialog() != DialogResult.OK)
			{
				dialog.Dispose();
				return;
			}

			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.Refresh();

				// Lowercased so that a name such as "DATA.CSV" still matches the case labels.
				string extension = Path.GetExtension(dialog.FileName).ToLower();

				switch(extension)
				{
					case Common.FileExtensionExcel:
					case Common.FileExtensionExcelNew:
					case Common.FileExtensionCsv:
					{
						try
						{
							InitializeGrid();

							if(extension == Common.FileExtensionExcel || extension == Common.FileExtensionExcelNew)
							{
								string[] sheets = fgImportData.LoadExcelSheetNames(dialog.FileName);
								fgImportData.LoadExcel(dialog.FileName, sheets[0], FileFlags.IncludeFixedCells);
							}
							else if(extension == Common.FileExtensionCsv)
							{
								fgImportData.LoadGrid(dialog.FileName, FileFormatEnum.TextComma, FileFlags.IncludeFixedCells, System.Text.Encoding.GetEncoding("Shift-JIS"));
							}
							
							// If loading left no fixed or frozen row, the first row is made fixed
							// so it serves as the caption row.
							fgImportData.Rows.Frozen = 0;
							if(fgImportData.Rows.Fixed < 1 && fgImportData.Rows.Frozen < 1)
							{
								fgImportData.Rows.Fixed = 1;
							}
							// Runs before the checkbox column is inserted, so letters follow the
							// file's columns: grid column 0 is tagged "A", column 2 "C".
							RenameColumnCaption();

							//セルが無い余分な空白列を削除
							for(int c = fgImportData.Cols.Count - 1; c >= fgImportData.Cols.Fixed; c--)
							{
								// Columns are scanned from the right so Remove(c) never shifts a
								// column still to be checked; r reaching Rows.Count means every
								// non-fixed cell was null or whitespace.
								int r;
								for(r = fgImportData.Rows.Fixed; r < fgImportData.Rows.Count; r++)
								{
									if(fgImportData.Cols[c][r] != null && fgImportData.Cols[c][r].ToString().Trim().Length > 0)
									{
										break;
									}
								}

								if(r >= fgImportData.Rows.Count)
								{
									fgImportData.Cols.Remove(c);
								}
							}

							//セルが無い余分な空白行を削除
							for(int r = fgImportData.Rows.Count - 1; r >= fgImportData.Rows.Fixed; r--)
							{
								// Same bottom-up scan for rows: c reaching Cols.Count means the
								// row had no non-blank cell.
								int c;
								for(c = fgImportData.Cols.Fixed; c < fgImportData.Cols.Count; c++)
								{
									if(fgImportData.Rows[r][c] != null && fgImportData.Rows[r][c].ToString().Trim().Length > 0)
									{
										break;
									}
								}

								if(c >= fgImportData.Cols.Count)
								{
									fgImportData.Rows.Remove(r);
								}
							}

							// Every loaded column is locked; only the checkbox column added below
							// is editable.
							foreach(Column col in fgImportData.Cols)
							{
								col.AllowEditing = false;
							}

							fgImportData.AutoSizeCols();


							// Inserted after trimming and auto-sizing, so the blank scans and
							// AutoSizeCols never touch it.
							Column colCheckBox = fgImportData.Cols.Insert(0);
							colCheckBox.Caption = "";
							colCheckBox.Name = "選択";
							colCheckBox.DataType = typeof(bool);
							colCheckBox.AllowEditing = true;
							colCheckBox.Width = 20;


							// Every data row starts ticked.
							btnSelectAll.PerformClick();
							break;
						}
						catch
						{
							// Any exception while loading or trimming ends here and returns before
							// the duplicate check.
							MessageBoxEx.ShowErrorDialog("ファイルの読み込みに失敗しました。");
							return;
						}

					}
					default:
					{
						MessageBoxEx.ShowWarningDialog("このファイル形式には対応していません。");
						return;
					}
				}

				// Warns right after loading; OnNextButtonClick repeats this check and stops on
				// failure.
				CheckDuplicateColumnCaption();
			}
			finally
			{
				this.Cursor = Cursors.Default;
				// Covers every path after OK; the cancel path disposes the dialog itself.
				dialog.Dispose();
			}
		}

		//「すべて選択」ボタンをクリックした時
		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Starts at Rows.Fixed so the caption row keeps no tick.
				for(int r = fgImportData.Rows.Fixed; r < fgImportData.Rows.Count; r++)
				{
					fgImportData.Rows[r][0] = true;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		//「すべて選択解除」ボタンをクリックした時
		private void btnUnSelectAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				for(int r = fgImportData.Rows.Fixed; r < fgImportData.Rows.Count; r++)
				{
					fgImportData.Rows[r][0] = false;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion


		#region ■ ユーザーメソッド ■
		private void InitializeGrid()
		{
			fgImportData.DataSource = null;
		}

		private bool CheckDuplicateColumnCaption()
		{
			// Each pair of data columns is compared once, skipping column 0; the first match shows
			// a single warning and returns false.
			for(int i = 1; i < fgImportData.Cols.Count - 1; i++)
			{
				for(int j = i + 1; j < fgImportData.Cols.Count; j++)
				{
					if(fgImportData.Cols[i].Caption == fgImportData.Cols[j].Caption)
					{
						MessageBoxEx.ShowWarningDialog("差し込みデータのタイトル行に重複した項目があります。\n項目名を変更した後、再度、データの差し込みを行って下さい。");
						return false;
					}
				}
			}

			return true;
		}

		private void RenameColumnCaption()
		{
			for(int i = fgImportData.Cols.Count - 1; i >= fgImportData.Cols.Fixed; i--)
			{
				fgImportData.Cols[i].Caption = fgImportData.Cols[i].Caption.Trim() + " (" + ToAlphabet(i + 1) + "列)";
			}
		}

		private string ToAlphabet(int index)
		{
			if(index <= 0)
			{
				return "";
			}

			// Bijective base-26 letters: 26 gives q=0, r=25, "Z"; 28 gives q=1, r=1, ToAlphabet(1)
			// + "B" = "AB"; 0 or less gives "".
			int q = (index - 1) / 26;
			int r = (index - 1) % 26;
			string s = ((char)(65 + r)).ToString();

			return (q > 0) ? ToAlphabet(q) + s : s;
		}

		#endregion

	}///クラスの終わり
}
