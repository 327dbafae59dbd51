using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class MenuTests
	{
		public MenuTests()
		{
			Common.TemplateDirectory = Path.Combine(Path.GetTempPath(), "PattoLabelTests", "Template");
		}

		[Fact]
		public void MainMenuShowsItsVersion()
		{
			using (MainManuForm menu = new MainManuForm())
			{
				menu.Show();
				Ui.Pump();
				string version = typeof(MainManuForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
				Assert.Equal("Version " + version, Ui.Find<Label>(menu, "lblVersion").Text);
				Assert.True(Directory.Exists(Common.TemplateDirectory));
			}
		}

		[Theory]
		[InlineData(MenuFlowModeStyle.New)]
		[InlineData(MenuFlowModeStyle.ImportNew)]
		public void NewFlowsStartAtTheTemplateStep(MenuFlowModeStyle mode)
		{
			using (WizardForm wizard = new WizardForm())
			{
				wizard.MenuFlowMode = mode;
				wizard.Show();
				Ui.Pump();
				WizardBase shown = wizard.Controls.OfType<WizardBase>().Single(w => w.Visible);
				Assert.IsType<TemplateSelectWizard>(shown);
				Assert.False(shown.BackButtonVisible);
			}
		}
	}
}
