// Managed half of the stand-in for user32.dll's SendMessage (see user32.c): answers EM_FORMATRANGE
// for a RichTextBox by drawing what Mono's own RichTextBox shows into the caller's DC, and
// EM_SETRECT by placing the box on the given rectangle. Windows' RichEdit is not rebuilt.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace User32StandIn
{
	public static class RichEditStandIn
	{
		[StructLayout(LayoutKind.Sequential)]
		private struct RECT
		{
			public int Left, Top, Right, Bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct FORMATRANGE
		{
			public IntPtr hdc, hdcTarget;
			public RECT rc, rcPage;
			public int cpMin, cpMax;
		}

		private const float TwipsPerInch = 1440f;

		// Under Mono an HDC from Graphics.GetHdc is the libgdiplus graphics itself, marked busy.
		[DllImport("gdiplus")]
		private static extern int GdipReleaseDC(IntPtr graphics, IntPtr hdc);

		[DllImport("gdiplus")]
		private static extern int GdipGetDC(IntPtr graphics, out IntPtr hdc);

		/// <summary>Where a box's client area stood before SetRect first moved it, and where it put it.</summary>
		private class Place
		{
			public Point Origin;
			public Rectangle Bounds;
		}

		private static readonly ConditionalWeakTable<Control, Place> Places = new ConditionalWeakTable<Control, Place>();

		/// <summary>
		/// Lays the box's text out inside the RECT at lParam (client coordinates), as RichEdit's
		/// formatting rectangle does: the box is moved onto it, its text area as wide as the
		/// rectangle, and brought in front of what lies over it, so a click inside reaches it.
		/// The rectangle stays as set when the form scales the box later.
		/// </summary>
		public static int SetRect(IntPtr hWnd, IntPtr lParam)
		{
			RichTextBox box = Control.FromHandle(hWnd) as RichTextBox;
			if (box == null || lParam == IntPtr.Zero) return 0;
			RECT rc = (RECT)Marshal.PtrToStructure(lParam, typeof(RECT));
			Place place;
			if (!Places.TryGetValue(box, out place))
			{
				place = new Place { Origin = box.Location };
				Places.Add(box, place);
				box.Resize += (sender, e) => { if (box.Bounds != place.Bounds) box.Bounds = place.Bounds; };
			}
			int bar = box.ScrollBars == RichTextBoxScrollBars.ForcedVertical || box.ScrollBars == RichTextBoxScrollBars.ForcedBoth ? SystemInformation.VerticalScrollBarWidth : 0;
			place.Bounds = new Rectangle(place.Origin.X + rc.Left, place.Origin.Y + rc.Top, rc.Right - rc.Left + bar, rc.Bottom - rc.Top);
			box.Dock = DockStyle.None;
			box.Bounds = place.Bounds;
			box.BringToFront();
			return 0;
		}

		/// <summary>
		/// Draws the control into FORMATRANGE.hdc at rc (twips) and returns the index of the first
		/// character below rc, or the text length when all of it fits.
		/// </summary>
		public static int FormatRange(IntPtr hWnd, IntPtr lParam)
		{
			RichTextBox box = Control.FromHandle(hWnd) as RichTextBox;
			if (box == null || lParam == IntPtr.Zero) return 0;
			FORMATRANGE range = (FORMATRANGE)Marshal.PtrToStructure(lParam, typeof(FORMATRANGE));
			float boxDpiX, boxDpiY;
			using (Graphics g = box.CreateGraphics())
			{
				boxDpiX = g.DpiX;
				boxDpiY = g.DpiY;
			}
			Size size = box.ClientSize;
			if (size.Width > 0 && size.Height > 0)
			{
				using (Bitmap shot = new Bitmap(size.Width, size.Height))
				{
					box.DrawToBitmap(shot, new Rectangle(Point.Empty, size));
					GdipReleaseDC(range.hdc, range.hdc);
					try
					{
						Graphics dc = (Graphics)Activator.CreateInstance(typeof(Graphics), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { range.hdc }, null);
						GC.SuppressFinalize(dc);
						GraphicsState state = dc.Save();
						dc.PageUnit = GraphicsUnit.Pixel;
						dc.PageScale = 1;
						RectangleF rc = RectangleF.FromLTRB(range.rc.Left * dc.DpiX / TwipsPerInch, range.rc.Top * dc.DpiY / TwipsPerInch,
							range.rc.Right * dc.DpiX / TwipsPerInch, range.rc.Bottom * dc.DpiY / TwipsPerInch);
						dc.SetClip(rc, CombineMode.Intersect);
						dc.DrawImage(shot, new RectangleF(rc.X, rc.Y, shot.Width * dc.DpiX / boxDpiX, shot.Height * dc.DpiY / boxDpiY));
						dc.Restore(state);
					}
					finally
					{
						IntPtr hdc;
						GdipGetDC(range.hdc, out hdc);
					}
				}
			}
			int bottom = (int)((range.rc.Bottom - range.rc.Top) * boxDpiY / TwipsPerInch);
			for (int i = 0; i < box.TextLength; i++)
			{
				if (box.GetPositionFromCharIndex(i).Y >= bottom) return i;
			}
			return box.TextLength;
		}
	}
}
