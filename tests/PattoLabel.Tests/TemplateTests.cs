/*
 * Tests the wizard's template step and the INI reader against real template files copied into a
 * fresh temp folder. Each test points the static Common.TemplateDirectory at its own folder before
 * building the step, so the folder it sets is what that step reads. The first test follows the
 * step from listing to selection to the sheet handed to the layout step.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class TemplateTests
	{
		[Fact]
		public void TemplateStepListsTemplatesAndHandsOnTheChosenSheet()
		{
			string folder = Directory.CreateDirectory(Ui.NewFolder()).FullName;
			foreach (string file in Directory.GetFiles(Path.Combine(Ui.ProgramDir, "Template")))
			{
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			}
			// old.plt is the 2x6 sheet with only its version lowered to 0.9; the two expected
			// names below leave no room for it to be listed.
			File.WriteAllText(Path.Combine(folder, "old.plt"), File.ReadAllText(Path.Combine(folder, "A4-2x6.plt")).Replace("Version=1.0.0.0", "Version=0.9"));
			Common.TemplateDirectory = folder;

			using (WizardForm wizard = new WizardForm())
			{
				wizard.MenuFlowMode = MenuFlowModeStyle.New;
				wizard.Show();
				// Pump lets the shown wizard finish its pending events before its controls are
				// searched.
				Ui.Pump();
				TemplateSelectWizard step = wizard.Controls.OfType<TemplateSelectWizard>().Single();
				ListBox list = Ui.Find<ListBox>(step, "lstTemplateList");
				// Mono's ListBox sorts by ToString(), not by DisplayMember, so only the set is checked.
				Assert.Equal(new[] { "PL-A4-12 PL-212", "PL-A4-24C PL-424" }, list.Items.Cast<SheetData>().Select(s => s.SheetName).OrderBy(n => n));

				// The selection goes by product number, not by position, because the list order is
				// not checked.
				list.SelectedIndex = list.Items.Cast<SheetData>().ToList().FindIndex(s => s.ProductNumber == "PL-424");
				Assert.Equal("PL-424", Ui.Find<Label>(step, "lblProductNumber").Text);
				Assert.StartsWith("注文コード：PL-A4-24C\n品番：PL-424\nA4 24面", Ui.Find<Label>(step, "lblTemplateInfomation").Text);

				Ui.Click(step, "btnNext");
				LayoutEditWizard layout = wizard.Controls.OfType<LayoutEditWizard>().Single();
				Assert.True(layout.Visible);
				SheetData sheet = layout.PattoLabelData.TemplateSheetData;
				Assert.Equal(24, sheet.LabelDatas.Count);
				Assert.Equal(LabelShape.Circle, sheet.LabelShape);
				LabelData last = sheet.LabelDatas[23];
				// Label 23 sits in column 3 and row 5, counting from zero, of a 4x6 grid on a 45
				// pitch: left = 17.5 + 135 = 152.5 and top = 16 + 225 = 241.
				Assert.Equal(17.5f + 45 * 3, last.Left, 3);
				Assert.Equal(16f + 45 * 5, last.Top, 3);
				Assert.Equal(40f, last.Width, 3);
				Assert.Equal(6f, last.MarginLeftRight, 3);
			}
		}

		[Fact]
		public void TemplateStepListsTheTemplatesAgainAfterBack()
		{
			Common.TemplateDirectory = Directory.CreateDirectory(Ui.NewFolder()).FullName;
			File.Copy(Path.Combine(Ui.ProgramDir, "Template", "A4-2x6.plt"), Path.Combine(Common.TemplateDirectory, "A4-2x6.plt"));
			using (Form host = new Form())
			{
				TemplateSelectWizard step = new TemplateSelectWizard();
				host.Controls.Add(step);
				host.Show();
				step.ReLoad();
				Ui.Click(step, "btnBack");
				// A single item after the second load shows that reloading replaces the list
				// rather than adding to it.
				step.ReLoad();
				Assert.Single(Ui.Find<ListBox>(step, "lstTemplateList").Items);
			}
		}

		[Fact]
		public void IniFileFollowsThePrivateProfileRules()
		{
			string file = Path.Combine(Directory.CreateDirectory(Ui.NewFolder()).FullName, "rules.ini");
			File.WriteAllText(file, "; comment\n[Other]\nName=wrong\n[ Catalog ]\n;Name=commented\n  name  =  \"  Quoted value \"  \nCount = 42mm\nMinus=-5\nEmpty=\n");

			// Section and key match regardless of case and padding, and only the outer quotes are
			// stripped, so inner spaces survive.
			Assert.Equal("  Quoted value ", IniFile.GetString("catalog", "NAME", "default", file));
			Assert.Equal("default", IniFile.GetString("Catalog", "Missing", "default", file));
			Assert.Equal("default", IniFile.GetString("Missing", "Name", "default", file));
			Assert.Equal("default", IniFile.GetString("Catalog", "Name", "default", file + ".none"));
			Assert.Equal("", IniFile.GetString("Catalog", "Empty", "default", file));
			Assert.Equal(42, IniFile.GetInt("Catalog", "Count", 7, file));
			// "42mm" gives 42 from its leading digits, while "-5" gives 0, not the default 7.
			Assert.Equal(0, IniFile.GetInt("Catalog", "Minus", 7, file));
			Assert.Equal(7, IniFile.GetInt("Catalog", "Missing", 7, file));

			File.WriteAllText(file, "[Long]\nValue=" + new string('x', 300) + "\n");
			// A 300-character value comes back cut to 254 characters.
			Assert.Equal(new string('x', 254), IniFile.GetString("Long", "Value", "", file));
		}
	}
}
