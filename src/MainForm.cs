/*
 * Main window that loads one Hemera Photo Objects file through the shared helper, previews its
 * image and writes the helper's JPEG, PNG or mask bytes to files the user picks. Every menu item
 * and its matching button are wired to the same handler, so both paths behave the same. The save
 * controls start disabled and are enabled only after a load yields an image, which keeps the save
 * handlers from running before any file has been loaded. Batch conversion and the About box run as
 * modal child forms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HPIConverter
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : Form
	{
	    private IContainer components;
        /// <summary>
        /// Holds the state of the most recently loaded file; the save handlers read their name and
        /// bytes from it, so they reflect whatever the last successful LoadFile call left there.
        /// </summary>
        HPIHelper m_helper = new HPIHelper();

        private ButtonBootstrap buttonOpen;
        
        private OpenFileDialog openFileDialog;
        private PictureBox pictureBox;
        private ButtonBootstrap buttonSavePng;
        private ButtonBootstrap buttonSaveJpeg;
        private SaveFileDialog saveFileDialog;
        private ButtonBootstrap buttonConvert;
        private MenuStrip menuStrip;
        private ToolStripMenuItem FileMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveJPEGMenuItem;
        private ToolStripMenuItem savePNGMenuItem;
        private ToolStripMenuItem saveMaskMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem homeMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem convertMenuItem;
        private ButtonBootstrap buttonSaveMask;

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on an explicit Dispose; during finalization
			// managed components must not be touched.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			this.openFileDialog = new OpenFileDialog();
			this.saveFileDialog = new SaveFileDialog();
			this.menuStrip = new MenuStrip();
			this.FileMenuItem = new ToolStripMenuItem();
			this.openMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.saveJPEGMenuItem = new ToolStripMenuItem();
			this.savePNGMenuItem = new ToolStripMenuItem();
			this.saveMaskMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.convertMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.exitMenuItem = new ToolStripMenuItem();
			this.helpToolStripMenuItem = new ToolStripMenuItem();
			this.homeMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.aboutMenuItem = new ToolStripMenuItem();
			this.pictureBox = new PictureBox();
			this.buttonConvert = new ButtonBootstrap();
			this.buttonSaveJpeg = new ButtonBootstrap();
			this.buttonSavePng = new ButtonBootstrap();
			this.buttonOpen = new ButtonBootstrap();
			this.buttonSaveMask = new ButtonBootstrap();
			this.menuStrip.SuspendLayout();
			((ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			//
			// openFileDialog
			//
			this.openFileDialog.DefaultExt = "hpi";
			this.openFileDialog.Filter = "Hemera Photo Objects files|*.hpi";
			//
			// menuStrip
			//
			this.menuStrip.BackColor = SystemColors.ButtonFace;
			this.menuStrip.Items.AddRange(new ToolStripItem[] {
				this.FileMenuItem,
				this.helpToolStripMenuItem});
			this.menuStrip.Location = new Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new Size(454, 24);
			this.menuStrip.TabIndex = 7;
			this.menuStrip.Text = "menuStrip";
			//
			// FileMenuItem
			//
			this.FileMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.openMenuItem,
				this.toolStripSeparator3,
				this.saveJPEGMenuItem,
				this.savePNGMenuItem,
				this.saveMaskMenuItem,
				this.toolStripSeparator4,
				this.convertMenuItem,
				this.toolStripSeparator2,
				this.exitMenuItem});
			this.FileMenuItem.Name = "FileMenuItem";
			this.FileMenuItem.Size = new Size(35, 20);
			this.FileMenuItem.Text = "File";
			//
			// openMenuItem
			//
			this.openMenuItem.Image = Properties.Resources.open;
			this.openMenuItem.Name = "openMenuItem";
			this.openMenuItem.ShortcutKeys = Keys.Control | Keys.O;
			this.openMenuItem.Size = new Size(162, 22);
			this.openMenuItem.Text = "Open ...";
			this.openMenuItem.Click += new EventHandler(this.OnButtonOpen);
			//
			// toolStripSeparator3
			//
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(159, 6);
			//
			// saveJPEGMenuItem
			//
			this.saveJPEGMenuItem.Enabled = false;
			this.saveJPEGMenuItem.Image = Properties.Resources.save;
			this.saveJPEGMenuItem.Name = "saveJPEGMenuItem";
			this.saveJPEGMenuItem.ShortcutKeys = Keys.Control | Keys.J;
			this.saveJPEGMenuItem.Size = new Size(162, 22);
			this.saveJPEGMenuItem.Text = "Save JPEG";
			this.saveJPEGMenuItem.Click += new EventHandler(this.OnSaveJpeg);
			//
			// savePNGMenuItem
			//
			this.savePNGMenuItem.Enabled = false;
			this.savePNGMenuItem.Image = Properties.Resources.save;
			this.savePNGMenuItem.Name = "savePNGMenuItem";
			this.savePNGMenuItem.ShortcutKeys = Keys.Control | Keys.P;
			this.savePNGMenuItem.Size = new Size(162, 22);
			this.savePNGMenuItem.Text = "Save PNG";
			this.savePNGMenuItem.Click += new EventHandler(this.OnSavePng);
			//
			// saveMaskMenuItem
			//
			this.saveMaskMenuItem.Enabled = false;
			this.saveMaskMenuItem.Image = Properties.Resources.save;
			this.saveMaskMenuItem.Name = "saveMaskMenuItem";
			this.saveMaskMenuItem.ShortcutKeys = Keys.Control | Keys.M;
			this.saveMaskMenuItem.Size = new Size(162, 22);
			this.saveMaskMenuItem.Text = "Save Mask";
			this.saveMaskMenuItem.Click += new EventHandler(this.OnSaveMask);
			//
			// toolStripSeparator4
			//
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(159, 6);
			//
			// convertMenuItem
			//
			this.convertMenuItem.Image = Properties.Resources.convert;
			this.convertMenuItem.Name = "convertMenuItem";
			this.convertMenuItem.Size = new Size(162, 22);
			this.convertMenuItem.Text = "Convert Files";
			this.convertMenuItem.Click += new EventHandler(this.OnButtonConvert);
			//
			// toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(159, 6);
			//
			// exitMenuItem
			//
			this.exitMenuItem.Image = Properties.Resources.exit;
			this.exitMenuItem.Name = "exitMenuItem";
			this.exitMenuItem.ShortcutKeys = Keys.Control | Keys.X;
			this.exitMenuItem.Size = new Size(162, 22);
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new EventHandler(this.OnExit);
			//
			// helpToolStripMenuItem
			//
			this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.homeMenuItem,
				this.toolStripSeparator1,
				this.aboutMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new Size(40, 20);
			this.helpToolStripMenuItem.Text = "Help";
			//
			// homeMenuItem
			//
			this.homeMenuItem.Image = Properties.Resources.home;
			this.homeMenuItem.Name = "homeMenuItem";
			this.homeMenuItem.Size = new Size(175, 22);
			this.homeMenuItem.Text = "Home";
			this.homeMenuItem.Click += new EventHandler(this.OnHome);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(172, 6);
			//
			// aboutMenuItem
			//
			this.aboutMenuItem.Image = Properties.Resources.about;
			this.aboutMenuItem.Name = "aboutMenuItem";
			this.aboutMenuItem.Size = new Size(175, 22);
			this.aboutMenuItem.Text = "About HPI Converter";
			this.aboutMenuItem.Click += new EventHandler(this.OnAbout);
			//
			// pictureBox
			//
			this.pictureBox.BackColor = Color.White;
			this.pictureBox.BorderStyle = BorderStyle.Fixed3D;
			this.pictureBox.Location = new Point(6, 26);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(300, 200);
			this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox.TabIndex = 3;
			this.pictureBox.TabStop = false;
			//
			// buttonConvert
			//
			this.buttonConvert.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonConvert.DialogResult = DialogResult.None;
			this.buttonConvert.Hint = "";
			this.buttonConvert.Location = new Point(313, 199);
			this.buttonConvert.Name = "buttonConvert";
			this.buttonConvert.Size = new Size(134, 27);
			this.buttonConvert.TabIndex = 6;
			this.buttonConvert.Text = "Convert Files";
			this.buttonConvert.TextColor = Color.White;
			this.buttonConvert.Click += new EventHandler(this.OnButtonConvert);
			//
			// buttonSaveJpeg
			//
			this.buttonSaveJpeg.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonSaveJpeg.DialogResult = DialogResult.None;
			this.buttonSaveJpeg.Enabled = false;
			this.buttonSaveJpeg.Hint = "";
			this.buttonSaveJpeg.Location = new Point(313, 101);
			this.buttonSaveJpeg.Name = "buttonSaveJpeg";
			this.buttonSaveJpeg.Size = new Size(134, 27);
			this.buttonSaveJpeg.TabIndex = 5;
			this.buttonSaveJpeg.Text = "Save JPEG";
			this.buttonSaveJpeg.TextColor = Color.White;
			this.buttonSaveJpeg.Click += new EventHandler(this.OnSaveJpeg);
			//
			// buttonSavePng
			//
			this.buttonSavePng.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonSavePng.DialogResult = DialogResult.None;
			this.buttonSavePng.Enabled = false;
			this.buttonSavePng.Hint = "";
			this.buttonSavePng.Location = new Point(313, 134);
			this.buttonSavePng.Name = "buttonSavePng";
			this.buttonSavePng.Size = new Size(134, 27);
			this.buttonSavePng.TabIndex = 4;
			this.buttonSavePng.Text = "Save PNG";
			this.buttonSavePng.TextColor = Color.White;
			this.buttonSavePng.Click += new EventHandler(this.OnSavePng);
			//
			// buttonOpen
			//
			this.buttonOpen.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonOpen.DialogResult = DialogResult.None;
			this.buttonOpen.Hint = "";
			this.buttonOpen.Location = new Point(313, 26);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new Size(134, 27);
			this.buttonOpen.TabIndex = 2;
			this.buttonOpen.Text = "Open";
			this.buttonOpen.TextColor = Color.White;
			this.buttonOpen.Click += new EventHandler(this.OnButtonOpen);
			//
			// buttonSaveMask
			//
			this.buttonSaveMask.BackColor = Color.FromArgb(0, 205, 204, 208);
			this.buttonSaveMask.DialogResult = DialogResult.None;
			this.buttonSaveMask.Enabled = false;
			this.buttonSaveMask.Hint = "";
			this.buttonSaveMask.Location = new Point(313, 167);
			this.buttonSaveMask.Name = "buttonSaveMask";
			this.buttonSaveMask.Size = new Size(134, 27);
			this.buttonSaveMask.TabIndex = 8;
			this.buttonSaveMask.Text = "Save Mask";
			this.buttonSaveMask.TextColor = Color.White;
			this.buttonSaveMask.Click += new EventHandler(this.OnSaveMask);
			//
			// MainForm
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(454, 233);
			this.Controls.Add(this.buttonSaveMask);
			this.Controls.Add(this.buttonConvert);
			this.Controls.Add(this.buttonSaveJpeg);
			this.Controls.Add(this.buttonSavePng);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.menuStrip);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "HPI Converter";
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			((ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Event that occurs when "Open" file button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnButtonOpen(object sender, System.EventArgs e)
		{
			if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
			{
				// When LoadFile returns false, nothing below runs, so the previous picture and the
				// previous enabled state of the save controls stay as they were.
				if (m_helper.LoadFile(openFileDialog.FileName))
				{
					// All six save controls are cleared here, and the check below re-enables them.
					buttonSaveJpeg.Enabled = false;
					saveJPEGMenuItem.Enabled = false;
					buttonSavePng.Enabled = false;
					savePNGMenuItem.Enabled = false;
					buttonSaveMask.Enabled = false;
					saveMaskMenuItem.Enabled = false;
					// Load image
					Image image = m_helper.GetImage();
					// A null image leaves the old picture in the box, but the check below then
					// keeps every save control disabled.
					if (image != null) 
					{
						pictureBox.Image = image;
					}
					// Enable buttons
					if (m_helper.GetImage() != null) 
					{
						buttonSaveJpeg.Enabled = true;
						saveJPEGMenuItem.Enabled = true;
						buttonSavePng.Enabled = true;
						savePNGMenuItem.Enabled = true;
						buttonSaveMask.Enabled = true;
						saveMaskMenuItem.Enabled = true;
					}
				}
			}
		}		

		/// <summary>
		/// Event that occurs when "Save JPEG" button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnSaveJpeg(object sender, System.EventArgs e)
		{
            // The pattern *.jp* lists both .jpg and .jpeg files, and the default extension is
            // appended when the typed name has none.
            saveFileDialog.Filter = "JPEG images (.jpg, .jpeg)|*.jp*";
            saveFileDialog.DefaultExt = "jpg";
			// Pre-fills the dialog with the name the helper derives for the loaded file.
			saveFileDialog.FileName = m_helper.GetFileName();
			if (saveFileDialog.ShowDialog().Equals(DialogResult.OK)) 
			{
   				BinaryWriter bw = null;
   				try 
   				{
   					// The bytes are produced before the target is opened; File.Open with
   					// FileMode.Create truncates an existing file, so a failure here leaves that
   					// file untouched.
   					byte[] bytes = m_helper.GetJpegBytes();
   					bw = new BinaryWriter(File.Open(saveFileDialog.FileName, FileMode.Create ));
    				bw.Write(bytes);
   				}
   				catch (Exception ex)
   				{
   					// Any failure, from byte generation or from file access, is reported in a
   					// message box instead of propagating out of the click handler.
   					MessageBox.Show(ex.Message);
   				}
   				finally 
   				{
   					// The writer is null when File.Open threw, so there is nothing to close.
   					if (bw != null)
   					{
   						bw.Close();
   					}
   				}
			}
		}

		/// <summary>
		/// Event that occurs when "Save PNG" button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnSavePng(object sender, System.EventArgs e)
		{
			saveFileDialog.Filter = "PNG images (.png)|*.png";
			saveFileDialog.DefaultExt = "png";
			saveFileDialog.FileName = m_helper.GetFileName();
			if (saveFileDialog.ShowDialog().Equals(DialogResult.OK)) 
			{
   				BinaryWriter bw = null;
   				try 
   				{
   					byte[] bytes = m_helper.GetPngBytes();
   					bw = new BinaryWriter(File.Open(saveFileDialog.FileName, FileMode.Create ));
    				bw.Write(bytes);
   				}
   				catch (Exception ex)
   				{
   					MessageBox.Show(ex.Message);
   				}
   				finally 
   				{
   					if (bw != null)
   					{
   						bw.Close();
   					}
   				}
			}
		}

		/// <summary>
		/// Event that occurs when "Save Mask" button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnSaveMask(object sender, System.EventArgs e)
		{
			saveFileDialog.Filter = "PNG images (.png)|*.png";
			saveFileDialog.DefaultExt = "png";
			// A suffix separates the mask from the image saved under the same base name; if
			// GetFileName returns "photo", the dialog proposes "photo_mask" and the default
			// extension makes it "photo_mask.png".
			saveFileDialog.FileName = m_helper.GetFileName() + "_mask";
			if (saveFileDialog.ShowDialog().Equals(DialogResult.OK)) 
			{
   				BinaryWriter bw = null;
   				try 
   				{
   					byte[] bytes = m_helper.GetMaskBytes();
   					bw = new BinaryWriter(File.Open(saveFileDialog.FileName, FileMode.Create ));
    				bw.Write(bytes);
   				}
   				catch (Exception ex)
   				{
   					MessageBox.Show(ex.Message);
   				}
   				finally 
   				{
   					if (bw != null)
   					{
   						bw.Close();
   					}
   				}
			}
		}

		/// <summary>
		/// Event that occurs when "Convert Files..." button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnButtonConvert(object sender, System.EventArgs e)
		{
			ConvertForm convertForm = new ConvertForm();
			// The dialog result is not used; conversion happens inside ConvertForm itself.
			if (convertForm.ShowDialog(this).Equals(DialogResult.OK))
			{
			}
			// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
			// disposed here to release its handle.
			convertForm.Dispose();
		}
		
		/// <summary>
		/// Event that occurs when the "Exit" button is clicked.
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnExit(object sender, System.EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Event that occurs when the "Home" button is clicked.  Opens the program's home page
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnHome(object sender, System.EventArgs e)
		{
			String targetURL = "http://www.converter-home.example";

			try
			{
				// Starting a web address through the shell opens it with the system's default
				// handler.
				System.Diagnostics.Process.Start(targetURL); 
			}
			catch(System.ComponentModel.Win32Exception noBrowser)
			{
				// Only a Win32Exception carrying this error code is shown to the user; any other
				// Win32Exception is swallowed without a message.
				if (noBrowser.ErrorCode == -2147467259)
				{
					MessageBox.Show( noBrowser.Message );
				}
			}
			catch(System.Exception other)
			{
				// Every other exception from Process.Start is reported with its message.
				MessageBox.Show( other.Message );
			}
		}
		
		/// <summary>
		/// Event that occurs when the "About" button is clicked
		/// </summary>
		/// <param name="sender">WindowsForm button</param>
		/// <param name="e">button event arguments</param>
		private void OnAbout(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.ShowDialog(this);
			// Disposed explicitly for the same reason as ConvertForm, because ShowDialog does not
			// dispose the form.
			aboutForm.Dispose();
		}
    }
}
