/*
 * Opens the main menu form with the template folder set to a fresh path that does not exist yet,
 * then checks what the menu shows and how the New and ImportNew buttons hand off to the wizard
 * dialog. Each dialog is handled by a callback given to Ui.Answer before the button is clicked;
 * the callback inspects the visible step and then closes or answers the dialog. The menu must
 * still be visible afterwards.
 */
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
			// Not made yet: the menu's load makes it, as on the program's first start.
			Common.TemplateDirectory = Path.Combine(Ui.NewFolder(), "Template");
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
		[InlineData("btnNew")]
		[InlineData("btnImportNew")]
		public void NewFlowsStartAtTheTemplateStepAndClose(string button)
		{
			// Exceptions raised on the UI thread while the wizard opens and closes are collected
			// rather than lost. The handler is removed before the asserts.
			List<Exception> errors = new List<Exception>();
			ThreadExceptionEventHandler handler = (s, e) => errors.Add(e.Exception);
			Application.ThreadException += handler;
			using (MainManuForm menu = new MainManuForm())
			{
				menu.Show();
				Ui.Pump();
				WizardBase shown = null;
				bool backVisible = true;
				// Closing validates every step's controls under Mono.
				Ui.Answer(dialog =>
				{
					shown = dialog.Controls.OfType<WizardBase>().Single(w => w.Visible);
					backVisible = shown.BackButtonVisible;
					dialog.Close();
				});
				Ui.Click(menu, button);
				Application.ThreadException -= handler;
				Assert.IsType<TemplateSelectWizard>(shown);
				Assert.False(backVisible);
				Assert.Empty(errors);
				Assert.True(menu.Visible);
			}
		}

		[Fact]
		public void MainMenuButtonAsksBeforeLeavingTheWizard()
		{
			using (MainManuForm menu = new MainManuForm())
			{
				menu.Show();
				Ui.Pump();
				bool stayed = false;
				Ui.Messages.Clear();
				Ui.Answer(wizard =>
				{
					WizardBase step = wizard.Controls.OfType<WizardBase>().Single(w => w.Visible);
					Ui.Answer(Ui.Press("No"));
					Ui.Click(step, "btnMainMenu");
					stayed = wizard.Visible && step.Visible;
					Ui.Answer(Ui.Press("Yes"));
					Ui.Click(step, "btnMainMenu");
				});
				Ui.Click(menu, "btnNew");
				Assert.True(stayed);
				// The confirmation is shown once for No and once for Yes, so the same text appears
				// twice.
				Assert.Equal(new[] { "作業途中ですが、メインメニューに戻ってもよろしいですか？", "作業途中ですが、メインメニューに戻ってもよろしいですか？" }, Ui.Messages);
				Assert.True(menu.Visible);
			}
		}
	}
}
