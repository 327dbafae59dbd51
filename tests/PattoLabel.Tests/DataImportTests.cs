/*
 * Tests the data import step of the wizard, hosted in a plain form, against copies of the sample
 * people files. The grid must show a tick column plus three captioned data columns, and pressing
 * Next must carry only the rows still ticked into ImportData. A second test unticks every row and
 * expects Next to be refused with a message, with NextButtonClick never raised.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class DataImportTests
	{
		[Theory]
		[InlineData("people.xlsx", "東京")]
		[InlineData("people.xls", "東京")]
		[InlineData("people.csv", "東京都,千代田区")]
		[InlineData("PEOPLE.XLSX", "東京")]
		public void ImportStepReadsTheFileAndCarriesOnlyTickedRows(string file, string firstAddress)
		{
			// Each case gets a fresh folder. The source is always read under its lower-case name,
			// so the PEOPLE.XLSX case imports the same data under an upper-case extension.
			string path = Path.Combine(Directory.CreateDirectory(Ui.NewFolder()).FullName, file);
			File.Copy(Path.Combine(Ui.DataDir, file.ToLowerInvariant()), path);
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				DataImportWizard wizard = new DataImportWizard { PattoLabelData = new PattoLabelData(Ui.Template("A4-2x6.plt")) };
				host.Controls.Add(wizard);
				host.Show();
				// A refused file is answered too, so the test fails instead of waiting.
				Timer answers = Ui.Answer(Ui.File(path), Ui.Press("OK"));
				wizard.ReLoad();
				answers.Stop();

				C1FlexGrid grid = Ui.Find<C1FlexGrid>(wizard, "fgImportData");
				// Column 0 is the tick column, with an empty caption; each data caption pairs its
				// header with its column letter.
				Assert.Equal(new[] { "", "名前 (A列)", "住所 (B列)", "電話 (C列)" }, grid.Cols.Cast<Column>().Select(c => c.Caption));
				Assert.Equal(4, grid.Rows.Count);
				// Rows 1 to 3 hold the three people and are all ticked at first; row 0 is not one
				// of them.
				Assert.True(Enumerable.Range(1, 3).All(r => (bool)grid.Rows[r][0]));
				Assert.Equal(firstAddress, grid.Rows[1][2]);

				Ui.Click(wizard, "btnUnSelectAll");
				// Unselecting all and then ticking rows 1 and 3 leaves the first and third people,
				// so ImportData holds 山田 and 鈴木 and has no tick column.
				grid.Rows[1][0] = true;
				grid.Rows[3][0] = true;
				Ui.Click(wizard, "btnNext");
				DataTable data = wizard.ImportData;
				Assert.Equal(new[] { "名前 (A列)", "住所 (B列)", "電話 (C列)" }, data.Columns.Cast<DataColumn>().Select(c => c.Caption));
				Assert.Equal(new[] { "山田", "鈴木" }, data.Rows.Cast<DataRow>().Select(r => r[0]));
			}
		}

		[Fact]
		public void ImportStepRefusesToGoOnWithNoTickedRow()
		{
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				DataImportWizard wizard = new DataImportWizard { PattoLabelData = new PattoLabelData(Ui.Template("A4-2x6.plt")) };
				host.Controls.Add(wizard);
				host.Show();
				bool next = false;
				wizard.NextButtonClick += (s, e) => next = true;
				Ui.Answer(Ui.File(Path.Combine(Ui.DataDir, "people.csv")));
				wizard.ReLoad();
				Ui.Click(wizard, "btnUnSelectAll");
				Ui.Messages.Clear();
				Ui.Answer(Ui.Press("OK"));
				Ui.Click(wizard, "btnNext");
				Assert.False(next);
				Assert.Contains("差し込みデータが選択されていません。", Ui.Messages.Single());
			}
		}
	}
}
