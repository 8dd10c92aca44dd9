/*
 * Builds a fixed, centred About dialog whose OK button is also the Enter key's accept button and
 * closes it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HPIConverter
{
	/// <summary>
	/// The About dialog: the program's name, version and purpose.
	/// </summary>
	public class AboutForm : Form
	{
		private Label labelName;
		private Label labelVersion;
		private Label labelDescription;
		private ButtonBootstrap buttonOk;

		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent, which creates the label; the version shown is the
			// running application's product version.
			labelVersion.Text = "Version " + Application.ProductVersion;
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.labelName = new Label();
			this.labelVersion = new Label();
			this.labelDescription = new Label();
			this.buttonOk = new ButtonBootstrap();
			this.SuspendLayout();
			//
			// labelName
			//
			this.labelName.AutoSize = true;
			this.labelName.Font = new Font(this.Font, FontStyle.Bold);
			this.labelName.Location = new Point(12, 12);
			this.labelName.Name = "labelName";
			this.labelName.Text = "HPI Converter";
			//
			// labelVersion
			//
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new Point(12, 34);
			this.labelVersion.Name = "labelVersion";
			//
			// labelDescription
			//
			this.labelDescription.Location = new Point(12, 56);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new Size(330, 30);
			this.labelDescription.Text = "Saves Hemera Photo Objects images as JPEG, as PNG with the mask as transparency, or the mask alone.";
			//
			// buttonOk
			//
			this.buttonOk.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonOk.DialogResult = DialogResult.OK;
			this.buttonOk.Hint = "";
			this.buttonOk.Location = new Point(208, 94);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(134, 27);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "OK";
			this.buttonOk.TextColor = Color.White;
			//
			// AboutForm
			//
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(354, 133);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About HPI Converter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
