using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class FlowTests
	{
		[Fact]
		public void ImportFlowStepsActOnTheImportMode()
		{
			// A saved layout whose merge field is the data's first column.
			PattoLabelData saved = new PattoLabelData(Ui.Template("A4-2x6.plt"));
			saved.ImportColumnDatas.Add(new ImportColumnData(0, "Name"));
			saved.ImportRtf = "{\\rtf1\\ansi{\\fonttbl{\\f0 DejaVu Sans;}}\\f0\\fs20 <<Name>>\\par }";
			string pld = Path.Combine(Directory.CreateDirectory(Ui.NewFolder()).FullName, "layout.pld");
			Assert.True(saved.WritePattoLabelData(pld));

			using (WizardForm wizard = new WizardForm())
			{
				wizard.MenuFlowMode = MenuFlowModeStyle.Import;
				Ui.Answer(Ui.File(pld));
				wizard.Show();
				Ui.Pump();
				PattoLabelDataSelectWizard select = wizard.Controls.OfType<PattoLabelDataSelectWizard>().Single();
				Assert.True(select.Visible);
				Assert.Equal("1/1", Ui.Find<Label>(select, "lblPage").Text);

				Ui.Answer(Ui.File(Path.Combine(Ui.DataDir, "people.csv")));
				Ui.Click(select, "btnNext");
				DataImportWizard import = wizard.Controls.OfType<DataImportWizard>().Single();
				Assert.True(import.Visible);

				Ui.Click(import, "btnNext");
				DataImportAssignWizard assign = wizard.Controls.OfType<DataImportAssignWizard>().Single();
				Assert.True(assign.Visible);
				Assert.Equal(new[] { "名前 (A列)" }, Ui.Find<ListBox>(assign, "lstAssignColumnDest").Items.Cast<ImportColumnData>().Select(c => c.Caption));
				Assert.Equal(new[] { "住所 (B列)", "電話 (C列)" }, Ui.Find<ListBox>(assign, "lstAssignColumnSrc").Items.Cast<ImportColumnData>().Select(c => c.Caption));

				Ui.Click(assign, "btnNext");
				LayoutEditWizard layout = wizard.Controls.OfType<LayoutEditWizard>().Single();
				Assert.True(layout.Visible);
				Assert.False(Ui.Find<Panel>(layout, "pnlApply").Visible);
			}
		}
	}
}
