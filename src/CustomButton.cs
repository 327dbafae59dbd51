/*
 * Draws a button by hand: background colour, optional background image, image, centred text, and a
 * half-transparent grey veil when disabled. Pressing and releasing the left button sets and clears
 * a flag that OnPaint reads to shift the image and text for a pressed look.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CaltaLor.ZenmeRel.PattoLabel
{
	public class CustomButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// Centres text both ways inside the rectangle passed to DrawString; owned here and freed
		/// in Dispose.
		/// </summary>
		StringFormat _stringFormat;
		/// <summary>
		/// True between a left-button press and its release; read only by OnPaint.
		/// </summary>
		bool _isMouseLeftButtonDown;

		public CustomButton()
		{
			// StringFormat の初期化
			_stringFormat = new StringFormat();
			_stringFormat.Alignment = StringAlignment.Center;		// 文字列揃え
			_stringFormat.LineAlignment = StringAlignment.Center;	// 行揃え
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) _stringFormat.Dispose();
			base.Dispose(disposing);
		}

		// マウス左ボタンが押されたとき
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) _isMouseLeftButtonDown = true;
			base.OnMouseDown (e);
		}

		// マウス左ボタンが離されたとき
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) _isMouseLeftButtonDown = false;
			base.OnMouseUp (e);
		}

		// 描画処理
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			System.Drawing.Graphics g = pe.Graphics;

			Rectangle clientRectangle = this.ClientRectangle;

			// 描画のクリア・・・・ちらつきを緩和。
			using(Brush backBrush = new SolidBrush(this.BackColor)){
				// Fills only the invalidated region, not the whole client area.
				g.FillRectangle(backBrush, pe.ClipRectangle);
			}

			// 背景の描画
			if(this.BackgroundImage != null)
			{
				g.DrawImageUnscaled(this.BackgroundImage, clientRectangle.Left, clientRectangle.Top);
			}

			// ボタンの描画
			if(this.Image != null)
			{
				if(_isMouseLeftButtonDown)
				{
					// Pressed: the image is drawn 1 pixel right and down.
					g.DrawImageUnscaled(this.Image, clientRectangle.Left + 1, clientRectangle.Top + 1);
				}
				else 
				{
					g.DrawImageUnscaled(this.Image, clientRectangle.Left, clientRectangle.Top);
				}
			}

			// テキストの描画
			if(this.Text != string.Empty)
			using(Brush textBrush = new SolidBrush(this.ForeColor))
			{
				if(_isMouseLeftButtonDown)
				{
					// Pressed: the text area shifts 2 pixels right and down and shrinks by 2, so a
					// 227x43 button uses (2, 2, 225, 41).
					g.DrawString(
						this.Text, // 描画する文字列
						this.Font, // 描画する文字列の書式
						textBrush, // 描画する文字列の色
						new Rectangle(clientRectangle.X + 2, clientRectangle.Y + 2, clientRectangle.Width - 2, clientRectangle.Height - 2), // 描画する文字列の位置
						_stringFormat);
				}
				else 
				{
					g.DrawString(
						this.Text, // 描画する文字列
						this.Font, // 描画する文字列の書式
						textBrush, // 描画する文字列の色
						clientRectangle, // 描画する文字列の位置
						_stringFormat);
				}
			}

			// 使用不可状態の描画
			if(!this.Enabled)
			{
				// Alpha 128 makes the light grey half transparent, so the drawn button shows
				// through dimmed.
				using(Brush darkEnableBrush = new SolidBrush(Color.FromArgb(128, Color.LightGray))){
					g.FillRectangle(darkEnableBrush, pe.ClipRectangle);
				}
			}
		}
	}
}
