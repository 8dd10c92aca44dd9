using System.Drawing;
using System.Windows.Forms;

namespace HPIConverter
{
	/// <summary>
	/// A button painted as a Bootstrap-style primary button.
	/// </summary>
	public class ButtonBootstrap : Button
	{
		private ToolTip toolTip = new ToolTip();
		private Color textColor = Color.White;

		public ButtonBootstrap()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// The button's tooltip; none when empty.
		/// </summary>
		public string Hint
		{
			get { return toolTip.GetToolTip(this); }
			set { toolTip.SetToolTip(this, value); }
		}

		/// <summary>
		/// The colour of the button's text.
		/// </summary>
		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; Invalidate(); }
		}

		/// <summary>
		/// Paints the button's face in Bootstrap's primary blue, paler when disabled, and its text centred.
		/// </summary>
		/// <param name="e">paint event arguments</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			Color face = Enabled ? Color.FromArgb(0x33, 0x7A, 0xB7) : Color.FromArgb(0x99, 0xBC, 0xDB);
			using (SolidBrush brush = new SolidBrush(face))
			{
				e.Graphics.FillRectangle(brush, 1, 1, Width - 2, Height - 2);
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, textColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
