/*
 * Exercises the sheet editing step on a host form: copying, cutting, pasting and deleting labels
 * with undo, copying and deleting sheets, refusing to go on past an overflowing label, editing a
 * double-clicked label in a dialog, and the outlines drawn for square and round templates. Each
 * dialog is answered by a callback handed to Ui.Answer before the click that opens it. Holds
 * checks a label's plain text for a word.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class SheetEditTests
	{
		static bool Holds(LabelData label, string text)
		{
			return Ui.TextOf(label).Contains(text);
		}

		static SheetEditWizard ShowSheetStep(Form host, PattoLabelData data)
		{
			SheetEditWizard wizard = new SheetEditWizard { PattoLabelData = data };
			host.Controls.Add(wizard);
			host.Show();
			wizard.ReLoad();
			Ui.Pump();
			return wizard;
		}

		[Fact]
		public void SheetStepEditsSheetsAndLabelsWithUndo()
		{
			PattoLabelData data = new PattoLabelData(Ui.Template("A4-2x6.plt"));
			data.SheetDatas[0].LabelDatas[0].Rtf = Ui.Rtf("First");
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				SheetEditWizard wizard = ShowSheetStep(host, data);
				SheetData sheet = data.SheetDatas[0];

				sheet.LabelSelectedIndex = 0;
				Ui.Click(wizard, "btnCopyLabel");
				sheet.LabelSelectedIndex = 1;
				Ui.Click(wizard, "btnPasteLabel");
				Assert.True(Holds(sheet.LabelDatas[1], "First"));

				Ui.Click(wizard, "btnCutLabel");
				Assert.True(sheet.LabelDatas[1].IsEmpty());
				sheet.LabelSelectedIndex = 2;
				Ui.Click(wizard, "btnPasteLabel");
				Assert.True(Holds(sheet.LabelDatas[2], "First"));
				Ui.Click(wizard, "btnDeleteLabel");
				Assert.True(sheet.LabelDatas[2].IsEmpty());

				// Undo brings back the data as it was before the delete.
				Ui.Click(wizard, "btnUnDo");
				// After undo the data is read back from the wizard instead of through the earlier
				// reference; the sheet count after the second undo is read the same way.
				data = wizard.PattoLabelData;
				Assert.True(Holds(data.SheetDatas[0].LabelDatas[2], "First"));

				// A copy of the current sheet, then a blank one from the template, each after the current one.
				Ui.Answer(Ui.Press("OK"));
				Ui.Click(wizard, "btnCopySheet");
				Ui.Answer(dialog => { Ui.Find<RadioButton>(dialog, "optNew").Checked = true; Ui.Press("OK")(dialog); });
				Ui.Click(wizard, "btnCopySheet");
				Assert.Equal(3, data.SheetDatas.Count);
				Assert.True(Holds(data.SheetDatas[1].LabelDatas[2], "First"));
				Assert.True(data.SheetDatas[2].LabelDatas.Cast<LabelData>().All(l => l.IsEmpty()));
				Assert.Equal("3/3", Ui.Find<Label>(wizard, "lblPage").Text);

				// Deleting the current third sheet leaves two, and the page label follows to 2/2.
				Ui.Click(wizard, "btnDeleteSheet");
				Assert.Equal(2, data.SheetDatas.Count);
				Assert.Equal("2/2", Ui.Find<Label>(wizard, "lblPage").Text);
				Ui.Click(wizard, "btnUnDo");
				Assert.Equal(3, wizard.PattoLabelData.SheetDatas.Count);
			}
		}

		[Fact]
		public void SheetStepRefusesToGoOnWithAnOverflowingLabel()
		{
			PattoLabelData data = new PattoLabelData(Ui.Template("A4-2x6.plt"));
			// Twenty paragraphs, 0 to 19, are more than label 5 can hold.
			data.SheetDatas[0].LabelDatas[5].Rtf = Ui.Rtf(string.Join("\\par ", Enumerable.Range(0, 20)));
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				SheetEditWizard wizard = ShowSheetStep(host, data);
				bool next = false;
				wizard.NextButtonClick += (s, e) => next = true;
				Ui.Messages.Clear();
				Ui.Answer(Ui.Press("OK"));
				Ui.Click(wizard, "btnNext");
				Assert.False(next);
				Assert.StartsWith("データがはみ出しているラベルがあります。", Ui.Messages.Single());

				// Once the text is shortened, the same click goes on to the next step.
				data.SheetDatas[0].LabelDatas[5].Rtf = Ui.Rtf("short");
				Ui.Click(wizard, "btnNext");
				Assert.True(next);
			}
		}

		[Theory]
		[InlineData("OK", true)]
		[InlineData("キャンセル", false)]
		public void DoubleClickedLabelIsEditedInLabelEditForm(string button, bool edited)
		{
			PattoLabelData data = new PattoLabelData(Ui.Template("A4-2x6.plt"));
			data.SheetDatas[0].LabelDatas[4].Rtf = Ui.Rtf("Before");
			using (Form host = new Form { ClientSize = new Size(840, 690) })
			{
				SheetEditWizard wizard = ShowSheetStep(host, data);
				SheetControl sheetControl = Ui.Find<SheetControl>(wizard, "ctrlSheet");
				LabelData label = data.SheetDatas[0].LabelDatas[4];
				Ui.Answer(dialog =>
				{
					Assert.IsType<LabelEditForm>(dialog);
					Ui.Find<CustomRichTextBox>(dialog, "rtbLabelText").Text = "After";
					Ui.Press(button)(dialog);
				});
				// OnLabelDoubleClick is invoked by reflection with label 4, as a double-click on
				// that label would.
				typeof(SheetControl).GetMethod("OnLabelDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(sheetControl, new object[] { new SheetControl.LabelEventArgs(label) });
				// OK keeps the edited text and キャンセル keeps the old text, so exactly one of the two
				// words is found.
				Assert.Equal(edited, Holds(label, "After"));
				Assert.Equal(!edited, Holds(label, "Before"));
			}
		}

		[Theory]
		[InlineData("A4-2x6.plt", true)]
		[InlineData("A4-Round24.plt", false)]
		public void SheetOutlinesAreDrawnWhereTheLabelsAre(string template, bool square)
		{
			SheetData sheet = Ui.Template(template);
			using (Bitmap bitmap = new Bitmap(800, 1130))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					sheet.DrawSheet(g, 1f);
				}
				LabelData label = sheet.LabelDatas[sheet.LabelCols + 1];
				Point corner = Point.Round(new PointF(Unit.MillimeterToPixel(label.Left), Unit.MillimeterToPixel(label.Top)));
				Point edge = Point.Round(new PointF(Unit.MillimeterToPixel(label.Left + label.Width / 2), Unit.MillimeterToPixel(label.Top)));
				// The middle of the label's top edge must be dark for both templates. The corner
				// is dark only for the square one, because a round outline does not reach the
				// corner of its bounds.
				Assert.True(bitmap.GetPixel(edge.X, edge.Y).GetBrightness() < 0.5f);
				Assert.Equal(square, bitmap.GetPixel(corner.X, corner.Y).GetBrightness() < 0.5f);
			}
		}
	}
}
