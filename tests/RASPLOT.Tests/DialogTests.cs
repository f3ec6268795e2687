using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace RASPLOT.Tests
{
	/// <summary>
	/// Flood Frequency, Help, About and the "?" buttons, driven as the user does through FormMain's
	/// menus and the forms' title-bar buttons (modeless forms only; Flood Frequency's menu opens
	/// FormFrequency modally, so the test opens it the same way without the modal loop).
	/// </summary>
	public class DialogTests
	{
		static readonly string settingsKey = "Software\\VB and VBA Program Settings\\" + FormMain.regName + "\\" + FormMain.regSectName1;

		static ToolStripItem FindMenuItem(Control root, string name)
		{
			foreach (ToolStrip strip in root.Controls.OfType<ToolStrip>())
			{
				foreach (ToolStripItem item in strip.Items)
				{
					ToolStripItem found = FindMenuItem(item, name);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		static ToolStripItem FindMenuItem(ToolStripItem item, string name)
		{
			if (item.Name == name)
				return item;
			ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
			if (dropDown != null)
			{
				foreach (ToolStripItem sub in dropDown.DropDownItems)
				{
					ToolStripItem found = FindMenuItem(sub, name);
					if (found != null)
						return found;
				}
			}
			return null;
		}

		/// <summary>The open help forms' guide addresses, closing those forms.</summary>
		static List<string> TakeHelpAddresses()
		{
			Application.DoEvents();
			List<string> addresses = new List<string>();
			foreach (FormOpenWebFile form in Application.OpenForms.OfType<FormOpenWebFile>().ToList())
			{
				addresses.Add(form.Controls["textBoxAddress"].Text);
				form.Close();
			}
			return addresses;
		}

		[Fact]
		public void FloodFrequencyEditsTheListTheGridAndTheDxfLegendRead()
		{
			try
			{
				using (FormMain main = new FormMain())
				{
					main.Show();
					Application.DoEvents();
					using (FormFrequency form = new FormFrequency())
					{
						form.Show();
						DataGridView grid = (DataGridView)form.Controls["dataGridViewFrequency"];
						Assert.Equal(Program.frequencyList.Count, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
						DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "1%-annual-chance");
						row.Cells[1].Value = "1% TEST FLOOD";
						row.Cells[3].Value = "6";
						grid.Rows.Add("5%-annual-chance", "5% ANNUAL CHANCE FLOOD", "WS20", "3", "SOLID");
						((Button)form.Controls["buttonOK"]).PerformClick();
					}
					frequencyClass f = Program.frequencyList.First(x => x.Frequency == "1%-annual-chance");
					Assert.Equal("1% TEST FLOOD", f.FrequencyText);
					Assert.Equal("6", f.Color);

					// The DXF legend labels the 1% row from the list.
					Program.profileNameList = new List<ProfileNameClass>();
					MemoryStream ms = new MemoryStream();
					using (StreamWriter sw = new StreamWriter(ms))
					{
						Assert.True(DXFProgram.CreateLegend(sw, 0f, 6500f, 95f, 140f, 500f, 5f, 1f, 1f, 1));
					}
					Assert.Contains("1% TEST FLOOD", Encoding.ASCII.GetString(ms.ToArray()));

					main.Close();
				}
				Assert.Contains("1%-annual-chance|1% TEST FLOOD|WS100|6|PHANTOM2", Program.getRegistryValue(settingsKey, "FREQUENCY"));

				// Next start: the profile grid offers the edited list's frequencies.
				using (FormMain main = new FormMain())
				{
					main.Show();
					Application.DoEvents();
					DataGridView profiles = (DataGridView)main.Controls.Find("dataGridViewProfile", true)[0];
					DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn)profiles.Columns["Frequency"];
					Assert.Contains("5%-annual-chance", column.Items.Cast<object>());
					Assert.Equal("1% TEST FLOOD", Program.frequencyList.First(x => x.Frequency == "1%-annual-chance").FrequencyText);
					main.Close();
				}
			}
			finally
			{
				Program.SaveRegistryValue(settingsKey, "FREQUENCY", Program.frequencyDefault);
			}
		}

		[Fact]
		public void AboutShowsTheProgramNameAndVersion()
		{
			using (FormMain main = new FormMain())
			{
				main.Show();
				Application.DoEvents();
				FindMenuItem(main, "aboutToolStripMenuItem1").PerformClick();
				FormAboutBox about = Application.OpenForms.OfType<FormAboutBox>().Single();
				string texts = string.Join("\n", about.Controls.Cast<Control>().Select(c => c.Text));
				Assert.Contains("RASPLOT v3 - 2024", texts);
				Assert.Contains("Version " + typeof(FormMain).Assembly.GetName().Version, texts);
				about.Close();
				main.Close();
			}
		}

		[Fact]
		public void HelpOpensTheUserGuide()
		{
			using (FormMain main = new FormMain())
			{
				main.Show();
				Application.DoEvents();
				FindMenuItem(main, "helpToolStripMenuItem1").PerformClick();
				string address = TakeHelpAddresses().Single();
				Assert.Equal(new Uri(Program.sysHelpFile.Replace('\\', Path.DirectorySeparatorChar)).AbsoluteUri, address);
				Assert.True(File.Exists(new Uri(address).LocalPath));
				main.Close();
			}
		}

		[Fact]
		public void TitleBarQuestionButtonOpensTheGuideAtTheFormsPage()
		{
			using (FormCadEditor editor = new FormCadEditor(""))
			{
				editor.Show();
				Application.DoEvents();
				Button help = editor.Controls.OfType<TheCodeKing.ActiveButtons.Controls.ActiveButton>().Single();
				Assert.Equal("?", help.Text);
				Assert.True(help.Visible);
				Assert.True(help.Right <= editor.ClientSize.Width && help.Left > editor.ClientSize.Width / 2 && help.Top < 10);
				help.PerformClick();
				Assert.EndsWith("/help/RASPLOT_User_Guide.pdf#page=48", TakeHelpAddresses().Single());
				editor.Close();
			}
		}

		[Fact]
		public void HelpButtonClickedOpensTheGuideAtTheFormsPage()
		{
			using (FormExportToFirm export = new FormExportToFirm())
			{
				export.Show();
				Application.DoEvents();
				typeof(Form).GetMethod("OnHelpButtonClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(export, new object[] { new CancelEventArgs() });
				Assert.EndsWith("/help/RASPLOT_User_Guide.pdf#page=72", TakeHelpAddresses().Single());
				export.Close();
			}
		}
	}
}
