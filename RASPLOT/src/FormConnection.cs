/*
 * Load fills the reach list and the read-only junction list from Program's shared lists. Add and a
 * double-click on a reach put that same object into the stream list, and Remove, Up and Down edit
 * that list. One Format handler shows the items of both lists as "river, reach". OK rebuilds
 * Program.streamList from the stream list's current order, so the Up and Down moves decide the
 * stitching order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Stream picker for a model with several reaches. It lists the reaches of
	/// Program.connectionList and the junctions of Program.junctionArrayList; the user adds the
	/// reaches to stitch into one profile and orders them from downstream (top) to upstream. OK
	/// fills Program.streamList in that order; Cancel leaves it empty.
	/// </summary>
	public class FormConnection : Form
	{
		private IContainer components;

		private Label label1;

		private Label label2;

		private Label label3;

		private ListBox listBoxReaches;

		private ListBox listBoxStream;

		private ListBox listBoxJunctions;

		private Button buttonAdd;

		private Button buttonRemove;

		private Button buttonUp;

		private Button buttonDown;

		private Button buttonOK;

		private Button buttonCancel;

		public FormConnection()
		{
			InitializeComponent();
		}

		private void FormConnection_Load(object sender, EventArgs e)
		{
			listBoxReaches.Items.Clear();
			foreach (connectionStreamClass stream in Program.connectionList)
			{
				listBoxReaches.Items.Add(stream);
			}
			listBoxJunctions.Items.Clear();
			foreach (object junction in Program.junctionArrayList)
			{
				// "junction|river,reach" is shown as "junction: river,reach".
				listBoxJunctions.Items.Add(junction.ToString().Replace("|", ": "));
			}
		}

		private void listBox_Format(object sender, ListControlConvertEventArgs e)
		{
			connectionStreamClass stream = (connectionStreamClass)e.ListItem;
			// The cast holds because both lists receive only connectionStreamClass items: the
			// reach list comes from Program.connectionList, and the stream list gets its items
			// from the reach list.
			e.Value = stream.river + ", " + stream.reach;
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			// Contains checks for the same item, so a reach cannot appear twice in the stream. A
			// click with nothing selected does nothing.
			if (listBoxReaches.SelectedItem != null && !listBoxStream.Items.Contains(listBoxReaches.SelectedItem))
			{
				listBoxStream.Items.Add(listBoxReaches.SelectedItem);
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			if (listBoxStream.SelectedIndex >= 0)
			{
				listBoxStream.Items.RemoveAt(listBoxStream.SelectedIndex);
			}
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			MoveSelected(-1);
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			MoveSelected(1);
		}

		private void MoveSelected(int step)
		{
			int i = listBoxStream.SelectedIndex;
			// A move with no selection, or one past either end, returns unchanged. For example, Up
			// on index 0 gives -1.
			if (i < 0 || i + step < 0 || i + step >= listBoxStream.Items.Count)
			{
				return;
			}
			object item = listBoxStream.Items[i];
			listBoxStream.Items.RemoveAt(i);
			listBoxStream.Items.Insert(i + step, item);
			// The moved item is selected again so repeated clicks keep moving the same reach.
			listBoxStream.SelectedIndex = i + step;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The list is cleared first so picks from an earlier run of the dialog do not remain.
			Program.streamList.Clear();
			foreach (connectionStreamClass stream in listBoxStream.Items)
			{
				// Only river and reach are copied into a new streamClass for each chosen reach.
				Program.streamClass streamData = new Program.streamClass();
				streamData.river = stream.river;
				streamData.reach = stream.reach;
				Program.streamList.Add(streamData);
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Program.streamList.Clear();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.listBoxReaches = new System.Windows.Forms.ListBox();
			this.listBoxStream = new System.Windows.Forms.ListBox();
			this.listBoxJunctions = new System.Windows.Forms.ListBox();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 13);
			this.label1.Text = "River, Reach:";
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(312, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 13);
			this.label2.Text = "Stream (downstream to upstream):";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 215);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 13);
			this.label3.Text = "Junctions:";
			this.listBoxReaches.FormattingEnabled = true;
			this.listBoxReaches.Location = new System.Drawing.Point(12, 28);
			this.listBoxReaches.Name = "listBoxReaches";
			this.listBoxReaches.Size = new System.Drawing.Size(200, 173);
			this.listBoxReaches.TabIndex = 0;
			this.listBoxReaches.Format += new System.Windows.Forms.ListControlConvertEventHandler(listBox_Format);
			this.listBoxReaches.DoubleClick += new System.EventHandler(buttonAdd_Click);
			this.listBoxStream.FormattingEnabled = true;
			this.listBoxStream.Location = new System.Drawing.Point(312, 28);
			this.listBoxStream.Name = "listBoxStream";
			this.listBoxStream.Size = new System.Drawing.Size(200, 173);
			this.listBoxStream.TabIndex = 5;
			this.listBoxStream.Format += new System.Windows.Forms.ListControlConvertEventHandler(listBox_Format);
			this.listBoxJunctions.Location = new System.Drawing.Point(12, 234);
			this.listBoxJunctions.Name = "listBoxJunctions";
			this.listBoxJunctions.Size = new System.Drawing.Size(500, 95);
			this.listBoxJunctions.TabIndex = 6;
			this.buttonAdd.Location = new System.Drawing.Point(225, 50);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "Add >";
			this.buttonAdd.Click += new System.EventHandler(buttonAdd_Click);
			this.buttonRemove.Location = new System.Drawing.Point(225, 79);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 2;
			this.buttonRemove.Text = "< Remove";
			this.buttonRemove.Click += new System.EventHandler(buttonRemove_Click);
			this.buttonUp.Location = new System.Drawing.Point(225, 128);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(75, 23);
			this.buttonUp.TabIndex = 3;
			this.buttonUp.Text = "Up";
			this.buttonUp.Click += new System.EventHandler(buttonUp_Click);
			this.buttonDown.Location = new System.Drawing.Point(225, 157);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(75, 23);
			this.buttonDown.TabIndex = 4;
			this.buttonDown.Text = "Down";
			this.buttonDown.Click += new System.EventHandler(buttonDown_Click);
			this.buttonOK.Location = new System.Drawing.Point(356, 340);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(buttonOK_Click);
			this.buttonCancel.Location = new System.Drawing.Point(437, 340);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
			base.CancelButton = this.buttonCancel;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(524, 375);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.buttonDown);
			base.Controls.Add(this.buttonUp);
			base.Controls.Add(this.buttonRemove);
			base.Controls.Add(this.buttonAdd);
			base.Controls.Add(this.listBoxJunctions);
			base.Controls.Add(this.listBoxStream);
			base.Controls.Add(this.listBoxReaches);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormConnection";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select River and Reach";
			base.Load += new System.EventHandler(FormConnection_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
