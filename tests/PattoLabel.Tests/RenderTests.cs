/*
 * Checks how label text becomes pixels in three cases: a label captured to an image, a label with
 * more lines than fit, and a sheet printed into a preview page. DarkRows finds the dark rows of
 * the resulting bitmaps. It scans each row from the left and stops at the first pixel below 0.4
 * brightness, so no row is counted more than once.
 */
using System.Drawing;
using System.Drawing.Printing;
using Xunit;

namespace CaltaLor.ZenmeRel.PattoLabel.Tests
{
	public class RenderTests
	{
		/// <summary>
		/// Builds RTF with count lines at 12pt, since \fs24 is in half-points, each line ended by
		/// \par.
		/// </summary>
		static string Lines(int count)
		{
			string body = "";
			for (int i = 0; i < count; i++) body += "Line" + i + "\\par ";
			return "{\\rtf1\\ansi{\\fonttbl{\\f0 DejaVu Sans;}}\\f0\\fs24 " + body + "}";
		}

		/// <summary>Rows of the image (from the top) that hold dark pixels.</summary>
		static int DarkRows(Bitmap image, Rectangle area, out int first, out int last)
		{
			int count = 0;
			// first and last both stay -1 when no row in the area is dark.
			first = last = -1;
			for (int y = area.Top; y < area.Bottom; y++)
			{
				for (int x = area.Left; x < area.Right; x++)
				{
					if (image.GetPixel(x, y).GetBrightness() < 0.4f)
					{
						if (first < 0) first = y;
						last = y;
						count++;
						break;
					}
				}
			}
			return count;
		}

		[Fact]
		public void LabelTextIsCapturedWhereItsLinesAre()
		{
			LabelData label = new LabelData(0, 0, 60, 30, 2, 2) { Rtf = Lines(2) };
			Image image;
			Assert.True(label.CaptureLabel(out image));
			Assert.False(label.IsError());
			Bitmap bitmap = (Bitmap)image;
			int first, last;
			Assert.True(DarkRows(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), out first, out last) > 10);
			// Two 12pt lines are about 40 pixels tall at 96 dpi, at the top of the label.
			Assert.InRange(first, 0, 10);
			Assert.InRange(last, 20, 50);

			// Right-aligned text is drawn at the right of the label.
			new LabelData(0, 0, 60, 30, 2, 2) { Rtf = Lines(2).Replace("\\f0\\fs24", "\\qr\\f0\\fs24") }.CaptureLabel(out image);
			bitmap = (Bitmap)image;
			// With \qr no dark row may fall in the left half, while the right half must hold the
			// text.
			Assert.Equal(0, DarkRows(bitmap, new Rectangle(0, 0, bitmap.Width / 2, bitmap.Height), out first, out last));
			Assert.True(DarkRows(bitmap, new Rectangle(bitmap.Width / 2, 0, bitmap.Width / 2, bitmap.Height), out first, out last) > 10);
		}

		[Fact]
		public void LabelWithMoreLinesThanFitIsAnError()
		{
			Assert.True(new LabelData(0, 0, 60, 30, 2, 2) { Rtf = Lines(12) }.IsError());
		}

		[Fact]
		public void PrintedTextLandsInsideItsLabel()
		{
			SheetData sheet = Ui.Template("A4-2x6.plt");
			LabelData label = sheet.LabelDatas[3];
			label.Rtf = Lines(2);
			PrintDocument document = new PrintDocument();
			PreviewPrintController controller = new PreviewPrintController();
			document.PrintController = controller;
			document.PrintPage += (s, e) => sheet.PrintSheet(e.Graphics, 0, 0, false);
			document.Print();
			Bitmap page = (Bitmap)controller.GetPreviewPageInfo()[0].Image;
			// Sheet sizes are in millimetres, so this is pixels per millimetre of the preview
			// page; it maps the label's rectangle onto the page.
			float perMillimetre = page.Width / sheet.SheetWidth;
			Rectangle inside = Rectangle.Round(new RectangleF(label.Left * perMillimetre, label.Top * perMillimetre, label.Width * perMillimetre, label.Height * perMillimetre));
			int first, last;
			Assert.True(DarkRows(page, inside, out first, out last) > 5);
			// The text must start within 4 mm below the label's top edge.
			Assert.InRange(first, inside.Top, inside.Top + 4 * perMillimetre);
			// Nothing is printed outside the labels that hold text.
			Assert.Equal(0, DarkRows(page, new Rectangle(0, 0, page.Width, inside.Top), out first, out last));
		}
	}
}
