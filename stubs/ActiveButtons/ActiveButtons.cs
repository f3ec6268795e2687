// Stand-in for TheCodeKing.ActiveButtons.Controls (a library that adds buttons to a form's title bar),
// which cannot be had here. Only the members RASPLOT calls: ActiveMenu.GetInstance(form).Items with
// Add/Count/RemoveAt, and ActiveButton (Text, BackColor, Click). Each added button is shown as a small
// button in the form's top right corner (anchored there) and raises its Click when pressed.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TheCodeKing.ActiveButtons.Controls
{
	public interface IActiveItem
	{
		string Text { get; set; }
		Color BackColor { get; set; }
		event System.EventHandler Click;
	}

	public interface IActiveMenu
	{
		Collection<IActiveItem> Items { get; }
	}

	public class ActiveButton : Button, IActiveItem
	{
		public ActiveButton()
		{
			Size = new Size(24, 24);
			Anchor = AnchorStyles.Top | AnchorStyles.Right;
			TabStop = false;
		}
	}

	public class ActiveMenu : IActiveMenu
	{
		static readonly ConditionalWeakTable<Form, ActiveMenu> menus = new ConditionalWeakTable<Form, ActiveMenu>();

		public static IActiveMenu GetInstance(Form form)
		{
			return menus.GetValue(form, f => new ActiveMenu(f));
		}

		readonly ItemCollection items;

		ActiveMenu(Form form)
		{
			items = new ItemCollection(form);
		}

		public Collection<IActiveItem> Items
		{
			get { return items; }
		}

		class ItemCollection : Collection<IActiveItem>
		{
			readonly Form form;

			public ItemCollection(Form form)
			{
				this.form = form;
			}

			protected override void InsertItem(int index, IActiveItem item)
			{
				base.InsertItem(index, item);
				form.Controls.Add((Control)item);
				((Control)item).BringToFront();
				Arrange();
			}

			protected override void RemoveItem(int index)
			{
				form.Controls.Remove((Control)this[index]);
				base.RemoveItem(index);
				Arrange();
			}

			// First item rightmost, the next ones to its left.
			void Arrange()
			{
				int right = form.ClientSize.Width - 2;
				foreach (IActiveItem item in this)
				{
					Control c = (Control)item;
					right -= c.Width;
					c.Location = new Point(right, 2);
					right -= 2;
				}
			}
		}
	}
}
