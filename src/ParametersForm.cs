/*
 * A fixed-size modal dialog that starts with the given text, where Enter and Escape press OK and
 * Cancel; Value returns the box's current text whatever result closed it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RSExplorer
{
	// Dialog that edits the value of one report parameter.
	public class ParametersForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelValue;
		private System.Windows.Forms.TextBox textValue;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public ParametersForm(string currentValue)
		{
			InitializeComponent();
			textValue.Text = currentValue;
		}

		public object Value
		{
			get { return textValue.Text; }
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.labelValue = new System.Windows.Forms.Label();
			this.textValue = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelValue
			// 
			this.labelValue.Location = new System.Drawing.Point(8, 12);
			this.labelValue.Name = "labelValue";
			this.labelValue.Size = new System.Drawing.Size(48, 16);
			this.labelValue.TabIndex = 0;
			this.labelValue.Text = "Value:";
			// 
			// textValue
			// 
			this.textValue.Location = new System.Drawing.Point(60, 10);
			this.textValue.Name = "textValue";
			this.textValue.Size = new System.Drawing.Size(220, 20);
			this.textValue.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(124, 40);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(205, 40);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// ParametersForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(290, 72);
			this.Controls.Add(this.labelValue);
			this.Controls.Add(this.textValue);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ParametersForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parameter";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
