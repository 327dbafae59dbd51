/*
 * Puts the print preview step on a host form with two sheets of numbered labels, then checks
 * paging, zoom steps, shifting the start label, saving with a print offset, and printing. Printing
 * is expected to write a PDF into the PDF folder under the user's personal folder. After the form
 * is closed the test polls for that file and counts its page objects, expecting one per sheet.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class PrintPreviewTests
	{
		/// <summary>Two sheets of the 12-label template: L0 to L11 on the first, L12 to L21 on the second.</summary>
		static PattoLabelData TwoSheets()
		{
			PattoLabelData data = new PattoLabelData(Ui.Template("A4-2x6.plt"));
			data.SheetDatas.Add(data.TemplateSheetData.Copy());
			// i / 12 picks the sheet and i % 12 the label: i = 13 writes L13 into label 1 of sheet
			// 1. The loop stops at 21, so labels 10 and 11 of the second sheet stay empty.
			for (int i = 0; i < 22; i++) data.SheetDatas[i / 12].LabelDatas[i % 12].Rtf = Ui.Rtf("L" + i);
			return data;
		}

		static PrintPreviewWizard ShowPreviewStep(Form host, PattoLabelData data)
		{
			// Shown and reloaded at once, as WizardFlowManager.Next does, before the preview paints.
			PrintPreviewWizard wizard = new PrintPreviewWizard { PattoLabelData = data, Visible = false };
			host.Controls.Add(wizard);
			host.Show();
			wizard.Show();
			wizard.ReLoad();
			return wizard;
		}

		[Fact]
		public void PreviewPagesZoomsAndShiftsTheStartPosition()
		{
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				PrintPreviewWizard wizard = ShowPreviewStep(host, TwoSheets());
				PrintDocument document = Ui.Field<PrintDocument>(wizard, "printPreviewDocument");
				// Paper sizes are in hundredths of an inch, so 827 by 1169 is A4.
				Assert.Equal(827, document.DefaultPageSettings.PaperSize.Width);
				Assert.Equal(1169, document.DefaultPageSettings.PaperSize.Height);
				Label page = Ui.Find<Label>(wizard, "lblPage");
				Assert.Equal("1/2", page.Text);
				Ui.Click(wizard, "btnNextPage");
				Assert.Equal("2/2", page.Text);
				PrintPreviewControl preview = Ui.Find<PrintPreviewControl>(wizard, "printPreviewControl");
				// StartPage is zero-based, so the second page is 1 while the label reads 2/2.
				Assert.Equal(1, preview.StartPage);

				// The sheet fits the control at first; the buttons go through the zoom steps.
				TextBox zoom = Ui.Find<TextBox>(wizard, "txtZoom");
				Assert.Equal((int)(preview.Zoom * 100) + "%", zoom.Text);
				// A zoom of 0.6 lies between steps. Up goes to the next step, 75%, then to 100%,
				// and two Downs come back to 50%.
				preview.Zoom = 0.6;
				Ui.Click(wizard, "btnZoomUp");
				Assert.Equal("75%", zoom.Text);
				Ui.Click(wizard, "btnZoomUp");
				Assert.Equal("100%", zoom.Text);
				Ui.Click(wizard, "btnZoomDown");
				Ui.Click(wizard, "btnZoomDown");
				Assert.Equal("50%", zoom.Text);

				// Starting at label 3 moves every text three places on; the last ones need a third sheet.
				Ui.Answer(dialog =>
				{
					// With the start at label 3, labels 0 to 2 of the first sheet stay blank and
					// L0 to L8 fill labels 3 to 11. L9 to L20 fill the second sheet, and L21
					// spills over into a third.
					Ui.Find<SheetControl>(dialog, "ctrlSheet").SheetData.LabelSelectedIndex = 3;
					Ui.Press("OK")(dialog);
				});
				Ui.Click(wizard, "btnStartPosition");
				PattoLabelData shifted = Ui.Field<PattoLabelData>(wizard, "_printPattoLabelData");
				Assert.Equal(3, shifted.SheetDatas.Count);
				Assert.Equal("", Ui.TextOf(shifted.SheetDatas[0].LabelDatas[2]));
				Assert.Equal("L0", Ui.TextOf(shifted.SheetDatas[0].LabelDatas[3]));
				Assert.Equal("L9", Ui.TextOf(shifted.SheetDatas[1].LabelDatas[0]));
				Assert.Equal("L21", Ui.TextOf(shifted.SheetDatas[2].LabelDatas[0]));
				Assert.Equal("2/3", page.Text);
				// The data that is saved keeps its own start.
				Assert.Equal("L0", Ui.TextOf(wizard.PattoLabelData.SheetDatas[0].LabelDatas[0]));
			}
		}

		[Fact]
		public void PreviewSavesWithTheOffsetsAndPrintsOnePdfPagePerSheet()
		{
			string pdfFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
			Directory.CreateDirectory(pdfFolder);
			// Only PDFs written after this moment, less one second, count as this test's output.
			DateTime start = DateTime.Now.AddSeconds(-1);
			string saved = Path.Combine(Directory.CreateDirectory(Ui.NewFolder()).FullName, "saved.pld");
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				PrintPreviewWizard wizard = ShowPreviewStep(host, TwoSheets());
				NumericUpDown left = Ui.Find<NumericUpDown>(wizard, "nudPrintPositionLeft");
				left.Value = 1.5m;
				// OnValidated is raised by hand, so the new left offset is taken in as if focus
				// had left the box.
				typeof(Control).GetMethod("OnValidated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(left, new object[] { EventArgs.Empty });

				Ui.Answer(Ui.File(saved));
				Ui.Click(wizard, "btnSaveAs");
				PattoLabelData reopened = new PattoLabelData(saved);
				Assert.Equal(2, reopened.SheetDatas.Count);
				Assert.Equal(1.5f, reopened.PrintPositionLeft);
				Assert.Equal("L21", Ui.TextOf(reopened.SheetDatas[1].LabelDatas[9]));

				Ui.Answer(Ui.Press("OK"), Ui.Press("OK"));
				Ui.Click(wizard, "btnPrint");
			}

			string pdf = null;
			// Polls up to 100 times at 200 ms, about 20 seconds, for a PDF written since start.
			for (int i = 0; i < 100 && pdf == null; i++)
			{
				Thread.Sleep(200);
				pdf = new DirectoryInfo(pdfFolder).GetFiles("*.pdf").Where(f => f.LastWriteTime > start).Select(f => f.FullName).FirstOrDefault();
			}
			Assert.NotNull(pdf);
			Thread.Sleep(500);
			string content = File.ReadAllText(pdf, System.Text.Encoding.GetEncoding("iso-8859-1"));
			// Page[^s] counts the /Type /Page objects but not the /Pages tree node.
			Assert.Equal(2, Regex.Matches(content, @"/Type\s*/Page[^s]").Count);
		}
	}
}
