using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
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
		public void NewFlowsStartAtTheTemplateStepAndClose(MenuFlowModeStyle mode)
		{
			List<Exception> errors = new List<Exception>();
			ThreadExceptionEventHandler handler = (s, e) => errors.Add(e.Exception);
			Application.ThreadException += handler;
			using (WizardForm wizard = new WizardForm())
			{
				wizard.MenuFlowMode = mode;
				WizardBase shown = null;
				bool backVisible = true;
				// Shown as the menu shows it; closing validates every step's controls under Mono.
				Ui.Answer(dialog =>
				{
					shown = dialog.Controls.OfType<WizardBase>().Single(w => w.Visible);
					backVisible = shown.BackButtonVisible;
					dialog.Close();
				});
				wizard.ShowDialog();
				Application.ThreadException -= handler;
				Assert.IsType<TemplateSelectWizard>(shown);
				Assert.False(backVisible);
				Assert.Empty(errors);
			}
		}
	}
}
