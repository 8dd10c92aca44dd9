/*
 * Lets the user pick a source and a destination folder, then converts the .hpi files found
 * directly in the source into the checked output formats. OnBrowse fills either path box from one
 * shared folder dialog. OnConvert checks the paths, runs ConvertFiles on the UI thread and reports
 * the converted and skipped counts. ConvertFiles loads each file through one HPIHelper, writes the
 * chosen outputs under the file's base name and steps the progress bar once per file, so
 * afterwards the bar's Maximum equals the number of files found.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HPIConverter
{
	/// <summary>
	/// Dialog that converts every .hpi file of a folder at once.
	/// </summary>
	public class ConvertForm : Form
	{
		private Label labelSource;
		private TextBox textBoxSource;
		private ButtonBootstrap buttonSource;
		private Label labelDestination;
		private TextBox textBoxDestination;
		private ButtonBootstrap buttonDestination;
		private CheckBox checkBoxJpeg;
		private CheckBox checkBoxPng;
		private CheckBox checkBoxMask;
		private ProgressBar progressBar;
		private ButtonBootstrap buttonConvert;
		private ButtonBootstrap buttonClose;
		private FolderBrowserDialog folderBrowserDialog;

		public ConvertForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.labelSource = new Label();
			this.textBoxSource = new TextBox();
			this.buttonSource = new ButtonBootstrap();
			this.labelDestination = new Label();
			this.textBoxDestination = new TextBox();
			this.buttonDestination = new ButtonBootstrap();
			this.checkBoxJpeg = new CheckBox();
			this.checkBoxPng = new CheckBox();
			this.checkBoxMask = new CheckBox();
			this.progressBar = new ProgressBar();
			this.buttonConvert = new ButtonBootstrap();
			this.buttonClose = new ButtonBootstrap();
			this.folderBrowserDialog = new FolderBrowserDialog();
			this.SuspendLayout();
			//
			// labelSource
			//
			this.labelSource.AutoSize = true;
			this.labelSource.Location = new Point(6, 9);
			this.labelSource.Name = "labelSource";
			this.labelSource.Text = "Source folder";
			//
			// textBoxSource
			//
			this.textBoxSource.Location = new Point(6, 27);
			this.textBoxSource.Name = "textBoxSource";
			this.textBoxSource.Size = new Size(393, 20);
			this.textBoxSource.TabIndex = 0;
			//
			// buttonSource
			//
			this.buttonSource.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonSource.DialogResult = DialogResult.None;
			this.buttonSource.Hint = "";
			this.buttonSource.Location = new Point(405, 24);
			this.buttonSource.Name = "buttonSource";
			this.buttonSource.Size = new Size(42, 27);
			this.buttonSource.TabIndex = 1;
			this.buttonSource.Text = "...";
			this.buttonSource.TextColor = Color.White;
			this.buttonSource.Click += new EventHandler(this.OnBrowse);
			//
			// labelDestination
			//
			this.labelDestination.AutoSize = true;
			this.labelDestination.Location = new Point(6, 57);
			this.labelDestination.Name = "labelDestination";
			this.labelDestination.Text = "Destination folder";
			//
			// textBoxDestination
			//
			this.textBoxDestination.Location = new Point(6, 75);
			this.textBoxDestination.Name = "textBoxDestination";
			this.textBoxDestination.Size = new Size(393, 20);
			this.textBoxDestination.TabIndex = 2;
			//
			// buttonDestination
			//
			this.buttonDestination.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonDestination.DialogResult = DialogResult.None;
			this.buttonDestination.Hint = "";
			this.buttonDestination.Location = new Point(405, 72);
			this.buttonDestination.Name = "buttonDestination";
			this.buttonDestination.Size = new Size(42, 27);
			this.buttonDestination.TabIndex = 3;
			this.buttonDestination.Text = "...";
			this.buttonDestination.TextColor = Color.White;
			this.buttonDestination.Click += new EventHandler(this.OnBrowse);
			//
			// checkBoxJpeg
			//
			this.checkBoxJpeg.Checked = true;
			this.checkBoxJpeg.Location = new Point(6, 105);
			this.checkBoxJpeg.Name = "checkBoxJpeg";
			this.checkBoxJpeg.Size = new Size(70, 20);
			this.checkBoxJpeg.TabIndex = 4;
			this.checkBoxJpeg.Text = "JPEG";
			//
			// checkBoxPng
			//
			this.checkBoxPng.Checked = true;
			this.checkBoxPng.Location = new Point(82, 105);
			this.checkBoxPng.Name = "checkBoxPng";
			this.checkBoxPng.Size = new Size(70, 20);
			this.checkBoxPng.TabIndex = 5;
			this.checkBoxPng.Text = "PNG";
			//
			// checkBoxMask
			//
			this.checkBoxMask.Checked = true;
			this.checkBoxMask.Location = new Point(158, 105);
			this.checkBoxMask.Name = "checkBoxMask";
			this.checkBoxMask.Size = new Size(70, 20);
			this.checkBoxMask.TabIndex = 6;
			this.checkBoxMask.Text = "Mask";
			//
			// progressBar
			//
			this.progressBar.Location = new Point(6, 133);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(441, 20);
			this.progressBar.Step = 1;
			//
			// buttonConvert
			//
			this.buttonConvert.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonConvert.DialogResult = DialogResult.None;
			this.buttonConvert.Hint = "";
			this.buttonConvert.Location = new Point(173, 161);
			this.buttonConvert.Name = "buttonConvert";
			this.buttonConvert.Size = new Size(134, 27);
			this.buttonConvert.TabIndex = 7;
			this.buttonConvert.Text = "Convert";
			this.buttonConvert.TextColor = Color.White;
			this.buttonConvert.Click += new EventHandler(this.OnConvert);
			//
			// buttonClose
			//
			this.buttonClose.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Hint = "";
			this.buttonClose.Location = new Point(313, 161);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(134, 27);
			this.buttonClose.TabIndex = 8;
			this.buttonClose.Text = "Close";
			this.buttonClose.TextColor = Color.White;
			//
			// ConvertForm
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(454, 195);
			this.Controls.Add(this.labelSource);
			this.Controls.Add(this.textBoxSource);
			this.Controls.Add(this.buttonSource);
			this.Controls.Add(this.labelDestination);
			this.Controls.Add(this.textBoxDestination);
			this.Controls.Add(this.buttonDestination);
			this.Controls.Add(this.checkBoxJpeg);
			this.Controls.Add(this.checkBoxPng);
			this.Controls.Add(this.checkBoxMask);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.buttonConvert);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConvertForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Convert Files";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Event that occurs when a "..." button is clicked: fills its folder from the folder dialog
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnBrowse(object sender, System.EventArgs e)
		{
			// Both "..." buttons share this handler; any sender other than buttonSource fills the
			// destination box.
			TextBox textBox = sender == buttonSource ? textBoxSource : textBoxDestination;
			// Starting from the current text opens the dialog on the folder already typed, if
			// there is one.
			folderBrowserDialog.SelectedPath = textBox.Text;
			if (folderBrowserDialog.ShowDialog(this).Equals(DialogResult.OK))
			{
				textBox.Text = folderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Event that occurs when "Convert" button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnConvert(object sender, System.EventArgs e)
		{
			// Length is tested first, so an empty box gets this message without a disk lookup.
			if (textBoxSource.Text.Length == 0 || !Directory.Exists(textBoxSource.Text))
			{
				MessageBox.Show(this, "Choose a source folder that exists.", Text);
			}
			else if (textBoxDestination.Text.Length == 0)
			{
				MessageBox.Show(this, "Choose a destination folder.", Text);
			}
			else
			{
				int converted = ConvertFiles(textBoxSource.Text, textBoxDestination.Text);
				// The skipped count comes from the progress bar, whose Maximum ConvertFiles set to
				// the number of files found: for example, 5 found and 3 converted reports 2
				// skipped.
				MessageBox.Show(this, String.Format("{0} files converted, {1} skipped.",
					converted, progressBar.Maximum - converted), Text);
			}
		}

		/// <summary>
		/// Writes the checked files of each .hpi file in the source folder into the destination folder.
		/// </summary>
		/// <param name="sourceFolder">folder whose .hpi files are converted</param>
		/// <param name="destinationFolder">folder the files are written to, created if missing</param>
		/// <returns>the number of files converted; files that do not load are skipped</returns>
		public int ConvertFiles(string sourceFolder, string destinationFolder)
		{
			// Only the folder's top level is searched; files in subfolders are not converted.
			string[] files = Directory.GetFiles(sourceFolder, "*.hpi");
			// CreateDirectory does nothing when the folder exists and creates any missing parent
			// folders.
			Directory.CreateDirectory(destinationFolder);
			progressBar.Value = 0;
			progressBar.Maximum = files.Length;
			// One helper is reused for every file. A failed load leaves the previous file's data
			// in place, which is why output is written only inside the success branch.
			HPIHelper helper = new HPIHelper();
			int converted = 0;
			foreach (string file in files)
			{
				if (helper.LoadFile(file))
				{
					// All outputs share this base path, so sample.hpi becomes sample.jpg,
					// sample.png and sample_mask.png; existing files with these names are
					// overwritten.
					string name = Path.Combine(destinationFolder, helper.GetFileName());
					if (checkBoxJpeg.Checked)
					{
						File.WriteAllBytes(name + ".jpg", helper.GetJpegBytes());
					}
					if (checkBoxPng.Checked)
					{
						File.WriteAllBytes(name + ".png", helper.GetPngBytes());
					}
					if (checkBoxMask.Checked)
					{
						File.WriteAllBytes(name + "_mask.png", helper.GetMaskBytes());
					}
					converted++;
				}
				// The bar steps for skipped files too, so it ends full whether or not each file
				// loaded.
				progressBar.PerformStep();
			}
			return converted;
		}
	}
}
