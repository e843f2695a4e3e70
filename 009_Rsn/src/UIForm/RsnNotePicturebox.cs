/*
 * Draws a 3-pixel line in the constructor's colour across the control's vertical middle.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Rsn.UIForm
{
	public class RsnNotePicturebox : PictureBox
	{
		private Color m_RsnColor;

		public RsnNotePicturebox(Color NoteColor)
		{
			m_RsnColor = NoteColor;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Pen drawPen = new Pen(m_RsnColor);
			drawPen.Width = 3;
			// Integer division: a height of 9 puts the line at y = 4.
			e.Graphics.DrawLine(drawPen, 0, this.Height/2, this.Width, this.Height/2);
		}
	}
}
