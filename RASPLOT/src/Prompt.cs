/*
 * Builds a fixed-size dialog with a caption, a prompt label, a text box and OK and Cancel buttons.
 * It shows the dialog modally and returns the text entered.
 */
using System;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// A one-line text input box. ShowDialog returns the text entered, or "" when the user cancels.
	/// </summary>
	public static class Prompt
	{
		public static string ShowDialog(string text, string caption)
		{
			Form prompt = new Form();
			prompt.Width = 400;
			prompt.Height = 140;
			prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
			prompt.MaximizeBox = false;
			prompt.MinimizeBox = false;
			prompt.StartPosition = FormStartPosition.CenterParent;
			prompt.Text = caption;
			Label label = new Label();
			label.Left = 12;
			label.Top = 12;
			label.Width = 360;
			label.Text = text;
			TextBox textBox = new TextBox();
			textBox.Left = 12;
			textBox.Top = 36;
			textBox.Width = 360;
			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Left = 216;
			buttonOK.Top = 66;
			buttonOK.DialogResult = DialogResult.OK;
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Left = 297;
			buttonCancel.Top = 66;
			buttonCancel.DialogResult = DialogResult.Cancel;
			prompt.Controls.Add(label);
			prompt.Controls.Add(textBox);
			prompt.Controls.Add(buttonOK);
			prompt.Controls.Add(buttonCancel);
			// These two properties make Enter act as OK and Esc act as Cancel.
			prompt.AcceptButton = buttonOK;
			prompt.CancelButton = buttonCancel;
			// Any result other than OK, including closing the window, yields "". That cannot be
			// told apart from confirming an empty box.
			string result = prompt.ShowDialog() == DialogResult.OK ? textBox.Text : "";
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here,
			// after its text has been read.
			prompt.Dispose();
			return result;
		}
	}
}
