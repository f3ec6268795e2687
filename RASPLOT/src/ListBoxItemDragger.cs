using System;
using System.Windows.Forms;

namespace RASPLOT
{
	/// <summary>
	/// Lets the user drag a list box item to a new position: press the mouse on an item, move, and
	/// release it over another item. The constructor hooks the list box's mouse events, so the
	/// instance may be discarded.
	/// </summary>
	public class ListBoxItemDragger
	{
		private ListBox listBox;

		private int dragIndex = ListBox.NoMatches;

		public ListBoxItemDragger(ListBox listBox)
		{
			this.listBox = listBox;
			listBox.MouseDown += new MouseEventHandler(listBox_MouseDown);
			listBox.MouseMove += new MouseEventHandler(listBox_MouseMove);
			listBox.MouseUp += new MouseEventHandler(listBox_MouseUp);
		}

		private void listBox_MouseDown(object sender, MouseEventArgs e)
		{
			dragIndex = ListBox.NoMatches;
			if (e.Button == MouseButtons.Left)
			{
				dragIndex = listBox.IndexFromPoint(e.Location);
			}
		}

		private void listBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (dragIndex != ListBox.NoMatches && e.Button == MouseButtons.Left)
			{
				listBox.Cursor = Cursors.HSplit;
			}
		}

		/// <summary>
		/// The dragged item takes the place of the item it is released over; released elsewhere,
		/// it stays.
		/// </summary>
		private void listBox_MouseUp(object sender, MouseEventArgs e)
		{
			listBox.Cursor = Cursors.Default;
			int dropIndex = listBox.IndexFromPoint(e.Location);
			if (dragIndex != ListBox.NoMatches && dropIndex != ListBox.NoMatches && dropIndex != dragIndex)
			{
				object item = listBox.Items[dragIndex];
				listBox.Items.RemoveAt(dragIndex);
				listBox.Items.Insert(dropIndex, item);
				listBox.SelectedIndex = dropIndex;
			}
			dragIndex = ListBox.NoMatches;
		}
	}
}
