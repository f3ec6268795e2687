/*
 * Opens the main window, lets it process pending messages, then checks its title, that it is
 * visible, and that two static values on Program are non-empty.
 */
using System.Windows.Forms;
using Xunit;

namespace RASPLOT.Tests
{
	public class StartupTests
	{
		[Fact]
		public void MainWindowLoadsWithItsChecksPassed()
		{
			Application.EnableVisualStyles();
			using (FormMain form = new FormMain())
			{
				form.Show();
				// Runs queued window messages so work posted during Show completes before the
				// checks.
				Application.DoEvents();
				Assert.Equal("RASPLOT v3 - 2024", form.Text);
				Assert.True(form.Visible);
				Assert.NotEqual("", Program.userDataPath);
				Assert.NotEmpty(Program.frequencyList);
				form.Close();
			}
		}
	}
}
