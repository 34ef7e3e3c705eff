/*
 * Shows a fixed-size About dialog, centred on its parent and kept off the taskbar, with a bold
 * name label, a text label and an OK button, all built by InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ScratchpadCalculator
{
	/// <summary>
	/// The About dialog that Help > About Algebrapad shows.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelContact;
		/// <summary>
		/// Setting its DialogResult closes a modal dialog with OK, and as AcceptButton the Enter
		/// key presses it too.
		/// </summary>
		private System.Windows.Forms.Button buttonOK;

		public FormAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelContact = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.labelName.Location = new System.Drawing.Point(16, 16);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(264, 24);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Algebrapad (Beta Version)";
			// 
			// labelContact
			// 
			this.labelContact.Location = new System.Drawing.Point(16, 48);
			this.labelContact.Name = "labelContact";
			this.labelContact.Size = new System.Drawing.Size(264, 40);
			this.labelContact.TabIndex = 1;
			this.labelContact.Text = "A scratchpad calculator.\nContact the developer at developer@mail.example";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(112, 96);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// FormAbout
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 133);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelContact);
			this.Controls.Add(this.labelName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About Algebrapad";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
