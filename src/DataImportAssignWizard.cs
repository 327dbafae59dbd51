/*
 * Lets the user choose which columns of the imported table are merged into the label by moving
 * column entries between a source list and a destination list. ReLoad fills both lists from
 * _importData and, in Import mode, first keeps a snapshot of the saved column list and RTF.
 * OnNextButtonClick then writes the destination list back as ImportColumnDatas and rebuilds
 * ImportRtf from it, using that snapshot in Import mode. ReLoad must therefore run before Next.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// 差し込みデータ割り当てWizard の概要の説明です。
	/// </summary>
	public partial class DataImportAssignWizard : WizardBase
	{
        #region フィールド *******************************************

        /// <summary>
        /// 差し込み列データ復旧用。
        /// </summary>
        private ImportColumnDataCollection _keepImportColumnDatas = new ImportColumnDataCollection();

        /// <summary>
        /// 差し込みRTF復旧用。
        /// </summary>
        private string _keepImportRtf = string.Empty;

        #endregion ***************************************************

		#region コンストラクタ、デストラクタ *************************

		/// <summary>
		/// 差し込みデータ割り当てWizard クラスです。
		/// </summary>
		public DataImportAssignWizard()
		{
			//
			// ユーザ設定のための InitializeComponent 呼び出しが必要です
			//
			InitializeComponent();
		}

		#endregion ***************************************************

		#region イベント -- フォーム *********************************

		/// <summary>
		/// 差し込みデータ割り当てWizardフォームコンストラクタイベントのイベントです。
		/// </summary>
		private void DataImportAssignWizard_Load(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
	
				// Each list item is an ImportColumnData, so its Caption is the text the list
				// shows.
				this.lstAssignColumnSrc.DisplayMember = "Caption";
				this.lstAssignColumnDest.DisplayMember = "Caption";
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		
		#endregion // イベント -- フォーム ----
		#region 一般メソッド -- フォーム *****************************

		/// <summary>
		/// 再読込。
		/// </summary>
		public override void ReLoad()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

                //製品型番。
                lblProductNumber.Text = _pattoLabelData.TemplateSheetData.ProductNumber;

                ImportColumnData data;
				switch(_menuFlowMode)
				{
					case MenuFlowModeStyle.ImportNew:
						this.lstAssignColumnSrc.Items.Clear();
						this.lstAssignColumnDest.Items.Clear();

						foreach(System.Data.DataColumn column in _importData.Columns)
						{
							// Line breaks are stripped from the caption so the entry, and the
							// <<caption>> field later built from it, stay on one line.
							data = new ImportColumnData(
								column.Ordinal
								,column.Caption.Replace(Environment.NewLine, ""));
                            this.lstAssignColumnSrc.Items.Add(data);
						}
						break;
					case MenuFlowModeStyle.Import:
                        // A copy is kept so the snapshot survives the clearing and refilling of
                        // ImportColumnDatas in OnNextButtonClick.
                        _keepImportColumnDatas = _pattoLabelData.ImportColumnDatas.Copy();
                        _keepImportRtf = _pattoLabelData.ImportRtf;

                        this.lstAssignColumnSrc.Items.Clear();
                        this.lstAssignColumnDest.Items.Clear();
						
						foreach(System.Data.DataColumn column in _importData.Columns)
						{
                            data = new ImportColumnData(
								column.Ordinal
								,column.Caption.Replace(Environment.NewLine, ""));
                            // Columns already in the saved list start on the destination side and
                            // all others on the source side, each in table column order.
                            if (_keepImportColumnDatas.Contains(data.Ordinal) == false)
							{
                                this.lstAssignColumnSrc.Items.Add(data);
							}
							else
							{
                                this.lstAssignColumnDest.Items.Add(data);
							}
						}
						break;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion // 一般メソッド -- フォーム ----
		#region イベント -- ユーザーコントロール *********************

		/// <summary>
		/// 戻るボタンのClickイベントです。
		/// </summary>
		protected override void OnBackButtonClick(EventArgs e)
		{
		    try
		    {
				this.Cursor = Cursors.WaitCursor;
				
				this._keepImportColumnDatas = null;
				this._keepImportRtf = string.Empty;
            }
			finally
			{
				this.Cursor = Cursors.Default;
			}
			
			base.OnBackButtonClick(e);
		}

		/// <summary>
		/// 続けるボタンのClickイベントです。
		/// </summary>
		protected override void OnNextButtonClick(EventArgs e)
		{
			// With nothing assigned, the page warns and returns before the base call, so the
			// wizard stays on this step.
			if (this.lstAssignColumnDest.Items.Count == 0)
			{
                MessageBoxEx.ShowWarningDialog("差し込み先データがありません。");
				return;
			}

			CustomRichTextBox rtfEditor = null;
			try
			{
				this.Cursor = Cursors.WaitCursor;

                rtfEditor = new CustomRichTextBox();

				ImportColumnData keptData;
				switch(_menuFlowMode)
				{
					case MenuFlowModeStyle.ImportNew:
                        _pattoLabelData.ImportColumnDatas.Clear();
						foreach(ImportColumnData data in this.lstAssignColumnDest.Items)
						{
							this._pattoLabelData.ImportColumnDatas.Add(data);

                            // Putting the caret at the end and setting SelectedText appends the
                            // field, so columns Name and Zip give <<Name>><<Zip>>.
                            rtfEditor.Select(rtfEditor.Text.Length, 0);
                            rtfEditor.SelectedText = data.FieldString;
						}
						
						this._pattoLabelData.ImportRtf = rtfEditor.Rtf;
						break;
					case MenuFlowModeStyle.Import:
                        rtfEditor.Rtf = this._keepImportRtf;
						// Each kept <<caption>> is first passed to Replace together with its
						// ordinal-bearing marker, so fields already in the text can be found again
						// by column number and keep their place.
						foreach(ImportColumnData data in this._keepImportColumnDatas)
						{
							rtfEditor.Replace(
								data.FieldString
								,data.FieldStringBefore);
						}
						
						this._pattoLabelData.ImportColumnDatas.Clear();
						foreach(ImportColumnData data in this.lstAssignColumnDest.Items)
						{
							// A column found in the snapshot has its marker turned back into
							// <<caption>>. A null result means the column is newly assigned, so it
							// is appended in the editor font, black and left aligned.
							keptData = this._keepImportColumnDatas.GetValue(data.Ordinal);
							if (keptData != null)
							{
								rtfEditor.Replace(
									keptData.FieldStringBefore
									,data.FieldString);
							}
							else
							{
								rtfEditor.SelectionStart = rtfEditor.Text.Length;
                                rtfEditor.SelectedText = data.FieldString;
								rtfEditor.SelectionFont = rtfEditor.Font;
								rtfEditor.SelectionColor = System.Drawing.Color.Black;
								rtfEditor.SelectionAlignment = HorizontalAlignment.Left;
							}
							
							this._pattoLabelData.ImportColumnDatas.Add(data);
						}
						
						// Markers still left belong to columns that were moved back, and they are
						// cleared. For example, with Name (0) and Zip (2) kept and Name and City
						// (1) now assigned, <<Name>> <<Zip>> ends as <<Name>> <<City>>.
						foreach(ImportColumnData data in this._keepImportColumnDatas)
						{
							rtfEditor.Replace(
								data.FieldStringBefore
								,string.Empty);
						}
						
						this._pattoLabelData.ImportRtf = rtfEditor.Rtf;
						break;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
				// The editor is only a scratch buffer and is disposed even when a step throws. A
				// throw also skips the base call.
				if (rtfEditor != null) rtfEditor.Dispose();
			}
			
			base.OnNextButtonClick (e);
		}
		
		#endregion // イベント -- ユーザーコントロール ----
		#region イベント -- コントロール *****************************

		/// <summary>
		/// >ボタンのClickイベントです。
		/// </summary>
		private void btnAddAssign_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				
				// Removing an item also drops it from the selection, so the loop moves every
				// selected item to the end of the destination list and stops when nothing is
				// selected.
				while(this.lstAssignColumnSrc.SelectedItem != null)
				{
					ImportColumnData data = (ImportColumnData) this.lstAssignColumnSrc.SelectedItem;
					this.lstAssignColumnDest.Items.Add(data);
					this.lstAssignColumnSrc.Items.Remove(data);
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// <ボタンのClickイベントです。
		/// </summary>
		private void btnDeleteAssign_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				
				// This is the same loop in reverse, and returned columns are appended to the
				// source list rather than put back at their column position.
				while(this.lstAssignColumnDest.SelectedItem != null)
				{
					ImportColumnData data = (ImportColumnData) this.lstAssignColumnDest.SelectedItem;
					this.lstAssignColumnSrc.Items.Add(data);
					this.lstAssignColumnDest.Items.Remove(data);
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		#endregion // イベント -- コントロール ----
	}
}
