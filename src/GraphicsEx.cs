/*
 * Wraps a Graphics used for drawing sheets: image, fill and rectangle calls pass straight through,
 * and DrawRoundRectangle adds an outline with rounded corners. The wrapper keeps the caller's
 * Graphics and never disposes it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	/// <summary>
	/// シートの描画に使う Graphics のラッパーです。角の丸い枠を描く機能を追加します。
	/// </summary>
	public class GraphicsEx
	{
		private Graphics _graphics;

		public GraphicsEx(Graphics graphics)
		{
			_graphics = graphics;
		}

		/// <summary>
		/// ラップしている Graphics
		/// </summary>
		public Graphics Graphics
		{
			get { return _graphics; }
		}

		/// <summary>
		/// ラップしている Graphics の単位
		/// </summary>
		public GraphicsUnit PageUnit
		{
			set { _graphics.PageUnit = value; }
		}

		public void DrawImage(Image image, RectangleF rect)
		{
			_graphics.DrawImage(image, rect);
		}

		public void FillRectangle(Brush brush, RectangleF rect)
		{
			_graphics.FillRectangle(brush, rect);
		}

		public void DrawRectangle(Pen pen, float x, float y, float width, float height)
		{
			_graphics.DrawRectangle(pen, x, y, width, height);
		}

		/// <summary>
		/// 角を半径 radius で丸めた四角形を描きます。
		/// </summary>
		public void DrawRoundRectangle(Pen pen, float x, float y, float width, float height, float radius)
		{
			float diameter = radius * 2;
			using(GraphicsPath path = new GraphicsPath())
			{
				// Four quarter arcs, each in a square of side 2 × radius at one corner, run
				// clockwise from the top-left, and the path's lines between them form the sides;
				// for x = 0, width = 100, radius = 10 the top-right arc's square starts at x = 80.
				path.AddArc(x, y, diameter, diameter, 180, 90);
				path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
				path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
				path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
				path.CloseFigure();
				_graphics.DrawPath(pen, path);
			}
		}
	}
}
