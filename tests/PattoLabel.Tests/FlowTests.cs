/*
 * Walks whole wizard flows in a shown WizardForm: template, layout, import and sheet steps. The
 * template directory points at a fresh folder that holds only the 12-label template. Helpers find
 * the one visible step, read a label's text back through a RichTextBox, click toolbar buttons
 * through ToolBar's protected OnButtonClick, and send Ctrl key presses through Mono's X11 keyboard
 * state. The tests check that typed Japanese text and its formatting survive a trip to the sheet
 * and back, that copy, cut and paste leave text unchanged, and that CSV rows and headers are
 * merged into labels.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class FlowTests
	{
		/// <summary>A wizard in this flow on its template step, with the 12-label template to choose.</summary>
		static WizardForm StartAtTheTemplateStep(MenuFlowModeStyle mode)
		{
			// With only A4-2x6.plt in this folder, index 0 in the template list below is that
			// template.
			Common.TemplateDirectory = Directory.CreateDirectory(Ui.NewFolder()).FullName;
			File.Copy(Path.Combine(Ui.ProgramDir, "Template", "A4-2x6.plt"), Path.Combine(Common.TemplateDirectory, "A4-2x6.plt"));
			WizardForm wizard = new WizardForm { MenuFlowMode = mode };
			wizard.Show();
			Ui.Pump();
			Ui.Find<ListBox>(wizard, "lstTemplateList").SelectedIndex = 0;
			return wizard;
		}

		static T Shown<T>(WizardForm wizard) where T : WizardBase
		{
			// Single throws unless exactly one step is visible, so every call also checks that no
			// two steps are shown together.
			return (T)wizard.Controls.OfType<WizardBase>().Single(w => w.Visible);
		}

		/// <summary>The text of a label exactly as a RichTextBox reads its RTF.</summary>
		static string Text(LabelData label)
		{
			using (RichTextBox box = new RichTextBox { Rtf = label.Rtf })
			{
				return box.Text;
			}
		}

		/// <summary>A click on a button of the label editor's toolbar.</summary>
		static void ClickToolBar(LayoutEditWizard layout, string button)
		{
			ToolBar toolbar = Ui.Find<ToolBar>(layout, "tbrMain");
			// OnButtonClick is protected, so it is invoked by reflection with the named button,
			// raising ButtonClick as a real click would.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(toolbar, new object[] { new ToolBarButtonClickEventArgs(toolbar.Buttons[button]) });
		}

		/// <summary>Ctrl and a key pressed in the box, as Mono's X11 keyboard hands them on.</summary>
		static void PressCtrl(Control box, Keys key)
		{
			// The control key is marked pressed (0x80) in the X11 driver's key table while a
			// WM_KEYDOWN (0x100) goes straight to WndProc, so the box sees Ctrl as held. The
			// finally block clears it again so later tests see it released.
			object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			byte[] keys = Ui.Field<byte[]>(keyboard, "key_state_table");
			keys[(int)Keys.ControlKey] = 0x80;
			try
			{
				typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { Message.Create(box.Handle, 0x100, (IntPtr)key, IntPtr.Zero) });
			}
			finally
			{
				keys[(int)Keys.ControlKey] = 0;
			}
		}

		[Fact]
		public void NewFlowCarriesTheTypedJapaneseLabelAndItsAlignmentToTheSheetAndBack()
		{
			using (WizardForm wizard = StartAtTheTemplateStep(MenuFlowModeStyle.New))
			{
				Ui.Click(Shown<TemplateSelectWizard>(wizard), "btnNext");
				LayoutEditWizard layout = Shown<LayoutEditWizard>(wizard);
				// Keys go to the focused control: the label's text box on the shown step.
				Control focused = wizard;
				while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null) focused = ((ContainerControl)focused).ActiveControl;
				CustomRichTextBox editor = Ui.Find<CustomRichTextBox>(layout, "rtbLabelText");
				Assert.Same(editor, focused);
				// The text mixes Japanese, a first line long enough to wrap, a newline, a yen sign
				// and an address. The round trip therefore covers wrapping, non-ASCII text and
				// bolding part of a line.
				const string typed = "こんにちは 東京1, a first line long enough to wrap in the label\n¥100 Label info@example-company.co.jp";
				editor.SelectedText = typed;
				// The caret moves onto the wrapped part of the first line.
				editor.Select(typed.IndexOf("label"), 0);
				typeof(RichTextBox).GetMethod("OnSelectionChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { EventArgs.Empty });
				editor.Select(0, 0);
				// Right alignment goes to the first paragraph at index 0, and center alignment to
				// the second, where Label starts; the sheet checks below expect exactly these.
				ClickToolBar(layout, "tbbAlignmentRight");
				editor.Select(typed.IndexOf("Label"), 0);
				ClickToolBar(layout, "tbbAlignmentCenter");
				// Ctrl+B on the last words; the address is wider than an unsized text box.
				editor.Select(typed.IndexOf("Label"), typed.Length - typed.IndexOf("Label"));
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { new KeyEventArgs(Keys.Control | Keys.B) });
				Assert.Equal(typed, editor.Text);

				// Three passes to the sheet and back check that returning to the same layout step
				// leaves the labels' text and formatting as they were.
				for (int pass = 0; pass < 3; pass++)
				{
					Ui.Click(layout, "btnNext");
					SheetEditWizard sheet = Shown<SheetEditWizard>(wizard);
					// Every label of the sheet gets the typed text. Label 11, the last of the 12,
					// is then read for its bold and alignment.
					Assert.All(sheet.PattoLabelData.SheetDatas[0].LabelDatas.Cast<LabelData>(), label => Assert.Equal(typed, Text(label)));
					using (RichTextBox box = new RichTextBox { Rtf = sheet.PattoLabelData.SheetDatas[0].LabelDatas[11].Rtf })
					{
						box.Select(typed.IndexOf("Label"), 1);
						Assert.True(box.SelectionFont.Bold);
						Assert.Equal(HorizontalAlignment.Center, box.SelectionAlignment);
						box.Select(typed.IndexOf("100"), 1);
						Assert.False(box.SelectionFont.Bold);
						box.Select(0, 0);
						Assert.Equal(HorizontalAlignment.Right, box.SelectionAlignment);
					}
					Ui.Click(sheet, "btnBack");
					Assert.Same(layout, Shown<LayoutEditWizard>(wizard));
				}
			}
		}

		[Fact]
		public void LabelEditorCopiesCutsAndPastesJapaneseTextUnchanged()
		{
			using (WizardForm wizard = StartAtTheTemplateStep(MenuFlowModeStyle.New))
			{
				Ui.Click(Shown<TemplateSelectWizard>(wizard), "btnNext");
				LayoutEditWizard layout = Shown<LayoutEditWizard>(wizard);
				LabelEditControl control = Ui.Find<LabelEditControl>(layout, "ctrlLabelEdit");
				CustomRichTextBox editor = Ui.Find<CustomRichTextBox>(layout, "rtbLabelText");
				editor.SelectedText = "山田 abc";

				// From the context menu: copy, paste over the selection, paste after it.
				editor.SelectAll();
				// Copy and then two pastes: the first replaces the whole selection with itself,
				// and the second adds a copy after it, so the text ends up doubled.
				Ui.Field<MenuItem>(control, "menuCopy").PerformClick();
				Ui.Field<MenuItem>(control, "menuPaste").PerformClick();
				Ui.Field<MenuItem>(control, "menuPaste").PerformClick();
				Assert.Equal("山田 abc山田 abc", editor.Text);

				editor.SelectAll();
				// Ctrl+X empties the box, and Ctrl+V brings back the whole doubled text from the
				// clipboard.
				PressCtrl(editor, Keys.X);
				Assert.Equal("", editor.Text);
				PressCtrl(editor, Keys.V);
				Assert.Equal("山田 abc山田 abc", editor.Text);
			}
		}

		[Fact]
		public void ImportNewFlowMergesEachTickedRowIntoItsLabel()
		{
			using (WizardForm wizard = StartAtTheTemplateStep(MenuFlowModeStyle.ImportNew))
			{
				Ui.Answer(Ui.File(Path.Combine(Ui.DataDir, "people.csv")));
				Ui.Click(Shown<TemplateSelectWizard>(wizard), "btnNext");
				Ui.Click(Shown<DataImportWizard>(wizard), "btnNext");
				DataImportAssignWizard assign = Shown<DataImportAssignWizard>(wizard);
				ListBox columns = Ui.Find<ListBox>(assign, "lstAssignColumnSrc");
				// Name and then phone are assigned, so each label holds the two joined with no
				// separator, for example 山田03-1111. The fourth label stays blank because the CSV
				// has three rows.
				foreach (string caption in new[] { "名前 (A列)", "電話 (C列)" })
				{
					columns.SelectedItem = columns.Items.Cast<ImportColumnData>().Single(c => c.Caption == caption);
					Ui.Click(assign, "btnAddAssign");
				}
				Ui.Click(assign, "btnNext");
				Ui.Click(Shown<LayoutEditWizard>(wizard), "btnNext");

				LabelDataCollection labels = Shown<SheetEditWizard>(wizard).PattoLabelData.SheetDatas[0].LabelDatas;
				Assert.Equal(new[] { "山田03-1111", "佐藤06-2222", "鈴木052-333", "" }, labels.Cast<LabelData>().Take(4).Select(Text));
			}
		}

		[Fact]
		public void ImportFlowStepsActOnTheImportMode()
		{
			// A saved layout whose merge field is the data's second column, as the program saves it.
			PattoLabelData saved = new PattoLabelData(Ui.Template("A4-2x6.plt"));
			// Column index 1 is the second column, B; the merge field in ImportRtf repeats its
			// caption between << and >>.
			saved.ImportColumnDatas.Add(new ImportColumnData(1, "住所 (B列)"));
			saved.ImportRtf = "{\\rtf1\\ansi{\\fonttbl{\\f0 DejaVu Sans;}}\\f0\\fs20 <<\\u20303?\\u25152? (B\\u21015?)>>}";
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
				// The file dialog is answered with the saved layout, which loads as a single page,
				// 1/1.
				Assert.Equal("1/1", Ui.Find<Label>(select, "lblPage").Text);

				// The same data, with a line break in the merged column's header.
				string csv = Path.Combine(Path.GetDirectoryName(pld), "people.csv");
				Encoding shiftJis = Encoding.GetEncoding("Shift-JIS");
				// The same rows are rewritten in Shift-JIS, with the address header quoted and
				// split over two lines.
				File.WriteAllText(csv, File.ReadAllText(Path.Combine(Ui.DataDir, "people.csv"), shiftJis).Replace("名前,住所,", "名前,\"住所" + Environment.NewLine + "(自宅)\","), shiftJis);
				Ui.Answer(Ui.File(csv));
				Ui.Click(select, "btnNext");
				DataImportWizard import = wizard.Controls.OfType<DataImportWizard>().Single();
				Assert.True(import.Visible);

				Ui.Click(import, "btnNext");
				DataImportAssignWizard assign = wizard.Controls.OfType<DataImportAssignWizard>().Single();
				Assert.True(assign.Visible);
				// The saved assignment to column B carries over under the new header, with its
				// line break dropped, while columns A and C are left to assign.
				Assert.Equal(new[] { "住所(自宅) (B列)" }, Ui.Find<ListBox>(assign, "lstAssignColumnDest").Items.Cast<ImportColumnData>().Select(c => c.Caption));
				Assert.Equal(new[] { "名前 (A列)", "電話 (C列)" }, Ui.Find<ListBox>(assign, "lstAssignColumnSrc").Items.Cast<ImportColumnData>().Select(c => c.Caption));

				Ui.Click(assign, "btnNext");
				LayoutEditWizard layout = wizard.Controls.OfType<LayoutEditWizard>().Single();
				Assert.True(layout.Visible);
				Assert.False(Ui.Find<Panel>(layout, "pnlApply").Visible);
				Assert.Equal("<<住所(自宅) (B列)>>", Ui.Find<CustomRichTextBox>(layout, "rtbLabelText").Text.TrimEnd());

				Ui.Click(layout, "btnNext");
				LabelDataCollection labels = Shown<SheetEditWizard>(wizard).PattoLabelData.SheetDatas[0].LabelDatas;
				// Merged values are the CSV fields after unquoting, with a comma, quotes and a
				// line break each kept inside a single field.
				Assert.Equal(new[] { "東京都,千代田区", "大阪\"本店\"", "名古屋\n中区", "" }, labels.Cast<LabelData>().Take(4).Select(Text));
			}
		}
	}
}
