/*
 * Main window that turns a HEC-RAS steady-flow project into a RASPLOT database and a DXF profile
 * drawing, and reopens such databases for editing. FormMain_Load checks support files and registry
 * settings, copies the system database into the user folder, and builds the profile grid columns
 * from the registry frequency list. Opening a project reads the project, current plan, geometry
 * and flow files into the header fields, planFileList, profileStatus and the grid. Extract Data
 * copies the system database to working.mdb, runs the ExtractHecRasProgram steps on it, optionally
 * narrows it to chosen streams, and copies the result to the user's database, which becomes
 * curDbPath. Most later commands first call UpdateDatabase, which writes the grid back and
 * rebuilds Program.profileNameList for DXF layers; the recent-file list and frequency list are
 * kept in HKCU registry values.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using ADODB;
using RASPLOT;

using System.Diagnostics;
using System.Linq;

namespace RASPLOT
{
	/// <summary>
	/// Holds the per-session state shared by the handlers: the current file paths, the per-project
	/// profile and plan lists, and the grid whose columns are always Profile, Frequency, Backwater
	/// Elevation and Backwater Text.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry key segment under HKCU\Software\VB and VBA Program Settings; with regSectName1
		/// it names the section holding FREQUENCY, HECRAS and the File1 to File5 recent paths, and
		/// regSectName1 is also passed to Program.CheckDatabase.
		/// </summary>
		public const string regName = "RASPLOT2013";
		public const string regSectName1 = "RASPLOT";
		public const string regSectName2 = "DXF EDITOR";

		/// <summary>
		/// Path of the RASPLOT database that commands act on; empty means none, and the edit,
		/// paneling, floodway-table and close-time saving code checks for that before touching a
		/// database.
		/// </summary>
		private string curDbPath = "";
		/// <summary>
		/// Project, plan, geometry, flow and output paths found by GetHecRasCurrentSetting; every
		/// rejection path resets them to empty.
		/// </summary>
		private string curProjectFile = "";
		private string curPlanFile = "";
		private string curGeomFile = "";
		private string curFlowFile = "";
		private string curOutFile = "";
		/// <summary>
		/// Trimmed fourth line of the project file, shown in textBoxUnit.
		/// </summary>
		private string unitName = "";

		/// <summary>
		/// One encroached profile of a plan: profileNum is the 1-based position counted through the
		/// plan's encroachment block, and profileName starts empty until a flow file's Profile
		/// Names= list fills it. Being a struct, it has to be copied out of the ArrayList, changed
		/// and written back, as the flow-file readers do.
		/// </summary>
		public struct encroachmentClass
		{
			public int profileNum;
			public string profileName;
		};
		/// <summary>
		/// One plan read from disk: its path, the geometry and flow paths built from the project
		/// base name, and its encroached profiles. encroachmentList is an ArrayList, so struct
		/// copies made by foreach still share and update the same list.
		/// </summary>
		public struct planFileClass
		{
			public string projectTitle;
			public string planFile;
			public string geomFile;
			public string flowFile;
			public ArrayList encroachmentList;
		};
		private ArrayList multipleProfileList = new ArrayList();
		/// <summary>
		/// Profile names in flow-file order, appended once per profile read.
		/// </summary>
		private ArrayList profileList = new ArrayList();
		/// <summary>
		/// One bool per profile in grid-row order, set true by ReadPlanFileForProfiles when the
		/// current plan encroaches that profile; comboBox_SelectedIndexChanged reads it to allow or
		/// refuse the Floodway frequency.
		/// </summary>
		private ArrayList profileStatus = new ArrayList();
		/// <summary>
		/// One planFileClass per plan read: the other plans first, added while the project file is
		/// scanned, then the current plan; the floodway plan and profile combo boxes are filled
		/// from it.
		/// </summary>
		private ArrayList planFileList = new ArrayList();

		/// <summary>
		/// Snapshot of the header fields copied from the text boxes and passed to
		/// ExtractHecRasProgram.SetProfiles.
		/// </summary>
		public hecrasInfoClass hecrasInfoData = new hecrasInfoClass();

		/// <summary>
		/// Buffered copy of one working-table row, used by UpdateDatabaseByStream to rebuild that
		/// table in stream order; profiles holds the prof1..profN columns in order.
		/// </summary>
		public struct workingClass
		{
			public string river;
			public string reach;
			public float rs;
			public string struc;
			public float lengthChnl;
			public float cumdist;
			public float minChEl;
			public float lowChord;
			public float highChord;
			public string labelLetter;
			public string labelText;
			public float[] profiles;
		};

		private System.ComponentModel.IContainer components;

		private GroupBox groupBox3;
		private TextBox textBoxUnit;
		private Label label8;
		private Label label2;
		private TextBox textBoxDescr;
		private Label label7;
		private Label label4;
		private Label label5;
		private TextBox textBoxGeometryPath;
		private Label label6;
		private TextBox textBoxFlowPath;
		private TextBox textBoxPlanTitle;
		private TextBox textBoxGeometryTitle;
		private TextBox textBoxHecRasVersion;
		private TextBox textBoxFlowTitle;
		private Label label3;
		private Label labelInputFile;
		private TextBox textBoxInputFile;
		private ToolStrip toolStrip1;
		private ImageList imageList1;
		private ToolStripButton toolStripButtonDXFEditor;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripButtonExtractData;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripButton toolStripButtonCreateDXF;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripButton toolStripButtonFloodwayTable;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripSplitButton toolStripButton8;
		private ToolStripSeparator toolStripSeparator8;
		private TextBox textBoxProjectTitle;
		private ToolStripSplitButton toolStripSplitButtonEditProfile;
		private ToolStripMenuItem editDatabaseToolStripMenuItem;
		private ToolStripMenuItem editLandmarkTableToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem panelingPlottingToolStripMenuItem;
		private ToolStripSplitButton toolStripSplitButton2;
		private ToolStripMenuItem setupHECRASToolStripMenuItem;
		private ToolStripMenuItem createBlankDatabaseToolStripMenuItem;
		private ProgressBar progressBar1;
		private ToolStripSplitButton toolStripSplitButtonOpenDataSource;
		private ToolStripMenuItem OpenDataSourceToolStripMenuItemHecras;
		private ToolStripMenuItem OpenDataSourceToolStripMenuItemRasplotDatabase;
		private HelpProvider helpProvider1;

		private GroupBox groupBox4;
		private DataGridView dataGridViewProfile;
		private TextBox textBoxHecRasProject;
		private Label label1;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripMenuItem exportToFIRMDatabaseToolStripMenuItem;
		private ToolStripMenuItem importFromFIRMDatabaseToolStripMenuItem;
		private ComboBox comboBoxFloodwayPlanFile;
		private Label label9;
		private TextBox textBoxPlanPath;
		private ComboBox comboBoxFloodwayProfiles;
		private Label label10;
		private ToolStripMenuItem editFloodwayTableToolStripMenuItem;
		private ToolStripMenuItem floodFrequencyToolStripMenuItem;
		private CheckBox checkBoxUseNodeName;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem convertOldRASPLOTDatabaseToolStripMenuItem;

		/// <summary>
		/// Drawing control whose active document CreateHatch uses to open, hatch and resave a DXF;
		/// the designer places it at x 710, outside the 670-pixel-wide client area.
		/// </summary>
		private vdControls.vdFramedControl vdFramedControl2;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem mergePDFFilesToolStripMenuItem;
		private ToolTip toolTip1;

		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem toolStripMenuItemFile1;
		private ToolStripMenuItem toolStripMenuItemFile2;
		private ToolStripMenuItem toolStripMenuItemFile3;
		private Cachedfdt_ngvd cachedfdt_ngvd1;
		private Cachedfdt_ngvd cachedfdt_ngvd2;
		private ToolStripMenuItem helpToolStripMenuItem1;
		private ToolStripMenuItem aboutToolStripMenuItem1;

		public FormMain()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs the startup checks in dependency order and ends the process with exit code -9999 at
		/// the first failure: programSettingsData must exist before GetRegistry fills it, the user
		/// folder must be known before GetSystemDatabase copies into it, and GetFrequency builds
		/// the grid columns that every later Rows.Add relies on.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			int exitCode = -9999;

			// Commands that need a loaded project or database stay disabled until an open
			// succeeds.
			toolStripButtonExtractData.Enabled = false;
			toolStripSplitButtonEditProfile.Enabled = false;
			toolStripButtonCreateDXF.Enabled = false;
			toolStripButtonFloodwayTable.Enabled = false;

			Program.programSettingsData = new programSettingsClass();

			if (!CheckSystemFiles())
			{
				Environment.Exit(exitCode);
			}
			// GetRegistry also creates missing registry sections, which GetFrequency and the
			// recent-file methods read next.
			if (!GetRegistry())
			{
				Environment.Exit(exitCode);
			}
			// An empty user folder path stops startup, since the system database copy and
			// working.mdb are placed there.
			Program.userDataPath = Program.GetUserFolder();
			if (Program.userDataPath == "")
			{
				Environment.Exit(exitCode);
			}

			if (!GetSystemDatabase())
			{
				Environment.Exit(exitCode);
			}
			if (!GetFrequency())
			{
				Environment.Exit(exitCode);
			}
			if (!SetHelpFiles())
			{
				Environment.Exit(exitCode);
			}
			// getHistoryFiles must run before setHistoryFileControls, which sizes and hides the
			// recent-file items from the text it sets.
			getHistoryFiles();
			setHistoryFileControls();

		}

		/// <summary>
		/// Keeps a three-entry recent-file list in registry values File1 to File3. Stored paths
		/// that no longer exist become "no" in the registry and empty here. A file already in the
		/// list changes nothing; a new one goes into File1 and the surviving older entries shift
		/// down, skipping empty slots. Example: File1=A, File2 empty, File3=C, then opening D gives
		/// File1=D, File2=A, File3=C.
		/// </summary>
		private void setHistoryFiles(string inFile)
		{
			string keyName = "Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1;
			string file1 = Program.getRegistryValue(keyName, "File1");
			string file2 = Program.getRegistryValue(keyName, "File2");
			string file3 = Program.getRegistryValue(keyName, "File3");

			// File.Exists is false for "no" and for empty text, so unused slots are rewritten as
			// "no" on every call.
			try
			{
				if (!System.IO.File.Exists(file1)) { file1 = ""; Program.SaveRegistryValue(keyName, "File1", "no"); }
			}
			catch
			{
				file1 = ""; Program.SaveRegistryValue(keyName, "File1", "no");
			}
			try
			{
				if (!System.IO.File.Exists(file2)) { file2 = ""; Program.SaveRegistryValue(keyName, "File2", "no"); }
			}
			catch
			{
				file2 = ""; Program.SaveRegistryValue(keyName, "File2", "no");
			}
			try
			{
				if (!System.IO.File.Exists(file3)) { file3 = ""; Program.SaveRegistryValue(keyName, "File3", "no"); }
			}
			catch
			{
				file3 = ""; Program.SaveRegistryValue(keyName, "File3", "no");
			}
			// Only a path not already present is inserted; reopening a listed file leaves the
			// order as it is.
			if (inFile != file1 && inFile != file2 && inFile != file3)
			{
				Program.SaveRegistryValue(keyName, "File1", inFile);
				if (file1 != "")
				{
					Program.SaveRegistryValue(keyName, "File2", file1);
					if (file2 != "")
					{
						Program.SaveRegistryValue(keyName, "File3", file2);
					}
					else if (file3 != "")
					{
						Program.SaveRegistryValue(keyName, "File3", file3);
					}
				}
				else if (file2 != "")
				{
					Program.SaveRegistryValue(keyName, "File2", file2);
					if (file3 != "")
					{
						Program.SaveRegistryValue(keyName, "File3", file3);
					}
				}
				else if (file3 != "")
				{
					Program.SaveRegistryValue(keyName, "File2", file3);
				}
			}
		}
		/// <summary>
		/// Reads the same three registry values, clears out paths that no longer exist the same way
		/// setHistoryFiles does, and puts the surviving paths into the three recent-file menu
		/// items, with empty text for the rest.
		/// </summary>
		private void getHistoryFiles()
		{
			string keyName = "Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1;
			string file1 = Program.getRegistryValue(keyName, "File1");
			string file2 = Program.getRegistryValue(keyName, "File2");
			string file3 = Program.getRegistryValue(keyName, "File3");

			try
			{
				if (!System.IO.File.Exists(file1)) { file1 = ""; Program.SaveRegistryValue(keyName, "File1", "no"); }
			}
			catch
			{
				file1 = ""; Program.SaveRegistryValue(keyName, "File1", "no");
			}
			try
			{
				if (!System.IO.File.Exists(file2)) { file2 = ""; Program.SaveRegistryValue(keyName, "File2", "no"); }
			}
			catch
			{
				file2 = ""; Program.SaveRegistryValue(keyName, "File2", "no");
			}
			try
			{
				if (!System.IO.File.Exists(file3)) { file3 = ""; Program.SaveRegistryValue(keyName, "File3", "no"); }
			}
			catch
			{
				file3 = ""; Program.SaveRegistryValue(keyName, "File3", "no");
			}

			if (file1 != "")
			{
				toolStripMenuItemFile1.Text = file1;
			}
			else
			{
				toolStripMenuItemFile1.Text = "";
			}
			if (file2 != "")
			{
				toolStripMenuItemFile2.Text = file2;
			}
			else
			{
				toolStripMenuItemFile2.Text = "";
			}
			if (file3 != "")
			{
				toolStripMenuItemFile3.Text = file3;
			}
			else
			{
				toolStripMenuItemFile3.Text = "";
			}

		}
		/// <summary>
		/// Shows a recent-file item only when it holds a path; empty text or the designer
		/// placeholder (HistoryFile1, HistoryFile2, HistoryFile3) hides it.
		/// </summary>
		private void setHistoryFileControls()
		{

			if (toolStripMenuItemFile1.Text == "" || toolStripMenuItemFile1.Text == "HistoryFile1")
			{
				toolStripMenuItemFile1.Visible = false;
			}
			else
			{
				toolStripMenuItemFile1.Visible = true;
				// With AutoSize off the width is set by hand at 9 pixels per character, so a
				// 40-character path gives a 360-pixel item.
				toolStripMenuItemFile1.AutoSize = false;
				toolStripMenuItemFile1.Width = (toolStripMenuItemFile1.Text.Length * 9);
			}
			if (toolStripMenuItemFile2.Text == "" || toolStripMenuItemFile2.Text == "HistoryFile2")
			{
				toolStripMenuItemFile2.Visible = false;
			}
			else
			{
				toolStripMenuItemFile2.Visible = true;
				toolStripMenuItemFile2.AutoSize = false;
				toolStripMenuItemFile2.Width = (toolStripMenuItemFile2.Text.Length * 9);
			}
			if (toolStripMenuItemFile3.Text == "" || toolStripMenuItemFile3.Text == "HistoryFile3")
			{
				toolStripMenuItemFile3.Visible = false;
			}
			else
			{
				toolStripMenuItemFile3.Visible = true;
				toolStripMenuItemFile3.AutoSize = false;
				toolStripMenuItemFile3.Width = (toolStripMenuItemFile3.Text.Length * 9);
			}
			// The separator above the recent files is shown when at least one item has text.
			if (toolStripMenuItemFile1.Text != "" || toolStripMenuItemFile2.Text != "" || toolStripMenuItemFile3.Text != "")
			{
				toolStripSeparator11.Visible = true;
			}
			else
			{
				toolStripSeparator11.Visible = false;
			}

		}
		/// <summary>
		/// Resets every displayed field, both combo boxes, the current paths and the per-project
		/// lists, so the next open starts from empty state. The open handlers call it first, and
		/// GetHecRasCurrentSetting calls it on each rejection, which also empties textBoxInputFile.
		/// </summary>
		private void ClearControlContents()
		{
			dataGridViewProfile.Rows.Clear();
			textBoxInputFile.Text = "";
			textBoxHecRasProject.Text = "";
			textBoxProjectTitle.Text = "";
			textBoxHecRasVersion.Text = "";
			textBoxPlanPath.Text = "";
			textBoxPlanTitle.Text = "";
			textBoxGeometryPath.Text = "";
			textBoxGeometryTitle.Text = "";
			textBoxFlowPath.Text = "";
			textBoxFlowTitle.Text = "";
			textBoxDescr.Text = "";
			textBoxUnit.Text = "";
			comboBoxFloodwayProfiles.Text = "";
			comboBoxFloodwayPlanFile.Text = "";
			comboBoxFloodwayPlanFile.Items.Clear();
			comboBoxFloodwayProfiles.Items.Clear();

			curDbPath = "";
			curProjectFile = "";
			curPlanFile = "";
			curGeomFile = "";
			curFlowFile = "";
			curOutFile = "";

			// New list objects replace the old ones, so profile, status and plan data from the
			// previous project are no longer reachable from this form.
			multipleProfileList = new ArrayList();
			profileList = new ArrayList();
			profileStatus = new ArrayList();
			planFileList = new ArrayList();
			hecrasInfoData = new hecrasInfoClass();
		}
		/// <summary>
		/// Points the form's F1 help at RASPLOT.CHM beside the executable, opened at its table of
		/// contents. The second HelpNamespace assignment replaces the first, so the CHM path is the
		/// one kept. It returns false only if something here throws, which stops startup.
		/// </summary>
		private bool SetHelpFiles()
		{
			try
			{
				helpProvider1.HelpNamespace = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\HELP\\RASPLOT.HLP";
				string helpFilePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\RASPLOT.CHM";
				helpProvider1.HelpNamespace = helpFilePath;

				helpProvider1.SetHelpNavigator(this, HelpNavigator.TableOfContents);
				helpProvider1.SetShowHelp(this, true);
				return true;
				
			}
			catch
			{
				Program.ShowMessage("Cannot locate the HELP file.");
				return false;
			}
		}
		/// <summary>
		/// Tries the Jet lock setting under the Wow6432Node view first and the native key only when
		/// that attempt returns false; the result is true only when the native-key attempt runs and
		/// succeeds.
		/// </summary>
		private bool ChangeRegistry()
		{
			bool rtnStatus = false;
			if (!GetRegistryMaxLocksPerFileWin7())
			{
				if (GetRegistryMaxLocksPerFile())
				{
					rtnStatus = true;
				}
			}
			return rtnStatus;
		}
		/// <summary>
		/// Loads the flood frequency definitions from the FREQUENCY registry value into
		/// Program.frequencyList, then builds the four profile-grid columns. The value is a list of
		/// entries separated by ';', each with five '|' fields: frequency, frequency text, layer,
		/// color and line type.
		/// </summary>
		private bool GetFrequency()
		{
			try
			{
				Program.frequencyList = new List<frequencyClass>();
				frequencyClass fData;
				string rtnValue = Program.getRegistryValue("Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1, "FREQUENCY");
				// An empty value, the older default, or a value without a WS1PLUS entry is
				// replaced by Program.frequencyDefault and saved back before parsing.
				if (rtnValue == "")
				{
					rtnValue = Program.frequencyDefault;
					Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1, "FREQUENCY", rtnValue);
				}
				else if (rtnValue == Program.frequencyDefaultOld)
				{
					rtnValue = Program.frequencyDefault;
					Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1, "FREQUENCY", rtnValue);
				}
				else if (!(rtnValue.Contains("WS1PLUS")))
				{
					rtnValue = Program.frequencyDefault;
					Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1, "FREQUENCY", rtnValue);
				}

				bool hasInvalidEntry = false;
				string[] entries = rtnValue.Split(';');
				string[] fields;
				// Entries with a blank frequency, layer, color or line type are skipped, but a
				// blank frequency text is allowed.
				foreach (string t in entries)
				{
					fields = t.Split('|');
					// Any entry without exactly five fields stops the parse; a trailing ';' also
					// counts, since it yields an empty entry that splits into one field.
					if (fields.Length != 5)
					{
						hasInvalidEntry = true;
						break;
					}
					fData = new frequencyClass();
					fData.Frequency = fields[0];
					fData.FrequencyText = fields[1];
					fData.Layer = fields[2];
					fData.Color = fields[3];
					fData.Linetype = fields[4];
					if (fData.Frequency.Trim() != "" && fData.Layer.Trim() != "" && fData.Color.Trim() != "" && fData.Linetype.Trim() != "")
					{
						Program.frequencyList.Add(fData);
					}
				}
				// On a malformed entry everything parsed so far is dropped, and the default string
				// is saved and parsed instead.
				if (hasInvalidEntry)
				{
					Program.frequencyList.Clear();
					rtnValue = Program.frequencyDefault;
					Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1, "FREQUENCY", rtnValue);
					string[] defaultEntries = rtnValue.Split(';');
					foreach (string t in defaultEntries)
					{
						fields = t.Split('|');
						if (fields.Length != 5)
						{
							hasInvalidEntry = true;
							break;
						}
						fData = new frequencyClass();
						fData.Frequency = fields[0];
						fData.FrequencyText = fields[1];
						fData.Layer = fields[2];
						fData.Color = fields[3];
						fData.Linetype = fields[4];
						if (fData.Frequency.Trim() != "" && fData.Layer.Trim() != "" && fData.Color.Trim() != "" && fData.Linetype.Trim() != "")
						{
							Program.frequencyList.Add(fData);
						}
					}
				}

				dataGridViewProfile.CellValidating +=
					new DataGridViewCellValidatingEventHandler(
						dataGridViewProfile_CellValidating);

				dataGridViewProfile.EditingControlShowing +=
				new DataGridViewEditingControlShowingEventHandler(
					dataGridViewProfile_EditingControlShowing);

				// The Frequency column offers every loaded frequency plus a final "None";
				// comboBox_SelectedIndexChanged falls back to that last item when it refuses a
				// choice.
				DataGridViewComboBoxColumn column1 = new DataGridViewComboBoxColumn();

				column1.Name = "Frequency";
				column1.Width = 200;

				for (int i = 0; i < Program.frequencyList.Count; i++)
				{
					fData = Program.frequencyList[i];
					column1.Items.Add(fData.Frequency);
				}
				column1.Items.Add("None");

				DataGridViewColumn column2 = new DataGridViewTextBoxColumn();
				column2.Name = "Profile";
				column2.Width = 150;
				column2.ReadOnly = true;
				DataGridViewColumn column3 = new DataGridViewTextBoxColumn();
				column3.Name = "Backwater Elevation";
				column3.Width = 140;
				column3.ReadOnly = false;

				DataGridViewTextBoxColumn column4 = new DataGridViewTextBoxColumn();
				column4.Name = "Backwater Text";
				column4.Width = 120;
				column4.ReadOnly = false;
				column4.MaxInputLength = 255;

				// Columns are added as Profile, Frequency, Backwater Elevation, Backwater Text,
				// and every Rows.Add and index-based cell read in this form assumes that order
				// (cells 0 to 3).
				dataGridViewProfile.Columns.Add(column2);
				dataGridViewProfile.Columns.Add(column1);
				dataGridViewProfile.Columns.Add(column3);
				dataGridViewProfile.Columns.Add(column4);
				return true;
			}
			catch (Exception error)
			{
				Program.ShowMessage("Cannot get frequency data(" + error.Message + ").");
				return false;
			}
		}
		private void PopulateSurchargeValues()
		{
		}
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
		}
		private void hECRASProjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}
		private void toolStripSplitButtonOpenDataSource_ButtonClick(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// Reads the project file named in textBoxInputFile, then its current plan, geometry and
		/// flow files, fills the header text boxes and loads the profile grid. It returns true even
		/// when it rejects the project after clearing the form, so callers also check that
		/// textBoxInputFile is still set; false means an exception was caught.
		/// </summary>
		private bool GetHecRasCurrentSetting()
		{
			try
			{
				string projFile = textBoxInputFile.Text;
				System.IO.StreamReader objReader = new System.IO.StreamReader(projFile);
				string sLine = "";
				string projectTitle = "";
				string currentPlan = "";
				string currentPlanTitle = "";
				string versionNum = "";
				string geometryFile = "";
				string geometryTitle = "";
				string flowFile = "";
				string flowTitle = "";
				string fileContent = "";
				bool inDescription = false;
				long lineN = 0;
				bool stopRead = false;
				unitName = "";
				while ((sLine = objReader.ReadLine()) != null)
				{
					lineN = lineN + 1;
					// Unsteady File= sets stopRead, and the loop ends when the next line is read,
					// so the project is refused below as unsteady.
					if (stopRead == true)
					{
						break;
					}
					// The unit is taken by position from the fourth line, not from a key.
					if (lineN == 4)
					{
						unitName = sLine.Trim();
					}
					if (inDescription)
					{
						if (sLine.Trim() != "END DESCRIPTION:")
						{
							fileContent = fileContent + sLine;
						}
					}
					if (sLine.IndexOf("Unsteady File=") != -1)
					{
						if (sLine.Substring(0, 14) == "Unsteady File=")
						{
							stopRead = true;
						}
					}
					if (sLine.IndexOf("Proj Title=") != -1)
					{
						if (sLine.Substring(0, 11) == "Proj Title=")
						{
							projectTitle = sLine.Substring(11, sLine.Length - 11).Trim();
						}
					}
					if (sLine.IndexOf("Current Plan=") != -1)
					{
						// Example: Current Plan=p01 gives currentPlan P01 and currentPlanTitle
						// O01, the extensions of the plan file and of its output file.
						if (sLine.Substring(0, 13) == "Current Plan=")
						{
							currentPlan = sLine.Substring(13, sLine.Length - 13).Trim().ToUpper();
							currentPlanTitle = currentPlan.Replace('P', 'O');
						}
					}
					if (sLine.IndexOf("Plan File=") != -1)
					{
						if (sLine.Substring(0, 10) == "Plan File=")
						{
							string fPath=sLine.Substring(10, sLine.Length - 10).Trim().ToUpper();
							// Plans other than the current one are read into planFileList for
							// floodway selection; the comparison depends on Current Plan=
							// appearing earlier in the file. Example: project C:\Proj\creek.prj
							// with Plan File=p02 gives C:\Proj\creek.P02.
							if (fPath != currentPlan)
							{
								string planFile_other=projFile.Substring(0, projFile.Length-4)+"."+fPath;
								ReadPlanFileForProfiles_others(planFile_other);
							}
						}
					}
					if (sLine.IndexOf("Default Exp/Contr=") != -1)
					{
						// Both expansion and contraction values are parsed; a value that does not
						// convert throws, and the catch returns false.
						if (sLine.Substring(0, 18) == "Default Exp/Contr=")
						{
							string[] tempFactor = sLine.Substring(18, sLine.Length - 18).Trim().Split(',');
							float expansionFactor = System.Convert.ToSingle(tempFactor[0]);
							float contractionFactor = System.Convert.ToSingle(tempFactor[1]);
						}
					}
					if (sLine.Trim() == "BEGIN DESCRIPTION:")
					{
						inDescription = true;
					}
					if (sLine.Trim() == "END DESCRIPTION:")
					{
						inDescription = false;
					}
				}
				objReader.Close();
				// Unsteady projects are refused and every path and field is cleared.
				if (stopRead)
				{
					textBoxInputFile.Text = "";
					textBoxPlanPath.Text = "";
					textBoxGeometryPath.Text = "";
					textBoxFlowPath.Text = "";
					curProjectFile = "";
					curPlanFile = "";
					curGeomFile = "";
					curFlowFile = "";
					curOutFile = "";
					ClearControlContents();
					Program.ShowMessage("This is a HEC-RAS UNSTEADY FLOW model. \nRASPLOT works only with a HEC-RAS STEADY FLOW model.");
					return false;
				}
				if (currentPlan != "")
				{
					// Dropping the last three characters keeps the base name with its dot, so
					// C:\Proj\creek.prj with plan P01 gives C:\Proj\creek.P01 and output
					// C:\Proj\creek.O01.
					curPlanFile = projFile.Substring(0, projFile.Length - 3) + currentPlan;
					curOutFile = projFile.Substring(0, projFile.Length - 3) + currentPlanTitle;
					if (System.IO.File.Exists(curPlanFile))
					{
						// Both the plan file and its output file must exist; a missing output file
						// is reported as a model that has not been run.
						if (System.IO.File.Exists(curOutFile))
						{
							objReader = new System.IO.StreamReader(curPlanFile);
							while ((sLine = objReader.ReadLine()) != null)
							{
								// Plan title, version, geometry and flow keys come from the plan
								// file; for Plan Title= and Program Version= a match anywhere in
								// the line is enough.
								if (sLine.IndexOf("Plan Title=") != -1)
								{
									currentPlanTitle = sLine.Substring(11, sLine.Length - 11).Trim();
								}
								if (sLine.IndexOf("Program Version=") != -1)
								{
									versionNum = sLine.Substring(16, sLine.Length - 16).Trim();
								}
								if (sLine.IndexOf("Geom File=") != -1)
								{
									if (sLine.Substring(0, 10) == "Geom File=")
									{
										geometryFile = sLine.Substring(10, sLine.Length - 10).Trim();
									}
								}
								if (sLine.IndexOf("Flow File=") != -1)
								{
									if (sLine.Substring(0, 10) == "Flow File=")
									{
										flowFile = sLine.Substring(10, sLine.Length - 10).Trim();
									}
								}
							}
							objReader.Close();
							if (geometryFile != "" && flowFile != "")
							{
								curGeomFile = projFile.Substring(0, projFile.Length - 3) + geometryFile;
								curFlowFile = projFile.Substring(0, projFile.Length - 3) + flowFile;
								if (System.IO.File.Exists(curGeomFile) && System.IO.File.Exists(curFlowFile))
								{
									// Only the first Geom Title= and Flow Title= lines are used;
									// each reader stops there.
									objReader = new System.IO.StreamReader(curGeomFile);
									while ((sLine = objReader.ReadLine()) != null)
									{
										if (sLine.IndexOf("Geom Title=") != -1)
										{
											geometryTitle = sLine.Substring(11, sLine.Length - 11).Trim();
											break;
										}
									}
									objReader.Close();

									objReader = new System.IO.StreamReader(curFlowFile);
									while ((sLine = objReader.ReadLine()) != null)
									{
										if (sLine.IndexOf("Flow Title=") != -1)
										{
											flowTitle = sLine.Substring(11, sLine.Length - 11).Trim();
											break;
										}
									}
									objReader.Close();
									textBoxProjectTitle.Text = projectTitle;
									textBoxHecRasVersion.Text = versionNum;
									textBoxPlanPath.Text = curPlanFile;
									textBoxPlanPath.SelectionStart = textBoxPlanPath.TextLength;
									textBoxPlanPath.ScrollToCaret();
									textBoxGeometryPath.Text = curGeomFile;
									textBoxGeometryPath.SelectionStart = textBoxGeometryPath.TextLength;
									textBoxGeometryPath.ScrollToCaret();
									textBoxFlowPath.Text = curFlowFile;
									textBoxFlowPath.SelectionStart = textBoxFlowPath.TextLength;
									textBoxFlowPath.ScrollToCaret();
									textBoxPlanTitle.Text = currentPlanTitle;
									textBoxGeometryTitle.Text = geometryTitle;
									textBoxFlowTitle.Text = flowTitle;
									textBoxDescr.Text = fileContent;
									textBoxUnit.Text = unitName;
									toolStripButtonExtractData.Enabled = true;
									// The flow file is read first because it creates the grid rows
									// and the profileStatus entries that ReadPlanFileForProfiles
									// then marks; the plan is read only if the flow read
									// succeeded.
									if (GetProfileListFromFlowFile(curPlanFile, curFlowFile) && ReadPlanFileForProfiles(curPlanFile))
									{
									}
								}
								else
								{
									Program.ShowMessage("Missing the current geometry file (" + curGeomFile + ") or flow file (" + curFlowFile + ")");
									ClearControlContents();
								}
							}
							else
							{
								Program.ShowMessage("Missing the current geometry file (" + curGeomFile + ") or flow file (" + curFlowFile + ")");
								ClearControlContents();
							}
						}
						else
						{
							Program.ShowMessage("Missing the output file (" + curOutFile + ").\n Please run the model first.");
							ClearControlContents();
						}
					}
					else
					{
						textBoxInputFile.Text = "";
						textBoxGeometryPath.Text = "";
						textBoxFlowPath.Text = "";
						ClearControlContents();
						Program.ShowMessage("Missing the current plan file (" + currentPlan + ") or output file (" + curOutFile + ")");
						curProjectFile = "";
						curPlanFile = "";
						curGeomFile = "";
						curFlowFile = "";
						curOutFile = "";
					}
				}
				else
				{
					textBoxInputFile.Text = "";
					textBoxGeometryPath.Text = "";
					textBoxFlowPath.Text = "";
					ClearControlContents();
					Program.ShowMessage("This is not a HEC-RAS project file.");
					curProjectFile = "";
					curPlanFile = "";
					curGeomFile = "";
					curFlowFile = "";
					curOutFile = "";
				}
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "getHecRasCurrentSetting");
				return false;
			}
		}
		/// <summary>
		/// Fills the header fields and the profile grid from an existing RASPLOT database through a
		/// Jet OLE DB connection. If any read fails it clears the same controls and returns false.
		/// </summary>
		public bool PopulateDataControls(string dbPath)
		{
			dataGridViewProfile.Rows.Clear();
			textBoxHecRasProject.Text = "";
			textBoxProjectTitle.Text = "";
			textBoxHecRasVersion.Text = "";
			textBoxPlanPath.Text = "";
			textBoxPlanTitle.Text = "";
			textBoxGeometryPath.Text = "";
			textBoxGeometryTitle.Text = "";
			textBoxFlowPath.Text = "";
			textBoxFlowTitle.Text = "";
			textBoxDescr.Text = "";
			textBoxUnit.Text = "";
			comboBoxFloodwayPlanFile.Items.Clear();
			comboBoxFloodwayProfiles.Items.Clear();
			string cnnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
			Connection cnn = new ConnectionClass();
			Recordset rs = new RecordsetClass();
			try
			{
				cnn.Open(cnnstr, "", "", 0);
				string project = "";
				string title = "";
				string version = "";
				string planFile = "";
				string planTitle = "";
				string geometryFile = "";
				string geometryTitle = "";
				string flowFile = "";
				string flowTitle = "";
				string descr = "";
				string unit = "";
				string floodwayPlanFile = "";
				string floodwayProfile = "";
				rs.Open("Select * From hecrasInfo", cnn,
					CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				// hecrasInfo normally holds one row; with several, each field keeps the value of
				// the last row where it was not null.
				if (!rs.EOF && !rs.BOF)
				{
					rs.MoveFirst();
					while (!rs.EOF)
					{
						if (!System.Convert.IsDBNull(rs.Fields["project"].Value))
						{
							project = (string)rs.Fields["project"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["title"].Value))
						{
							title = (string)rs.Fields["title"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["version"].Value))
						{
							version = (string)rs.Fields["version"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["planFile"].Value))
						{
							planFile = (string)rs.Fields["planFile"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["planTitle"].Value))
						{
							planTitle = (string)rs.Fields["planTitle"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["geometryFile"].Value))
						{
							geometryFile = (string)rs.Fields["geometryFile"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["geometryTitle"].Value))
						{
							geometryTitle = (string)rs.Fields["geometryTitle"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["flowFile"].Value))
						{
							flowFile = (string)rs.Fields["flowFile"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["flowTitle"].Value))
						{
							flowTitle = (string)rs.Fields["flowTitle"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["description"].Value))
						{
							descr = (string)rs.Fields["description"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["unit"].Value))
						{
							unit = (string)rs.Fields["unit"].Value;
						}

						if (!System.Convert.IsDBNull(rs.Fields["floodwayPlanFile"].Value))
						{
							floodwayPlanFile = (string)rs.Fields["floodwayPlanFile"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["floodwayProfile"].Value))
						{
							floodwayProfile = (string)rs.Fields["floodwayProfile"].Value;
						}

						rs.MoveNext();
					}
				}
				rs.Close();
				textBoxHecRasProject.Text = project;
				textBoxProjectTitle.Text = title;
				textBoxHecRasVersion.Text = version;
				textBoxPlanPath.Text = planFile;
				textBoxPlanPath.SelectionStart = textBoxPlanPath.TextLength;
				textBoxPlanPath.ScrollToCaret();
				textBoxPlanTitle.Text = planTitle;
				textBoxGeometryTitle.Text = geometryTitle;
				textBoxGeometryPath.Text = geometryFile;
				textBoxGeometryPath.SelectionStart = textBoxGeometryPath.TextLength;
				textBoxGeometryPath.ScrollToCaret();
				textBoxFlowPath.Text = flowFile;
				textBoxFlowPath.SelectionStart = textBoxFlowPath.TextLength;
				textBoxFlowPath.ScrollToCaret();
				textBoxFlowTitle.Text = flowTitle;
				textBoxDescr.Text = descr;
				textBoxUnit.Text = unit;
				// The plan combo is set before the profile combo because setting its SelectedIndex
				// runs comboBoxFloodwayPlanFile_SelectedIndexChanged, which clears the profile
				// list.
				if (floodwayPlanFile != "")
				{
					comboBoxFloodwayPlanFile.SelectedIndex = comboBoxFloodwayPlanFile.Items.Add(floodwayPlanFile);
				}
				if (floodwayProfile != "")
				{
					comboBoxFloodwayProfiles.SelectedIndex = comboBoxFloodwayProfiles.Items.Add(floodwayProfile);
				}

				string name = "";
				string freq = "";
				string bElev = "";
				string bText = "";
				rs.Open("Select * From profiles", cnn,
					CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if (!rs.EOF && !rs.BOF)
				{
					rs.MoveFirst();
					while (!rs.EOF)
					{
						name = "";
						freq = "";
						bElev = "";
						bText = "";
						if (!System.Convert.IsDBNull(rs.Fields["profileName"].Value))
						{
							name = (string)rs.Fields["profileName"].Value;
						}

						if (!System.Convert.IsDBNull(rs.Fields["frequency"].Value))
						{
							freq = (string)rs.Fields["frequency"].Value;
						}
						if (!System.Convert.IsDBNull(rs.Fields["backwaterElev"].Value))
						{
							bElev = System.Convert.ToString(rs.Fields["backwaterElev"].Value);
						}
						if (!System.Convert.IsDBNull(rs.Fields["backwaterText"].Value))
						{
							bText = System.Convert.ToString(rs.Fields["backwaterText"].Value);
						}
						// Rows without a profile name are skipped. A blank stored frequency, or
						// one Program.MatchFrequency rejects, is replaced by Program.GetFrequency
						// for that profile name.
						if (name != "")
						{
							if (freq.Trim() == "")
							{
								freq = Program.GetFrequency(name);
							}
							else if (!Program.MatchFrequency(freq))
							{
								freq = Program.GetFrequency(name);
							}
							dataGridViewProfile.Rows.Add(name, freq, bElev, bText);
						}
						rs.MoveNext();
					}
				}
				rs.Close();
				cnn.Close();
				rs = null;
				cnn = null;
				return true;
			}
			catch (Exception e)
			{
				dataGridViewProfile.Rows.Clear();
				textBoxHecRasProject.Text = "";
				textBoxProjectTitle.Text = "";
				textBoxHecRasVersion.Text = "";
				textBoxPlanPath.Text = "";
				textBoxPlanTitle.Text = "";
				textBoxGeometryPath.Text = "";
				textBoxGeometryTitle.Text = "";
				textBoxFlowPath.Text = "";
				textBoxFlowTitle.Text = "";
				textBoxDescr.Text = "";
				textBoxUnit.Text = "";
				comboBoxFloodwayPlanFile.Items.Clear();
				comboBoxFloodwayProfiles.Items.Clear();
				// Closing the connection also closes its recordsets; one that is not open throws.
				try { cnn.Close(); } catch { }
				rs = null;
				cnn = null;
				Program.ShowErrorMessage(e, "populateDataControls");
				return false;
			}
		}

		/// <summary>
		/// Reads the flow file's profiles and adds one grid row, one profileList entry and one
		/// false profileStatus entry for each, then names the matching encroachment entries of
		/// planFile already in planFileList. Frequencies come from Program.GetFrequency, and the
		/// backwater cells start empty.
		/// </summary>
		private bool GetProfileListFromFlowFile(string planFile, string flowFile)
		{
			dataGridViewProfile.Rows.Clear();
			try
			{
				encroachmentClass encroachmentData;
				string profileName = "";
				int currentProfileNo = 0;
				string sLine;
				System.IO.StreamReader objReader = new System.IO.StreamReader(flowFile);
				string frequency = "";
				string backElev = "";
				string backText = "";
				while ((sLine = objReader.ReadLine()) != null)
				{
					if (sLine.IndexOf("Profile Names=") != -1)
					{
						if (sLine.Substring(0, 14) == "Profile Names=")
						{
							// Each comma-separated name is cleaned by Program.ReplaceExtraChar,
							// and currentProfileNo counts the names from 1.
							string[] result = sLine.Substring(14, sLine.Length - 14).Split(',');
							foreach (string s in result)
							{
								currentProfileNo = currentProfileNo + 1;
								profileName = s;
								profileName = Program.ReplaceExtraChar(profileName);
								frequency = Program.GetFrequency(profileName);
								profileList.Add(profileName);
								profileStatus.Add(false);
								dataGridViewProfile.Rows.Add(profileName, frequency, backElev, backText);

								// planFileClass is a struct, so pData is a copy, but its
								// encroachmentList is the shared ArrayList, so the write-back
								// changes the stored entry.
								foreach (planFileClass pData in planFileList)
								{
									if (pData.planFile == planFile)
									{
										for (int i = 0; i < pData.encroachmentList.Count; i++)
										{
											encroachmentData = (encroachmentClass)pData.encroachmentList[i];
											if ((encroachmentData.profileNum + 1) == currentProfileNo)
											{
												encroachmentData.profileName = profileName;
												pData.encroachmentList[i] = encroachmentData;
												break;
											}
										}
									}
								}
							}
						}
					}
					// Without names, profiles are numbered: a 3 in the second comma field after
					// the key adds rows PF 1, PF 2 and PF 3 with no frequency.
					if (sLine.IndexOf("Number of Flows and Profiles and Boundary=") != -1)
					{
						if (sLine.Substring(0, 42) == "Number of Flows and Profiles and Boundary=")
						{
							currentProfileNo = System.Convert.ToInt32(sLine.Substring(42, sLine.Length - 42).Split(',')[1]);
							for (int i = 0; i < currentProfileNo; i++)
							{
								profileName = "PF " + (i + 1);
								frequency = "";
								profileList.Add(profileName);
								profileStatus.Add(false);
								dataGridViewProfile.Rows.Add(profileName, frequency, backElev, backText);
								foreach (planFileClass pData in planFileList)
								{
									if (pData.planFile == planFile)
									{
										for (int i1 = 0; i1 < pData.encroachmentList.Count; i1++)
										{
											encroachmentData = (encroachmentClass)pData.encroachmentList[i1];
											if ((encroachmentData.profileNum + 1) == currentProfileNo)
											{
												encroachmentData.profileName = profileName;
												pData.encroachmentList[i1] = encroachmentData;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
				objReader.Close();
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "getProfilefromFlowFile");
				return false;
			}
		}
		/// <summary>
		/// Same Profile Names= parsing as GetProfileListFromFlowFile, but it only writes profile
		/// names into the encroachment entries of planFile and leaves the grid and status lists
		/// alone. The open handlers call it for each plan that has encroachments, so the floodway
		/// profile combo can show names.
		/// </summary>
		private bool GetProfileListFromFlowFile_other(string planFile, string flowFile)
		{
			string profileName = "";
			int currentProfileNo = 0;
			try
			{
				string sLine;
				System.IO.StreamReader objReader = new System.IO.StreamReader(flowFile);
				while ((sLine = objReader.ReadLine()) != null)
				{
					if (sLine.IndexOf("Profile Names=") != -1)
					{
						if (sLine.Substring(0, 14) == "Profile Names=")
						{
							string[] result = sLine.Substring(14, sLine.Length - 14).Split(',');
							foreach (string s in result)
							{
								currentProfileNo = currentProfileNo + 1;
								profileName = s;
								profileName = Program.ReplaceExtraChar(profileName);
								foreach (planFileClass pData in planFileList)
								{
									if (pData.planFile == planFile)
									{
										encroachmentClass encroachmentData;
										for (int i = 0; i < pData.encroachmentList.Count; i++)
										{
											encroachmentData = (encroachmentClass)pData.encroachmentList[i];
											if ((encroachmentData.profileNum + 1) == currentProfileNo)
											{
												encroachmentData.profileName = profileName;
												pData.encroachmentList[i] = encroachmentData;
												break;
											}
										}
									}
								}
							}
						}
					}
				}
				objReader.Close();
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "getProfilefromFlowFile_other");
				return false;
			}
		}
		/// <summary>
		/// Returns the trimmed fourth line of the project file (lineN is 3 there because it is
		/// incremented after the check), or empty text for a shorter file or an error.
		/// </summary>
		private string ReadProjectFile(string projFile)
		{
			try
			{
				long lineN = 0;
				string line;

				System.IO.StreamReader objReader = new System.IO.StreamReader(projFile);
				string rtnPlanFile = "";
				while ((line = objReader.ReadLine()) != null)
				{
					if (lineN == 3)
					{
						rtnPlanFile = line.Trim();
						break;
					}
					lineN = lineN + 1;
				}
				objReader.Close();
				return rtnPlanFile;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "readProjectFile");
				return "";
			}
		}
		/// <summary>
		/// Reads the current plan: shows its title, geometry and flow paths, and collects the
		/// profiles that have an encroachment method into a new planFileClass appended to
		/// planFileList. It also marks those profiles in profileStatus, so
		/// GetProfileListFromFlowFile must already have created the status entries.
		/// </summary>
		private bool ReadPlanFileForProfiles(string planFile)
		{
			try
			{
				ArrayList tempEncroachment = new ArrayList();
				encroachmentClass encroachmentData;
				planFileClass planData;
				planData = new planFileClass();
				string line;
				string tempString;
				float encroach_method = 0f;
				int encroach_count = 0;
				float encroach_node = 0f;
				float x1;
				int x2;
				int profileCount = 0;
				int encroachLineCount = 0;
				int profileEncroachMethod = -9999;
				int lineEntryCount = 0;
				int j, j2;
				planData.planFile = planFile;
				System.IO.StreamReader objReader = new System.IO.StreamReader(planFile);
				while ((line = objReader.ReadLine()) != null)
				{

					if (line.IndexOf("Proj Title=") != -1)
					{
						if (line.Substring(0, 11) == "Proj Title=")
						{
							textBoxPlanTitle.Text = line.Substring(11, line.Length - 11).Trim();
						}
					}
					if (line.IndexOf("Geom File=") != -1)
					{
						if (line.Substring(0, 10) == "Geom File=")
						{
							// Paths are the project path minus its 3-character extension plus the
							// value in upper case; for example, creek.prj with g01 gives
							// creek.G01.
							tempString = textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 3) + line.Substring(10, line.Length - 10).Trim().ToUpper();
							textBoxGeometryPath.Text = tempString;
							textBoxGeometryPath.SelectionStart = textBoxGeometryPath.TextLength;
							textBoxGeometryPath.ScrollToCaret();
							planData.geomFile = tempString;
						}
					}
					if (line.IndexOf("Flow File=") != -1)
					{
						if (line.Substring(0, 10) == "Flow File=")
						{
							tempString = textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 3) + line.Substring(10, line.Length - 10).Trim().ToUpper();
							textBoxFlowPath.Text = tempString;
							textBoxFlowPath.SelectionStart = textBoxFlowPath.TextLength;
							textBoxFlowPath.ScrollToCaret();
							planData.flowFile = tempString;
						}
					}

					if (line.IndexOf("Encroach Param=") != -1)
					{
						// The fourth comma field sets both encroach_method and encroach_count; a
						// positive value turns on node parsing and sets how many data lines follow
						// each Encroach Node= line.
						if (line.Substring(0, 15) == "Encroach Param=")
						{
							tempString = line.Substring(15, line.Length - 15).Trim();
							string[] tempString1 = tempString.Split(',');
							int encroach_type = System.Convert.ToInt32(tempString1[0]);
							encroach_method = System.Convert.ToSingle(tempString1[3]);
							encroach_count = System.Convert.ToInt32(tempString1[3]);
							// The line count for a value n is (n-1)/3 rounded to nearest by
							// Convert.ToInt32, plus one when the rounding went down, and at least
							// one. Example: n=8 gives 7/3=2.33, rounded to 2 with a remainder
							// above 0, so 3 lines; n=6 gives 5/3=1.67, rounded to 2, so 2 lines.
							if (encroach_method > 0)
							{
								encroach_method = encroach_method - 1;
								x1 = encroach_method / 3;
								x2 = System.Convert.ToInt32(x1);
								encroachLineCount = 0;
								if (x2 < 1)
								{
									encroachLineCount = 1;
								}
								else if (x1 - x2 > 0)
								{
									encroachLineCount = x2 + 1;
								}
								else
								{
									encroachLineCount = x2;
								}
							}
						}
					}
					if (line.IndexOf("Encroach River=") != -1)
					{
						if (line.Substring(0, 15) == "Encroach River=")
						{
							tempString = line.Substring(15, line.Length - 15).Trim();
						}
					}
					if (line.IndexOf("Encroach Reach=") != -1)
					{
						if (line.Substring(0, 15) == "Encroach Reach=")
						{
							tempString = line.Substring(15, line.Length - 15).Trim();
						}
					}
					// Encroachment data are read only after a positive Encroach Param= has set the
					// method and the line count.
					if (line.IndexOf("Encroach Node=") != -1 && encroach_method > 0)
					{
						if (line.Substring(0, 14) == "Encroach Node=")
						{
							tempString = line.Substring(14, line.Length - 14).Trim();
							// Asterisks are stripped before the node station is parsed.
							tempString = tempString.Replace("*", "");
							encroach_node = System.Convert.ToSingle(tempString);
							profileCount = 0;
							lineEntryCount = 0;
							// The data lines are read directly from the reader, so they are
							// consumed here and never reach the key checks of the outer loop.
							for (j = 1; j <= encroachLineCount; j++)
							{
								line = objReader.ReadLine();
								lineEntryCount = 0;
								// Each data line holds up to three 24-character slots at offsets
								// 0, 24 and 48, each split into three 8-character fields, the
								// first being the profile's encroachment method. profileCount
								// keeps counting across lines, so the second slot of line two is
								// profile 5.
								for (j2 = 0; j2 < 72; j2 = j2 + 24)
								{
									profileCount = profileCount + 1;
									lineEntryCount = lineEntryCount + 1;
									// Parsing stops once profileCount passes encroach_count or the
									// line runs out.
									if (profileCount > encroach_count)
									{
										break;
									}
									tempString = line.Substring(j2, line.Length - j2);
									if (tempString == "")
									{
										break;
									}
									profileEncroachMethod = -9999;
									if (tempString.Substring(0, 8).Trim() != "")
									{
										profileEncroachMethod = System.Convert.ToInt32(tempString.Substring(0, 8).Trim());
									}
									if (tempString.Substring(8, 8).Trim() != "")
									{
										float backElev = System.Convert.ToSingle(tempString.Substring(8, 8).Trim());
									}
									if (tempString.Substring(16, 8).Trim() != "")
									{
										float surchWS = System.Convert.ToSingle(tempString.Substring(16, 8).Trim());
									}
									// A method of 1 or more marks the profile as encroached; a
									// blank method field leaves the -9999 marker, and that profile
									// is skipped.
									if (profileEncroachMethod >= 1)
									{
										// With a single profile the flag always goes to index 0.
										if (profileStatus.Count == 1)
										{
											profileStatus[0] = true;
										}
										else
										{
											profileStatus[profileCount] = true;
										}
										encroachmentData = new encroachmentClass();
										encroachmentData.profileNum = profileCount;
										encroachmentData.profileName = "";
										// encroachmentClass compares by value and its name is
										// still empty here, so a profile already listed from an
										// earlier node is not added twice.
										if (!tempEncroachment.Contains(encroachmentData))
										{
											tempEncroachment.Add(encroachmentData);
										}
									}
								}
							}
						}
					}
				}
				objReader.Close();
				objReader = null;
				// The plan is appended even when it has no encroachments; the open handlers skip
				// such plans when filling the floodway combo.
				planData.encroachmentList = tempEncroachment;
				planFileList.Add(planData);
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "readPlanFileForProfiles");
				return false;
			}
		}
		/// <summary>
		/// Same parsing as ReadPlanFileForProfiles, but for a plan other than the current one: it
		/// only fills a planFileClass (title, paths, encroached profiles) and appends it to
		/// planFileList, touching no text box and no profileStatus. A missing plan file is skipped
		/// with a true result.
		/// </summary>
		private bool ReadPlanFileForProfiles_others(string planFile)
		{
			if (!(System.IO.File.Exists(planFile)))
			{
				return true;
			}
			try
			{
				ArrayList tempEncroachment = new ArrayList();
				encroachmentClass encroachmentData;
				planFileClass planData;
				planData = new planFileClass();
				string line;
				string tempString;
				float encroach_method = 0f;
				int encroach_count = 0;
				float encroach_node = 0f;
				float x1;
				int x2;
				int profileCount = 0;
				int encroachLineCount = 0;
				int profileEncroachMethod = -9999;
				int lineEntryCount = 0;
				int j, j2;
				planData.planFile = planFile;
				System.IO.StreamReader objReader = new System.IO.StreamReader(planFile);
				while ((line = objReader.ReadLine()) != null)
				{

					if (line.IndexOf("Proj Title=") != -1)
					{
						if (line.Substring(0, 11) == "Proj Title=")
						{
							planData.projectTitle = line.Substring(11, line.Length - 11).Trim();
						}
					}
					if (line.IndexOf("Geom File=") != -1)
					{
						if (line.Substring(0, 10) == "Geom File=")
						{
							tempString = textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 3) + line.Substring(10, line.Length - 10).Trim().ToUpper();
							planData.geomFile = tempString;
						}
					}
					if (line.IndexOf("Flow File=") != -1)
					{
						if (line.Substring(0, 10) == "Flow File=")
						{
							tempString = textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 3) + line.Substring(10, line.Length - 10).Trim().ToUpper();
							planData.flowFile = tempString;
						}
					}
					if (line.IndexOf("Encroach Param=") != -1)
					{
						if (line.Substring(0, 15) == "Encroach Param=")
						{
							tempString = line.Substring(15, line.Length - 15).Trim();
							string[] tempString1 = tempString.Split(',');
							int encroach_type = System.Convert.ToInt32(tempString1[0]);
							encroach_method = System.Convert.ToSingle(tempString1[3]);
							encroach_count = System.Convert.ToInt32(tempString1[3]);
							if (encroach_method > 0)
							{
								encroach_method = encroach_method - 1;
								x1 = encroach_method / 3;
								x2 = System.Convert.ToInt32(x1);
								encroachLineCount = 0;
								if (x2 < 1)
								{
									encroachLineCount = 1;
								}
								else if (x1 - x2 > 0)
								{
									encroachLineCount = x2 + 1;
								}
								else
								{
									encroachLineCount = x2;
								}
							}
						}
					}
					if (line.IndexOf("Encroach River=") != -1)
					{
						if (line.Substring(0, 15) == "Encroach River=")
						{
							tempString = line.Substring(15, line.Length - 15).Trim();
						}
					}
					if (line.IndexOf("Encroach Reach=") != -1)
					{
						if (line.Substring(0, 15) == "Encroach Reach=")
						{
							tempString = line.Substring(15, line.Length - 15).Trim();
						}
					}
					if (line.IndexOf("Encroach Node=") != -1 && encroach_method > 0)
					{
						if (line.Substring(0, 14) == "Encroach Node=")
						{
							tempString = line.Substring(14, line.Length - 14).Trim();
							tempString = tempString.Replace("*", "");
							encroach_node = System.Convert.ToSingle(tempString);
							profileCount = 0;
							lineEntryCount = 0;
							for (j = 1; j <= encroachLineCount; j++)
							{
								line = objReader.ReadLine();
								lineEntryCount = 0;
								for (j2 = 0; j2 < 72; j2 = j2 + 24)
								{
									profileCount = profileCount + 1;
									lineEntryCount = lineEntryCount + 1;
									if (profileCount > encroach_count)
									{
										break;
									}
									tempString = line.Substring(j2, line.Length - j2);
									if (tempString == "")
									{
										break;
									}
									profileEncroachMethod = -9999;
									if (tempString.Substring(0, 8).Trim() != "")
									{
										profileEncroachMethod = System.Convert.ToInt32(tempString.Substring(0, 8).Trim());
									}
									if (tempString.Substring(8, 8).Trim() != "")
									{
										float backElev = System.Convert.ToSingle(tempString.Substring(8, 8).Trim());
									}
									if (tempString.Substring(16, 8).Trim() != "")
									{
										float surchWS = System.Convert.ToSingle(tempString.Substring(16, 8).Trim());
									}
									if (profileEncroachMethod >= 1)
									{
										encroachmentData = new encroachmentClass();
										encroachmentData.profileNum = profileCount;
										encroachmentData.profileName = "";
										if (!tempEncroachment.Contains(encroachmentData))
										{
											tempEncroachment.Add(encroachmentData);
										}
									}
								}
							}
						}
					}
				}
				objReader.Close();
				objReader = null;
				// Writes the plan path and its encroachment count to the console.
				Console.WriteLine("{0},{1}", planData.planFile, tempEncroachment.Count);
				planData.encroachmentList = tempEncroachment;
				planFileList.Add(planData);
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "readPlanFileForProfiles()");
				return false;
			}
		}

		/// <summary>
		/// Clears the program settings, looks for an installed ras.exe through the HKCU settings
		/// tree, makes sure the RASPLOT and DXFEDITOR sections exist, and loads the stored HEC-RAS
		/// and recent-file paths. Any exception makes it return false and stops startup; a value
		/// missing under an existing section is one such case, since GetValue returns null and
		/// ToString throws.
		/// </summary>
		private bool GetRegistry()
		{
			string modelPath = "";
			Program.programSettingsData.dxfEditor_defaultDir = "";
			Program.programSettingsData.dxfEditor_file1 = "";
			Program.programSettingsData.dxfEditor_file2 = "";
			Program.programSettingsData.dxfEditor_file3 = "";
			Program.programSettingsData.dxfEditor_file4 = "";
			Program.programSettingsData.dxfEditor_file5 = "";
			Program.programSettingsData.dxfEditor_pdfFile = "";
			Program.programSettingsData.hec2Path = "";
			Program.programSettingsData.hecrasPath = "";
			Program.programSettingsData.rasplot_defaultDir = "";
			Program.programSettingsData.rasplot_printerDir = "";
			Program.programSettingsData.rasplot_printName = "";
			Program.programSettingsData.rasplot_printSize = "";
			Program.programSettingsData.rasplot_printXOffset = "";
			Program.programSettingsData.rasplot_printYOffset = "";
			Program.programSettingsData.rasplot_file1 = "";
			Program.programSettingsData.rasplot_file2 = "";
			Program.programSettingsData.rasplot_file3 = "";
			Program.programSettingsData.rasplot_file4 = "";
			Program.programSettingsData.rasplot_file5 = "";
			try
			{
				string hecrasPath = "";
				string keyName = "Software\\VB and VBA Program Settings";
				RegistryKey HKCUKey = Registry.CurrentUser;
				RegistryKey key = HKCUKey.OpenSubKey(keyName);
				string s = "";
				if (key != null)
				{
					// Each top-level subkey is searched depth-first by GetSubKey for a key named
					// HEC-RAS, and the first hit is used.
					foreach (string s1 in key.GetSubKeyNames())
					{
						s = GetSubKey(HKCUKey, keyName, s1);
						if (s != "")
						{
							break;
						}
					}
					if (s != "")
					{
						RegistryKey rgSys = HKCUKey.OpenSubKey(s);
						if (rgSys.SubKeyCount > 0)
						{
							foreach (string s1 in rgSys.GetSubKeyNames())
							{
								// The subkey names along the path spell a folder, so stripping the
								// settings prefix gives a directory. Example: ...\VB and VBA
								// Program Settings\C:\Models\HEC-RAS with subkey 4.1.0 yields
								// C:\Models\HEC-RAS\4.1.0\ras.exe, which is used only if that file
								// exists.
								if (s1 == "4.1.0")
								{
									modelPath = s.Substring(keyName.Length + 1, s.Length - keyName.Length - 1) + "\\" + s1 + "\\ras.exe";
									if (System.IO.File.Exists(modelPath))
									{
										hecrasPath = modelPath;
										break;
									}
									else
									{
										hecrasPath = "";
										break;
									}
								}
							}
						}
					}
				}
				// The RASPLOT key and its section are created when absent, so later reads and
				// SaveRegistryValue calls find them.
				keyName = "Software\\VB and VBA Program Settings\\" + regName;
				key = HKCUKey.OpenSubKey(keyName);
				if (key == null)
				{
					key = HKCUKey.CreateSubKey(keyName);
				}
				keyName = "Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1;
				key = HKCUKey.OpenSubKey(keyName);
				// A newly created section is seeded with defaults, where "no" stands for an unset
				// path. Values are written only on created keys, since OpenSubKey without the
				// writable flag returns a read-only key.
				if (key == null)
				{
					key = HKCUKey.CreateSubKey(keyName);
					key.SetValue("FREQUENCY", "");
					key.SetValue("HECRAS", "no");
					key.SetValue("HEC2", "no");
					key.SetValue("DefaultDir", "no");
					key.SetValue("PrinterName", "no");
					key.SetValue("PrinterDir", "no");
					key.SetValue("PrinterSize", "no");
					key.SetValue("File1", "no");
					key.SetValue("File2", "no");
					key.SetValue("File3", "no");
					key.SetValue("File4", "no");
					key.SetValue("File5", "no");
				}
				else
				{
					// A stored HECRAS path is used only when the search found nothing and that
					// file exists.
					if (hecrasPath == "" && System.IO.File.Exists(key.GetValue("HECRAS").ToString()))
					{
						hecrasPath = key.GetValue("HECRAS").ToString();
					}
					// Each recent-file path is kept only when it is set, is not "no", and still
					// exists on disk.
					if (key.GetValue("File1").ToString() != "" && key.GetValue("File1").ToString() != "no")
					{
						if (System.IO.File.Exists(key.GetValue("File1").ToString()))
						{
							Program.programSettingsData.rasplot_file1 = key.GetValue("File1").ToString();
						}
					}
					if (key.GetValue("File2").ToString() != "" && key.GetValue("File2").ToString() != "no")
					{
						if (System.IO.File.Exists(key.GetValue("File2").ToString()))
						{
							Program.programSettingsData.rasplot_file2 = key.GetValue("File2").ToString();
						}
					}
					if (key.GetValue("File3").ToString() != "" && key.GetValue("File3").ToString() != "no")
					{
						if (System.IO.File.Exists(key.GetValue("File3").ToString()))
						{
							Program.programSettingsData.rasplot_file3 = key.GetValue("File3").ToString();
						}
					}
					if (key.GetValue("File4").ToString() != "" && key.GetValue("File4").ToString() != "no")
					{
						if (System.IO.File.Exists(key.GetValue("File4").ToString()))
						{
							Program.programSettingsData.rasplot_file4 = key.GetValue("File4").ToString();
						}
					}
					if (key.GetValue("File5").ToString() != "" && key.GetValue("File5").ToString() != "no")
					{
						if (System.IO.File.Exists(key.GetValue("File5").ToString()))
						{
							Program.programSettingsData.rasplot_file5 = key.GetValue("File5").ToString();
						}
					}
				}
				// The DXFEDITOR section is only created with defaults here; its values are not
				// read in this method.
				keyName = "Software\\VB and VBA Program Settings\\" + regName + "\\DXFEDITOR";
				key = HKCUKey.OpenSubKey(keyName);
				if (key == null)
				{
					key = HKCUKey.CreateSubKey(keyName);
					key.SetValue("dxfFolder", "no");
					key.SetValue("pdfFile", "no");
					key.SetValue("PrinterName", "no");
					key.SetValue("PrinterDir", "no");
					key.SetValue("PrinterSize", "no");
					key.SetValue("xOFF", "no");
					key.SetValue("yOFF", "no");
					key.SetValue("File1", "no");
					key.SetValue("File2", "no");
					key.SetValue("File3", "no");
					key.SetValue("File4", "no");
					key.SetValue("File5", "no");
				}
				// An empty hecrasPath later makes Extract Data refuse to start, with a message.
				Program.programSettingsData.hecrasPath = hecrasPath;
				return true;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "getRegistry");
				return false;
			}
		}

		/// <summary>
		/// Depth-first search below keyName\subKeyName for a subkey named HEC-RAS, returning its
		/// full path relative to rk, or empty when none is found. If a subkey cannot be opened,
		/// OpenSubKey returns null and the next access throws, so an error is shown and that branch
		/// returns empty.
		/// </summary>
		private string GetSubKey(RegistryKey rk, string keyName, string subKeyName)
		{
			try
			{
				string rtnKeyName = "";
				string keyName1 = keyName + "\\" + subKeyName;
				RegistryKey key = rk.OpenSubKey(keyName1);
				string s = "";
				if (key.SubKeyCount > 0)
				{
					foreach (string s1 in key.GetSubKeyNames())
					{
						if (s1 == "HEC-RAS")
						{
							rtnKeyName = keyName + "\\" + subKeyName + "\\" + s1;
							break;
						}
						else
						{
							s = GetSubKey(rk, keyName1, s1);
							if (s != "")
							{
								rtnKeyName = s;
								break;
							}
						}
					}
				}
				return rtnKeyName;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "getSubKey");
				return "";
			}
		}
		/// <summary>
		/// Checks the Jet 4.0 MaxLocksPerFile value under HKLM and writes a new value when it
		/// differs from the compared number. It returns false when the key is absent; a missing or
		/// non-integer value makes the cast throw, and a refused write also ends in the catch.
		/// </summary>
		private bool GetRegistryMaxLocksPerFile()
		{
			try
			{
				string keyName;
				keyName = "HKEY_LOCAL_MACHINE";
				string sKeyName = "SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\Jet 4.0";
				string fullKeyName = keyName + "\\" + sKeyName;
				RegistryKey key = Registry.LocalMachine.OpenSubKey(sKeyName);

				if (key == null)
				{
					return false;
				}
				else
				{
					if ((int)key.GetValue("MaxLocksPerFile") != 35000)
					{
						Registry.SetValue(fullKeyName, "MaxLocksPerFile", 350000);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "getRegistryMaxLocksPerFile");
				return false;
			}
		}
		/// <summary>
		/// Same check under the Wow6432Node view, where 32-bit software settings are kept on 64-bit
		/// Windows.
		/// </summary>
		private bool GetRegistryMaxLocksPerFileWin7()
		{
			try
			{
				string keyName;
				keyName = "HKEY_LOCAL_MACHINE";
				string sKeyName = "SOFTWARE\\Wow6432Node\\Microsoft\\Jet\\4.0\\Engines\\Jet 4.0";
				string fullKeyName = keyName + "\\" + sKeyName;
				RegistryKey key = Registry.LocalMachine.OpenSubKey(sKeyName);

				if (key == null)
				{
					return false;
				}
				else
				{
					if ((int)key.GetValue("MaxLocksPerFile") != 35000)
					{
						Registry.SetValue(fullKeyName, "MaxLocksPerFile", 35000);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "getRegistryMaxLocksPerFileWin7");
				return false;
			}
		}
		/// <summary>
		/// True only when a fixed HKCU settings key for a HEC-RAS 4.1.0 install exists and ras.exe
		/// is present in the matching Program Files (x86) folder.
		/// </summary>
		private bool GetRegistryForwin7()
		{
			try
			{
				string keyName = "Software\\VB and VBA Program Settings\\" + "C:\\Program Files (x86)\\HEC\\HEC-RAS\\4.1.0";
				RegistryKey HKCUKey = Registry.CurrentUser;
				RegistryKey key = HKCUKey.OpenSubKey(keyName);
				if (key == null)
				{
					return false;
				}
				else
				{
					if (!System.IO.File.Exists("C:\\Program Files (x86)\\HEC\\HEC-RAS\\4.1.0\\ras.exe"))
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "getRegistryForwin7()");
				return false;
			}
		}
		/// <summary>
		/// Verifies that both database files, the help folder with its PDF guide, and the report
		/// folder with both floodway report files are beside the executable, reporting and failing
		/// at the first one missing.
		/// </summary>
		private bool CheckSystemFiles()
		{
			try
			{
				string curDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string fileToBeChecked = "";
				string folderToBeChecked = "";

				fileToBeChecked = curDir + "\\rasplot.mdb";
				if (!(System.IO.File.Exists(fileToBeChecked)))
				{
					Program.ShowMessage("Missing the system file (" + fileToBeChecked + ").");
					return false;
				}

				fileToBeChecked = curDir + "\\FIRM_DB_SCHEMA.mdb";
				if (!(System.IO.File.Exists(fileToBeChecked)))
				{
					Program.ShowMessage("Missing the system file (" + fileToBeChecked + ").");
					return false;
				}

				folderToBeChecked = curDir + "\\help";
				if (!(System.IO.Directory.Exists(folderToBeChecked)))
				{
					Program.ShowMessage("Missing the system HELP folder (" + folderToBeChecked + ").");
					return false;
				}
				fileToBeChecked = curDir + "\\help\\RASPLOT_User_Guide.pdf";
				if (!(System.IO.File.Exists(fileToBeChecked)))
				{
					Program.ShowMessage("Missing the system file (" + fileToBeChecked + ").");
					return false;
				}

				folderToBeChecked = curDir + "\\report";
				if (!(System.IO.Directory.Exists(folderToBeChecked)))
				{
					Program.ShowMessage("Missing the system REPORT folder (" + folderToBeChecked + ").");
					return false;
				}
				fileToBeChecked = curDir + "\\report\\fdt_navd.rpt";
				if (!(System.IO.File.Exists(fileToBeChecked)))
				{
					Program.ShowMessage("Missing the system file (" + fileToBeChecked + ").");
					return false;
				}
				fileToBeChecked = curDir + "\\report\\fdt_ngvd.rpt";
				if (!(System.IO.File.Exists(fileToBeChecked)))
				{
					Program.ShowMessage("Missing the system file (" + fileToBeChecked + ").");
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "checkSystemFiles");
				return false;
			}
		}

		/// <summary>
		/// Opens a .prj chosen in a file dialog. The project folder must be writable;
		/// GetHecRasCurrentSetting then loads the project. If textBoxInputFile is still set
		/// afterwards (it is emptied on rejection), every plan with encroachments is offered as a
		/// floodway plan and its profile names are filled in.
		/// </summary>
		private void OpenDataSourceToolStripMenuItemHecras_Click(object sender, System.EventArgs e)
		{
			ClearControlContents();
			try
			{
				comboBoxFloodwayProfiles.Enabled = true;
				comboBoxFloodwayPlanFile.Enabled = true;
				toolStripButtonExtractData.Enabled = false;
				toolStripSplitButtonEditProfile.Enabled = false;
				toolStripButtonCreateDXF.Enabled = false;
				toolStripButtonFloodwayTable.Enabled = false;
				comboBoxFloodwayPlanFile.Items.Clear();
				comboBoxFloodwayProfiles.Items.Clear();
				
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "HecRas Project (*.prj) | *.prj";
				ofd.AutoUpgradeEnabled = false;
				ofd.ShowDialog();
				// FileName stays empty when the dialog is cancelled.
				if (ofd.FileName != "")
				{
					if (ExtractHecRasProgram.HasFolderWritePermission(Path.GetDirectoryName(ofd.FileName)))
					{
						textBoxInputFile.Text = ofd.FileName;
						textBoxHecRasProject.Text = textBoxInputFile.Text;
						curProjectFile = textBoxInputFile.Text;
						if (GetHecRasCurrentSetting())
						{
							if (textBoxInputFile.Text != "")
							{
								planFileClass planData;
								for (int i = 0; i < planFileList.Count; i++)
								{
									planData = (planFileClass)planFileList[i];
									if (planData.encroachmentList.Count > 0)
									{
										comboBoxFloodwayPlanFile.Items.Add(planData.planFile);
										// Names for these plans come from each plan's own flow
										// file.
										GetProfileListFromFlowFile_other(planData.planFile, planData.flowFile);
									}
								}
								// With a single candidate plan it is selected automatically;
								// setting SelectedIndex runs
								// comboBoxFloodwayPlanFile_SelectedIndexChanged at once, which
								// fills the profile combo checked just after.
								if (comboBoxFloodwayPlanFile.Items.Count == 1)
								{
									comboBoxFloodwayPlanFile.SelectedIndex = 0;
									if (comboBoxFloodwayProfiles.Items.Count == 1)
									{
										comboBoxFloodwayProfiles.SelectedIndex = 0;
									}
								}
								toolStripButtonExtractData.Enabled = true;
								// The recent-file list is updated and the menu rebuilt only after
								// a successful load.
								setHistoryFiles(textBoxInputFile.Text);
								getHistoryFiles();
								setHistoryFileControls();
							}
						}
					}
					else
					{
						Program.ShowMessage("Please make sure you have read/write permission for this folder.");
					}
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "OpenHecRasFile");
				MessageBox.Show("Errors: " + ex.ToString(), "HEC-RAS Project");
			}
		}

		/// <summary>
		/// Opens an existing RASPLOT database: Program.CheckDatabase must accept it,
		/// PopulateDataControls must fill the form, and only then does the file become curDbPath
		/// and the edit, DXF and floodway-table commands are enabled. The floodway combos are
		/// disabled because their values come from the database.
		/// </summary>
		private void OpenDataSourceToolStripMenuItemRasplotDatabase_Click(object sender, System.EventArgs e)
		{
			ClearControlContents();
			try
			{
				comboBoxFloodwayProfiles.Enabled = false;
				comboBoxFloodwayPlanFile.Enabled = false;
				toolStripButtonExtractData.Enabled = false;
				toolStripSplitButtonEditProfile.Enabled = false;
				toolStripButtonCreateDXF.Enabled = false;
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "RASPLOT Database (*.mdb) | *.mdb";
				ofd.AutoUpgradeEnabled = false;
				ofd.ShowDialog();
				if (ofd.FileName != "")
				{
					if (Program.CheckDatabase(ofd.FileName, regSectName1))
					{
						if (PopulateDataControls(ofd.FileName))
						{

							textBoxInputFile.Text = ofd.FileName;
							curDbPath = textBoxInputFile.Text;
							toolStripSplitButtonEditProfile.Enabled = true;
							toolStripButtonCreateDXF.Enabled = true;
							toolStripButtonFloodwayTable.Enabled = true;
							setHistoryFiles(textBoxInputFile.Text);
							getHistoryFiles();
							setHistoryFileControls();
						}
					}
					else
					{
						Program.ShowMessage("This is not a RASPLOT database.");
					}
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "OpenHecras");
			}
		}

		/// <summary>
		/// Builds a RASPLOT database from the loaded project. It needs an existing HEC-RAS program
		/// path, no running ras process, numeric backwater elevations and at least one profile with
		/// a frequency. The data go into a fresh working.mdb in the user folder, and only a
		/// successful MakeUserDatabase copies them to the path the user picks.
		/// </summary>
		private void toolStripButtonExtractData_Click(object sender, System.EventArgs e)
		{
			if (Program.programSettingsData.hecrasPath == "")
			{
				Program.ShowMessage("Cannot find the HECRAS 4.1.0 program file.");
				return;
			}
			if (!(System.IO.File.Exists(Program.programSettingsData.hecrasPath)))
			{
				Program.ShowMessage("Cannot find the HECRAS 4.1.0 program file.");
				return;
			}
			if (Program.IsProcessOpen("ras"))
			{
				Program.ShowMessage("Please close the HEC-RAS program.");
				return;
			}

			// curDbPath is cleared first, so database commands see no database until this run
			// copies one to a chosen path.
			curDbPath = "";
			Program.useNodeNameStatus = checkBoxUseNodeName.Checked;
			bool haveFreqInd = false;
			if (!(checkDataGridViewProfileData()))
			{
				return;
			}
			if (textBoxInputFile.Text != "" && textBoxInputFile.Text.ToUpper().IndexOf(".PRJ") >= 0 && Program.programSettingsData.hecrasPath != "")
			{
				for (int i = 0; i < dataGridViewProfile.RowCount; i++)
				{
					string pName = dataGridViewProfile[0, i].Value.ToString();
					// Any non-empty frequency cell counts, "None" included.
					if (dataGridViewProfile[1, i].Value.ToString() != "")
					{
						haveFreqInd = true;
					}
				}
				if (!haveFreqInd)
				{
					Program.ShowMessage("Please select at least one frequency.");
					return;
				}

				string currentWorkingFile = Program.GetUserFolder() + "/working.mdb";
				// working.mdb is copied fresh from the system database on each run; an existing
				// copy is replaced unless another process holds it locked, which cancels the run.
				if (!(System.IO.File.Exists(currentWorkingFile)))
				{
					System.IO.File.Copy(Program.sysDbPath, currentWorkingFile);
				}
				else if (!(ExtractHecRasProgram.IsFileLocked(new System.IO.FileInfo(currentWorkingFile))))
				{
					System.IO.File.Delete(currentWorkingFile);
					System.IO.File.Copy(Program.sysDbPath, currentWorkingFile);
				}
				else
				{
					Program.ShowMessage("The file is locked at the location of \n" + currentWorkingFile + "\n Please close the database first.");
					return;
				}
				// The suggested name is the project path with .PRJ replaced by .MDB and the whole
				// path in lower case; for example, C:\Data\Creek.prj gives c:\data\creek.mdb.
				string dbPath = textBoxInputFile.Text.ToUpper().Replace(".PRJ", ".MDB").ToLower();
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();
				saveFileDialog1.Filter = "RASPLOT Database (*.mdb) | *.mdb";
				saveFileDialog1.AutoUpgradeEnabled = false;
				saveFileDialog1.FileName = dbPath;
				if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				// The chosen path becomes curDbPath; MakeUserDatabase writes there and clears it
				// on failure.
				curDbPath = saveFileDialog1.FileName;
				Cursor.Current = Cursors.WaitCursor;
				// ExtractHecRasData fills the working database; floodway output is read into it
				// only when a floodway plan is selected, and a failure there stops the run.
				if (ExtractHecRasData(currentWorkingFile))
				{
					progressBar1.Minimum = 0;
					progressBar1.Maximum = 100;
					progressBar1.Value = 0;

					if (comboBoxFloodwayPlanFile.Text != "")
					{
						if (!(ExtractHecRasProgram.ReadHecRasOutput_Floodway(currentWorkingFile, textBoxInputFile.Text, comboBoxFloodwayPlanFile.Text, progressBar1, comboBoxFloodwayProfiles.Text)))
						{
							Cursor.Current = Cursors.Default;
							progressBar1.Minimum = 0;
							progressBar1.Maximum = 100;
							progressBar1.Value = 0;
							return;
						}
						Cursor.Current = Cursors.Default;
						progressBar1.Minimum = 0;
						progressBar1.Maximum = 100;
						progressBar1.Value = 0;
						// Junctions mean several river reaches: the user picks the streams to keep
						// in FormConnection, and UpdateDatabaseByStream rebuilds the working table
						// from them before the user copy is made.
						if (Program.junctionArrayList.Count > 0)
						{
							Program.streamList = new List<Program.streamClass>();
							Form frmConnect = new FormConnection();
							frmConnect.ShowDialog();
							// Asked again until a stream is chosen or the user gives up.
							while (Program.streamList.Count == 0)
							{
								if (MessageBox.Show("There is no stream selected. Are you sure you want to exit?", "RASPLOT", MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									return;
								}
								else
								{
									frmConnect.ShowDialog();
								}
							}
							{
								if (UpdateDatabaseByStream(currentWorkingFile))
								{
									if (MakeUserDatabase(currentWorkingFile))
									{
										toolStripSplitButtonEditProfile.Enabled = true;
										toolStripButtonCreateDXF.Enabled = true;
										toolStripButtonFloodwayTable.Enabled = true;
										Program.ShowMessage("Stream selected successfully.");
									}
								}
							}
						}
						else
						{
							// Without junctions the working database is copied as it is.
							if (MakeUserDatabase(currentWorkingFile))
							{
								toolStripSplitButtonEditProfile.Enabled = true;
								toolStripButtonCreateDXF.Enabled = true;
								toolStripButtonFloodwayTable.Enabled = true;
								Program.ShowMessage("Data extraction completed.");
							}
						}
					}
					else
					{
						// Same stream and copy steps as the floodway branch, without the floodway
						// output read.
						Cursor.Current = Cursors.Default;
						progressBar1.Minimum = 0;
						progressBar1.Maximum = 100;
						progressBar1.Value = 0;
						if (Program.junctionArrayList.Count > 0)
						{
							Program.streamList = new List<Program.streamClass>();
							Form frmConnect = new FormConnection();
							frmConnect.ShowDialog();
							// Asked again until a stream is chosen or the user gives up.
							while (Program.streamList.Count == 0)
							{
								if (MessageBox.Show("There is no stream selected. Are you sure you want to exit?", "RASPLOT", MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									return;
								}
								else
								{
									frmConnect.ShowDialog();
								}
							}
							{
								if (UpdateDatabaseByStream(currentWorkingFile))
								{
									if (MakeUserDatabase(currentWorkingFile))
									{
										toolStripSplitButtonEditProfile.Enabled = true;
										toolStripButtonCreateDXF.Enabled = true;
										toolStripButtonFloodwayTable.Enabled = true;
										Program.ShowMessage("Stream selected successfully.");
									}
								}
							}
						}
						else
						{
							if (MakeUserDatabase(currentWorkingFile))
							{
								toolStripSplitButtonEditProfile.Enabled = true;
								toolStripButtonCreateDXF.Enabled = true;
								toolStripButtonFloodwayTable.Enabled = true;
								Program.ShowMessage("Data extraction completed.");
							}
						}
					}
				}
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Commits any cell being edited and checks that every non-empty Backwater Elevation cell
		/// is numeric, stopping with a message at the first bad one. A null cell converts to empty
		/// text and passes.
		/// </summary>
		private bool checkDataGridViewProfileData()
		{
			bool rtn = true;
			try
			{
				// EndEdit moves a value still in the editor into the cell, so it is checked too.
				dataGridViewProfile.EndEdit();
				dataGridViewProfile.Invalidate();
				if (dataGridViewProfile.RowCount > 0)
				{
					for (int i = 0; i < dataGridViewProfile.RowCount; i++)
					{
						if (dataGridViewProfile[2, i].Value != DBNull.Value)
						{
							string bk = System.Convert.ToString(dataGridViewProfile[2, i].Value);
							if (bk != "")
							{
								if (!Program.IsNumeric(bk))
								{
									Program.ShowMessage("The backwater elevation must be a numeric value.");
									rtn = false;
									break;
								}
							}
						}
					}
				}
				return rtn;
			}
			catch (System.Exception ex)
			{
				Program.ShowErrorMessage(ex, "checkDataGridViewProfileData");
				return false;
			}
		}
		/// <summary>
		/// Copies the working database dbPath to curDbPath, replacing an existing file unless it is
		/// locked, then drops the listed tables found in the copy's schema and keeps all the
		/// others. On any exception curDbPath is cleared, so a partly made file is not left as the
		/// current database.
		/// </summary>
		private bool MakeUserDatabase(string dbPath)
		{
			try
			{

				if (System.IO.File.Exists(curDbPath))
				{
					if (!(ExtractHecRasProgram.IsFileLocked(new System.IO.FileInfo(curDbPath))))
					{
						System.IO.File.Delete(curDbPath);
					}
					else
					{
						Program.ShowMessage("The file is locked at the location of \n" + curDbPath + "\n Please close the file first.");
						return false;
					}
				}

				System.IO.File.Copy(dbPath, curDbPath);
				string tb_name = "";
				string sql = "";
				string cnnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
				object r = System.Reflection.Missing.Value;
				object x;
				Connection cnn = new ConnectionClass();
				cnn.Open(cnnstr, "", "", 0);
				Recordset rs = new RecordsetClass();
				// OpenSchema with adSchemaTables gives one row per table of the new copy, with the
				// name in TABLE_NAME.
				rs = cnn.OpenSchema(SchemaEnum.adSchemaTables, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
				if ((!rs.EOF) && (!rs.BOF))
				{
					rs.MoveFirst();
					while (!rs.EOF)
					{
						tb_name = (string)rs.Fields["TABLE_NAME"].Value;
						// Names are compared in upper case, so table-name case does not matter;
						// tables not listed, system tables included, are kept.
						switch (tb_name.ToUpper())
						{
							case "PLAN":
							case "BACKWATERLINE":
							case "CONNECTION":
							case "CULVERT":
							case "HECRAS41":
							case "HECRASOUTPUT":
							case "INLINEWEIR":
							case "LATERALWEIR":
							case "MASTER":
							case "BACKWATER":
							case "BANK":
							case "CONTROL":
							case "GR":
							case "GRROAD":
							case "JUNCTION":
							case "MULTIOPEN":
							case "PIPEARCH":
							case "ROAD":
							case "WATERELEVATION":
								sql = "Drop Table [" + tb_name + "]";
								cnn.Execute(sql, out x, 0);
								break;

							default:
								break;
						}
						rs.MoveNext();
					}
				}
				rs.Close();
				cnn.Close();
				rs = null;
				cnn = null;
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "makeuserDatabase");
				curDbPath = "";
				return false;
			}
		}
		/// <summary>
		/// Replaces userDataPath\rasplot.mdb with a fresh copy of the system database at each
		/// start; a locked copy stops startup. If the system database is missing, nothing is copied
		/// and the result is still true.
		/// </summary>
		private bool GetSystemDatabase()
		{
			string dbPath = Program.userDataPath + "\\rasplot.mdb";
			if (System.IO.File.Exists(Program.sysDbPath))
			{
				if (System.IO.File.Exists(dbPath))
				{
					if (!(ExtractHecRasProgram.IsFileLocked(new System.IO.FileInfo(dbPath))))
					{
						System.IO.File.Delete(dbPath);
					}
					else
					{
						Program.ShowMessage("The file is locked at the location of \n" + dbPath + "\n Please close the file first.");
						return false;
					}
				}

				System.IO.File.Copy(Program.sysDbPath, dbPath);
			}
			return true;
		}
		/// <summary>
		/// Rewrites the working table so that it holds only the rows of the streams chosen in
		/// Program.streamList, in that order, with cumulative distance recomputed; it then resets
		/// workheader from the remaining stations and empties panel.
		/// </summary>
		private bool UpdateDatabaseByStream(string dbPath)
		{
			try
			{
				workingClass workingData;
				float rs = -9999f;
				string struc = "";
				float lengthChnl = -9999f;
				float cumdist = -9999f;
				float minChEl = -9999f;
				float lowChord = -9999f;
				float highChord = -9999f;
				string labelLetter = "";
				string labelText = "";
				int profNum = 0;
				string currentRiver = "";
				string currentReach = "";
				string sql = "";
				string cnnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
				List<workingClass> workingList = new List<workingClass>();
				object x;

				Connection cnn = new ConnectionClass();
				Recordset rs1 = new RecordsetClass();

				cnn.Open(cnnstr, "", "", 0);

				// This first query only reads the column list, to count the profile columns.
				sql = "Select * From [working] Order By ID";
				rs1.Open(sql, cnn,
					CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				// profNum counts the columns whose name contains PROF, which are then read and
				// written as prof1..profN; for example, columns prof1 to prof4 give 4.
				for (int i = 0; i < rs1.Fields.Count; i++)
				{
					if ((rs1.Fields[i].Name.ToUpper().IndexOf("PROF") != -1))
					{
						profNum++;
					}
				}
				rs1.Close();
				for (int s = 0; s < Program.streamList.Count; s++)
				{
					currentRiver = Program.streamList[s].river;
					currentReach = Program.streamList[s].reach;
					float[] profs;
					// River and reach go into the SQL text with single quotes doubled, so a reach
					// named Mill's Run keeps its quote.
					sql = "Select * From [working] Where [river] = '" + (currentRiver ?? "").Replace("'", "''") + "' And reach = '" + (currentReach ?? "").Replace("'", "''") + "' Order By ID";
					rs1.Open(sql, cnn,
						CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
					if (!rs1.EOF && !rs1.BOF)
					{
						rs1.MoveFirst();
						while (!rs1.EOF)
						{
							// Fields are reset for each row: -9999 marks a missing number and
							// empty text a missing string, and nullable columns are read only when
							// not null.
							rs = -9999f;
							struc = "";
							lengthChnl = -9999f;
							cumdist = -9999f;
							minChEl = -9999f;
							lowChord = -9999f;
							highChord = -9999f;
							labelLetter = "";
							labelText = "";
							rs = System.Convert.ToSingle(rs1.Fields["rs"].Value);
							if (!Convert.IsDBNull(rs1.Fields["struc"].Value))
							{
								struc = (string)rs1.Fields["struc"].Value;
							}
							lengthChnl = System.Convert.ToSingle(rs1.Fields["lengthChnl"].Value);
							cumdist = System.Convert.ToSingle(rs1.Fields["cumDist"].Value);
							minChEl = System.Convert.ToSingle(rs1.Fields["minChEl"].Value);
							if (!Convert.IsDBNull(rs1.Fields["lowChord"].Value))
							{
								lowChord = System.Convert.ToSingle(rs1.Fields["lowChord"].Value);
							}
							if (!Convert.IsDBNull(rs1.Fields["highChord"].Value))
							{
								highChord = System.Convert.ToSingle(rs1.Fields["highChord"].Value);
							}
							if (!Convert.IsDBNull(rs1.Fields["labelLetter"].Value))
							{
								labelLetter = (string)rs1.Fields["labelLetter"].Value;
							}
							if (!Convert.IsDBNull(rs1.Fields["labelText"].Value))
							{
								labelText = (string)rs1.Fields["labelText"].Value;
							}
							profs = new float[profNum];
							for (int i = 1; i <= profNum; i++)
							{
								profs[i - 1] = System.Convert.ToSingle(rs1.Fields["prof" + i.ToString()].Value);
							}
							workingData = new workingClass();
							workingData.river = currentRiver;
							workingData.reach = currentReach;
							workingData.rs = rs;
							workingData.struc = struc;
							workingData.lengthChnl = lengthChnl;
							workingData.cumdist = cumdist;
							workingData.minChEl = minChEl;
							workingData.lowChord = lowChord;
							workingData.highChord = highChord;
							workingData.labelLetter = labelLetter;
							workingData.labelText = labelText;
							workingData.profiles = profs;
							workingList.Add(workingData);
							rs1.MoveNext();
						}
					}

					rs1.Close();
				}
				// All rows are deleted and re-added from the buffer, so streams that were not
				// selected are dropped.
				sql = "Delete * From [working]";
				cnn.Execute(sql, out x, 0);
				float tempCum = 0f;
				minChEl = -9999f;
				sql = "Select * From [working] Order By ID";
				rs1.Open(sql, cnn,
					CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				for (int j = 0; j < workingList.Count; j++)
				{
					workingData = workingList[j];

					rs1.AddNew(Type.Missing, Type.Missing);

					// River and reach come from the stream entry; the other values come from the
					// buffered row.
					rs1.Fields["river"].Value = workingData.river;
					rs1.Fields["reach"].Value = workingData.reach;
					rs1.Fields["rs"].Value = workingData.rs;
					if (workingData.struc != "")
					{
						rs1.Fields["struc"].Value = workingData.struc;
					}
					rs1.Fields["lengthChnl"].Value = workingData.lengthChnl;
					// cumDist is 0 on the first kept row and adds each later row's channel length;
					// lengths 100, 200 and 150 give 0, 200 and 350.
					if (j == 0)
					{
						rs1.Fields["cumDist"].Value = 0;
					}
					else
					{
						rs1.Fields["cumDist"].Value = tempCum + workingData.lengthChnl;
						tempCum = tempCum + workingData.lengthChnl;
					}
					// A -9999 minimum channel elevation is replaced by the last real value written
					// before it.
					if (workingData.minChEl != -9999f)
					{
						minChEl = workingData.minChEl;
					}
					rs1.Fields["minChEl"].Value = minChEl;
					// Sentinel and empty values are not written, leaving those columns null.
					if (workingData.lowChord != -9999f)
					{
						rs1.Fields["lowChord"].Value = workingData.lowChord;
					}
					if (workingData.highChord != -9999f)
					{
						rs1.Fields["highChord"].Value = workingData.highChord;
					}
					if (workingData.labelLetter != "")
					{
						rs1.Fields["labelLetter"].Value = workingData.labelLetter;
					}
					if (workingData.labelText != "")
					{
						rs1.Fields["labelText"].Value = workingData.labelText;
					}
					for (int i = 1; i <= profNum; i++)
					{
						rs1.Fields["prof" + i.ToString()].Value = workingData.profiles[i - 1];
					}
					// Each added row is sent at once with UpdateBatch.
					rs1.UpdateBatch(AffectEnum.adAffectAll);
				}
				rs1.Close();
				float start = 0f;
				float end = 0f;
				sql = "Delete From [workheader]";
				cnn.Execute(sql, out x, 0);
				// The header's start and end are the smallest and largest river station left in
				// the working table.
				sql = "Select min(rs) as startStation, max(rs) as endStation From [working]";
				rs1.Open(sql, cnn,
					CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				if ((!rs1.EOF) && (!rs1.BOF))
				{
					rs1.MoveFirst();
					start = (float)rs1.Fields["startStation"].Value;
					end = (float)rs1.Fields["endStation"].Value;
				}
				rs1.Close();
				sql = "Select * From [workheader]";
				rs1.Open(sql, cnn,
					CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
				rs1.AddNew(Type.Missing, Type.Missing);
				
				rs1.Fields["starting"].Value = start;
				rs1.Fields["ending"].Value = end;
				// The header defaults are fixed: feet, NAVD88, horizontal scale 500 and vertical
				// scale 5.
				rs1.Fields["unit"].Value = "Feet";
				rs1.Fields["verticalDatum"].Value = "NAVD88";
				rs1.Fields["horizontalscale"].Value = 500;
				rs1.Fields["verticalscale"].Value = 5;
				rs1.UpdateBatch(AffectEnum.adAffectAll);
				rs1.Close();
				sql = "Delete From [panel]";
				cnn.Execute(sql, out x, 0);
				cnn.Close();
				return true;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "updateDatabaseByStream");
				return false;
			}
		}
		/// <summary>
		/// Saves the header text boxes and the profile grid into dbPath, replacing all hecrasInfo
		/// and profiles rows, then rebuilds Program.profileNameList from the grid. An empty or
		/// missing dbPath skips the save but still rebuilds the list and returns true; only a save
		/// error returns false. Most commands call it first, so the database and the drawing list
		/// match the grid.
		/// </summary>
		private bool UpdateDatabase(string dbPath)
		{
			if (dbPath != "" && System.IO.File.Exists(dbPath))
			{
				try
				{
					string cnnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath;
					string sql = "Delete * From hecrasInfo";
					object x;

					Connection cnn = new ConnectionClass();
					Recordset rs = new RecordsetClass();

					cnn.Open(cnnstr, "", "", 0);

					sql = "Delete * From hecrasInfo";
					cnn.Execute(sql, out x, 0);
					sql = "Delete * From [profiles]";
					cnn.Execute(sql, out x, 0);
					sql = "Select * From hecrasInfo";
					rs.Open(sql, cnn,
						CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);


					rs.AddNew(Type.Missing, Type.Missing);

					rs.Fields["project"].Value = textBoxHecRasProject.Text;
					rs.Fields["title"].Value = textBoxProjectTitle.Text;
					rs.Fields["version"].Value = textBoxHecRasVersion.Text;
					rs.Fields["planFile"].Value = textBoxPlanPath.Text;
					rs.Fields["planTitle"].Value = textBoxPlanTitle.Text;
					rs.Fields["geometryFile"].Value = textBoxGeometryPath.Text;
					rs.Fields["geometryTitle"].Value = textBoxGeometryTitle.Text;
					rs.Fields["flowFile"].Value = textBoxFlowPath.Text;
					rs.Fields["flowTitle"].Value = textBoxFlowTitle.Text;
					rs.Fields["description"].Value = textBoxDescr.Text;
					rs.Fields["unit"].Value = textBoxUnit.Text;
					rs.Fields["floodwayPlanFile"].Value = comboBoxFloodwayPlanFile.Text;
					rs.Fields["floodwayProfile"].Value = comboBoxFloodwayProfiles.Text;
					rs.UpdateBatch(AffectEnum.adAffectAll);

					rs.Close();
					string pName;
					string freq;
					string bElev;
					string bText;
					sql = "Select * From profiles";
					rs.Open(sql, cnn,
						CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
					for (int i = 0; i < dataGridViewProfile.RowCount; i++)
					{
						pName = "";
						freq = "None";
						bElev = "";
						bText = "";
						// Convert.IsDBNull does not catch a null cell; ToString then throws, and
						// the empty catch keeps the default ("None" or empty text).
						if (!(Convert.IsDBNull(dataGridViewProfile[0, i].Value)))
						{
							pName = dataGridViewProfile[0, i].Value.ToString();
						}
						try
						{
							if (!(Convert.IsDBNull(dataGridViewProfile[1, i].Value)))
							{
								freq = dataGridViewProfile[1, i].Value.ToString();
							}
						}
						catch
						{
						}
						try
						{
							if (!(Convert.IsDBNull(dataGridViewProfile[2, i].Value)))
							{
								bElev = dataGridViewProfile[2, i].Value.ToString();
							}
						}
						catch
						{
						}
						try
						{
							if (!(Convert.IsDBNull(dataGridViewProfile[3, i].Value)))
							{
								bText = dataGridViewProfile[3, i].Value.ToString();
							}
						}
						catch
						{
						}
						// A blank frequency is filled from Program.GetFrequency using the profile
						// name.
						if (freq.Trim() == "")
						{
							freq = Program.GetFrequency(pName);
						}
						rs.AddNew(Type.Missing, Type.Missing);
						rs.Fields["profileName"].Value = dataGridViewProfile[0, i].Value;
						rs.Fields["frequency"].Value = freq;
						rs.Fields["backwaterElev"].Value = bElev;
						rs.Fields["backwaterText"].Value = bText;
						rs.UpdateBatch(AffectEnum.adAffectAll);
					}
					rs.Close();
					cnn.Close();
					rs = null;
					cnn = null;
				}
				catch (Exception e)
				{
					Program.ShowErrorMessage(e, "updateDatabase");
					return false;
				}
			}
			// Only rows whose frequency matches an entry in Program.frequencyList that has a layer
			// are listed, carrying its layer, color and line type, with profileNo set to the grid
			// row index. Rows set to None are left out unless None is itself a listed frequency.
			Program.profileNameList = new List<ProfileNameClass>();
			if (dataGridViewProfile.RowCount > 0)
			{
				string layerName = "";
				string layerColor = "";
				string layerLineType = "";
				ProfileNameClass profileNameData;
				for (int i = 0; i < dataGridViewProfile.RowCount; i++)
				{
					string profileName = Convert.ToString(dataGridViewProfile.Rows[i].Cells[0].Value);
					string profileFrequency = Convert.ToString(dataGridViewProfile.Rows[i].Cells[1].Value);
					string backwaterElevation = Convert.ToString(dataGridViewProfile.Rows[i].Cells[2].Value);
					string backwaterText = Convert.ToString(dataGridViewProfile.Rows[i].Cells[3].Value);
					if (profileFrequency.Trim() != "")
					{
						layerName = "";
						layerColor = "";
						layerLineType = "";
						foreach (frequencyClass fData in Program.frequencyList)
						{
							if (fData.Frequency == profileFrequency)
							{
								layerName = fData.Layer;
								layerColor = fData.Color;
								layerLineType = fData.Linetype;
								break;
							}
						}

						if (layerName != "")
						{
							profileNameData = new ProfileNameClass();
							profileNameData.profileName = profileName;
							profileNameData.profileNo = i;
							profileNameData.frequency = profileFrequency;
							profileNameData.layerName = layerName;
							profileNameData.layerColor = layerColor;
							profileNameData.layerLineType = layerLineType;
							profileNameData.backwaterElev = backwaterElevation;
							profileNameData.backwaterText = backwaterText;
							Program.profileNameList.Add(profileNameData);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Runs the extraction pipeline on the working database: save header and profiles, read
		/// geometry, read output, then three post-processing passes, each only when the previous
		/// one succeeded. Program.multiOpenList starts empty for this run.
		/// </summary>
		private bool ExtractHecRasData(string dbPath)
		{
			bool success = false;
			Program.multiOpenList = new List<Program.multiOpenClass>();
			if (!UpdateDatabase(dbPath))
			{
				return false;
			}
			if (ExtractHecRasProgram.ReadGeometryFile(textBoxGeometryPath.Text, dbPath, progressBar1))
			{
				if (ExtractHecRasProgram.ReadHecRasOutput(dbPath, textBoxInputFile.Text, progressBar1, dataGridViewProfile))
				{
					if (ExtractHecRasProgram.PostDataProcess(dbPath))
					{
						if (ExtractHecRasProgram.PostDataProcess_Culvert(dbPath))
						{
							if (ExtractHecRasProgram.PostDataProcess_CreateWorkingTable(dbPath))
							{
								success = true;
							}
						}
					}
				}
			}
			return success;
		}
		/// <summary>
		/// Because the event is handled, the grid does not show its default error dialog for a
		/// value it cannot accept; Cancel is set on the event.
		/// </summary>
		private void DataGridViewProfile_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			try
			{
				e.Cancel = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Errors: " + ex.ToString(), "DataGridViewProfile_DataError");
			}
		}
		private void dataGridViewProfile_CellValidating(object sender,
			DataGridViewCellValidatingEventArgs e)
		{
		}
		/// <summary>
		/// Hooks the frequency check onto the combo box editor of the Frequency column (index 1)
		/// only.
		/// </summary>
		private void dataGridViewProfile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			if (dataGridViewProfile.CurrentCell.ColumnIndex == 1)
			{
				ComboBox comboBox = e.Control as ComboBox;
				if (comboBox != null)
				{
					// The grid reuses its editing combo box, so the handler is added only once.
					comboBox.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);
					comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
				}
			}
		}
		private void comboBox_Enter(object sender, EventArgs e)
		{
			(sender as ComboBox).DroppedDown = true;
		}
		/// <summary>
		/// Enforces the frequency rules when a frequency is picked in the grid: no frequency on two
		/// rows (empty and None excepted), no Floodway on the first row, Floodway only on an
		/// encroached profile, and no other frequency on an encroached profile. A refused choice
		/// resets the editor to its last item, None; that reset runs this handler again but passes
		/// every check, so it does not loop.
		/// </summary>
		private void comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			{
				int iSelected = ((ComboBox)sender).SelectedIndex;
				int iRowSelected = dataGridViewProfile.CurrentCell.RowIndex;
				string profileName = dataGridViewProfile.Rows[iRowSelected].Cells[0].Value.ToString();
				string currentFrequency = ((ComboBox)sender).Text;
				bool indexExisted = false;
				int i;
				try
				{
					if (currentFrequency.Trim() != "")
					{
						for (i = 0; i <= dataGridViewProfile.Rows.Count - 1; i++)
						{
							if (i != iRowSelected)
							{
								if ((dataGridViewProfile.Rows[i].Cells[1].Value.ToString().Trim() != "") && (dataGridViewProfile.Rows[i].Cells[1].Value.ToString().ToUpper() != "NONE"))
								{
									if ((dataGridViewProfile.Rows[i].Cells[1].Value.ToString() == currentFrequency))
									{
										indexExisted = true;
									}
								}
							}
						}
						if (indexExisted)
						{
							Program.ShowMessage("Cannot assign the same frequency twice.");
							((ComboBox)sender).SelectedIndex = ((ComboBox)sender).Items.Count - 1;
							return;
						}
						if ((iRowSelected == 0) && (currentFrequency == "Floodway"))
						{
							Program.ShowMessage("The first profile cannot be assigned as the floodway.");
							((ComboBox)sender).SelectedIndex = ((ComboBox)sender).Items.Count - 1;
							return;
						}
						// On the first row only 1%-annual-chance goes on to the encroachment
						// check; any other value is accepted here.
						if ((iRowSelected == 0) && (currentFrequency != "1%-annual-chance"))
						{
							return;
						}
						if (currentFrequency == "Floodway")
						{
							if (!(Convert.ToBoolean(profileStatus[iRowSelected])))
							{
								Program.ShowMessage("This profile is not encroached.");
								((ComboBox)sender).SelectedIndex = ((ComboBox)sender).Items.Count - 1;
								return;
							}
						}
						else if ((currentFrequency != "None") && (iRowSelected >= 0) && (profileStatus.Count > 0) && (Convert.ToBoolean(profileStatus[iRowSelected])))
						{
							Program.ShowMessage("This profile has an encroachment method.\nPlease remove encroachment method if it is not the floodway profile.\nRASPLOT will not use this profile unless it is fixed.");
							((ComboBox)sender).SelectedIndex = ((ComboBox)sender).Items.Count - 1;
							return;
						}
					}
				}
				catch (Exception ex)
				{
					// Errors are written to the console, and the selection stays as picked.
					Console.WriteLine(ex.Message + "|" + ex.StackTrace);
				}
			}
		}
		private void dataGridViewProfile_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}
		private void dataGridViewProfile_CellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
		{
		}

		private void dataGridViewProfile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
		}


		/// <summary>
		/// Validates the grid and saves it into the current database before opening the profile
		/// table editor on that database.
		/// </summary>
		private void editDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (curDbPath != "")
			{
				if (!(checkDataGridViewProfileData()))
				{
					return;
				}
				if (UpdateDatabase(curDbPath))
				{
					FormProfileTable frmProfile = new FormProfileTable(curDbPath);
					frmProfile.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Copies the header fields into hecrasInfoData and passes the grid to
		/// ExtractHecRasProgram.SetProfiles when the database named after the input file exists.
		/// The database path drops the last four characters and adds .mdb, so C:\Proj\creek.prj
		/// gives C:\Proj\creek.mdb, and an .mdb input maps to itself.
		/// </summary>
		private void toolStripSplitButtonEditProfile_ButtonClick(object sender, EventArgs e)
		{
			if (textBoxInputFile.Text != "")
			{
				hecrasInfoData.project = textBoxInputFile.Text;
				hecrasInfoData.title = textBoxProjectTitle.Text;
				hecrasInfoData.version = textBoxHecRasVersion.Text;
				hecrasInfoData.planFile = textBoxPlanPath.Text;
				hecrasInfoData.planTitle = textBoxPlanTitle.Text;
				hecrasInfoData.geometryFile = textBoxGeometryPath.Text;
				hecrasInfoData.geometryTitle = textBoxGeometryTitle.Text;
				hecrasInfoData.flowFile = textBoxFlowPath.Text;
				hecrasInfoData.flowTitle = textBoxFlowTitle.Text;
				hecrasInfoData.description = textBoxDescr.Text;
				hecrasInfoData.unit = textBoxUnit.Text;
				// Moving to the first cell and then clearing the current cell ends any edit in
				// progress before SetProfiles reads the grid.
				dataGridViewProfile.CurrentCell = dataGridViewProfile[0, 0];
				dataGridViewProfile.CurrentCell = null;
				string dbPath = textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 4) + ".mdb";
				if (System.IO.File.Exists(dbPath))
				{
					ExtractHecRasProgram.SetProfiles(dbPath, dataGridViewProfile, hecrasInfoData);
				}
			}
		}

		private void setupHECRASToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormHecRasSetup frmSetup = new FormHecRasSetup();
			frmSetup.ShowDialog();
		}

		private void createBlankDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormBlankDatabase frmBlank = new FormBlankDatabase();
			frmBlank.ShowDialog();
		}

		private void selectRiverReachToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Form frmConnect = new FormConnection();
			frmConnect.ShowDialog();
		}

		/// <summary>
		/// Opens the landmark editor on the current database after validating the grid; unlike the
		/// profile editor, the grid is not saved first.
		/// </summary>
		private void editLandmarkTableToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (curDbPath != "")
			{
				if (!(checkDataGridViewProfileData()))
				{
					return;
				}
				FormLandmarkTable frmLandmark = new FormLandmarkTable(curDbPath, "landmark");
				frmLandmark.ShowDialog();
			}
		}

		/// <summary>
		/// Saves the grid, recomputes panels for the whole database with
		/// ExtractHecRasProgram.ComputePanels, and opens the panel form only when that succeeds.
		/// </summary>
		private void panelingPlottingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (curDbPath != "")
			{
				if (!(checkDataGridViewProfileData()))
				{
					return;
				}
				if (UpdateDatabase(curDbPath))
				{
					if (ExtractHecRasProgram.ComputePanels(curDbPath, false, -9999f, -9999f, 0f))
					{
						FormPanelInfo frmPanelInfo = new FormPanelInfo(curDbPath);
						frmPanelInfo.ShowDialog();
					}
				}
			}
		}

		private void toolStripButtonExportFirmDB_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Saves the grid, then opens the floodway data table only if joining floodway and working
		/// rows on river, reach and station gives at least one lettered cross section.
		/// </summary>
		private void toolStripButtonFloodwayTable_Click(object sender, EventArgs e)
		{
			if (curDbPath != "")
			{
				try
				{
					if (!(checkDataGridViewProfileData()))
					{
						return;
					}
					if (!(UpdateDatabase(curDbPath)))
					{
						return;
					}

					bool haveRecord = false;
					string cnnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + curDbPath;
					// Only cross sections with a label letter are selected; the query is used here
					// just to test whether any rows exist.
					string sql = "SELECT [working].[rs] as rs,[working].[labelletter] as Letter,[working].[cumdist] as Distance,width,area,velocity,regulatory,elev_without_fw as withoutfloodway,elev_with_fw as withfloodway,elev_diff as increase,letter_note,distance_note,width_note,area_note,velocity_note,regulatory_note,withoutfloodway_note,withfloodway_note,increase_note From floodway Left Join working On floodway.river = working.river And floodway.reach = working.reach And floodway.rs = working.rs Where [working].[labelletter] is not Null And [working].[labelletter] <> '' ORDER BY [working].[ID]";

					Connection cnn = new ConnectionClass();
					Recordset rs = new RecordsetClass();

					cnn.Open(cnnstr, "", "", 0);

					rs.Open(sql, cnn,
						CursorTypeEnum.adOpenDynamic, LockTypeEnum.adLockBatchOptimistic, 0);
					if (!rs.BOF && !rs.EOF)
					{
						haveRecord = true;
					}
					rs.Close();
					cnn.Close();
					if (haveRecord)
					{
						FormFDT frm = new FormFDT(curDbPath);
						frm.ShowDialog();
					}
					else
					{
						Program.ShowMessage("Either there are no records in the Floodway table or no cross sections have been lettered in the Profile Table.");
					}
				}
				catch (System.Exception ex)
				{
					Program.ShowErrorMessage(ex, "FloodwayTable");
				}
			}

		}

		/// <summary>
		/// Saves into curDbPath first; with no current database UpdateDatabase still returns true,
		/// so the export form opens either way.
		/// </summary>
		private void exportToFIRMDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (UpdateDatabase(curDbPath))
			{
				FormExportToFirm frmExport = new FormExportToFirm();
				frmExport.ShowDialog();
			}
		}

		private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}

		/// <summary>
		/// Builds a plan path from the project path without its extension plus the combo text and,
		/// if that file exists, reads it with ReadPlanFileForProfiles, which appends another entry
		/// to planFileList.
		/// </summary>
		private void comboBoxPlanPath_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxFloodwayPlanFile.Text != "")
			{
				if (System.IO.File.Exists(textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 3) + comboBoxFloodwayPlanFile.Text))
				{
					ReadPlanFileForProfiles(textBoxInputFile.Text.Substring(0, textBoxInputFile.Text.Length - 3) + comboBoxFloodwayPlanFile.Text);
				}
				else
				{
					Program.ShowMessage("Missing Plan File - " + comboBoxFloodwayPlanFile.Text);
				}
			}
		}
		/// <summary>
		/// Shows the profile table editor for dbPath and always returns true.
		/// </summary>
		private bool OpenProfileTable(string dbPath)
		{
			FormProfileTable frm = new FormProfileTable(dbPath);
			frm.ShowDialog();
			return true;
		}

		/// <summary>
		/// Saves the grid (which also rebuilds the profile layer list), asks for a DXF path, writes
		/// the drawing with DXFProgram.CreateDXFFile and adds hatches with CreateHatch; the DXF
		/// editor opens only when both steps succeed. Program.hatchList starts empty for each run,
		/// and CreateHatch reads whatever it holds afterwards.
		/// </summary>
		private void toolStripButtonCreateDXF_Click(object sender, EventArgs e)
		{
			bool isDone = false;
			string dxfFile = "";
			if (UpdateDatabase(curDbPath))
			{
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Filter = "DXF File (*.dxf) | *.dxf";
				sfd.AutoUpgradeEnabled = false;
				sfd.ShowDialog();
				if (sfd.FileName != "")
				{
					dxfFile = sfd.FileName;
					Program.hatchList = new List<Program.xyArrayClass>();
					isDone = DXFProgram.CreateDXFFile(curDbPath, dxfFile);
					if (isDone)
					{
						isDone = CreateHatch(dxfFile);
					}
				}
			}

			if (isDone)
			{
				Form cadEditor = new FormCadEditor(dxfFile);
				cadEditor.ShowDialog();
			}
		}
		/// <summary>
		/// Opens the written DXF in the drawing control and adds a closed four-point polyline with
		/// a fill for each entry of Program.hatchList. It then sets layer line weights by layer
		/// name, colors the water-surface layers from Program.profileNameList, and saves over the
		/// same file. It returns false when the file cannot be opened, with a message, or when
		/// anything throws.
		/// </summary>
		private bool CreateHatch(string dxfFile)
		{
			try
			{
				VectorDraw.Professional.vdObjects.vdDocument myDoc = vdFramedControl2.BaseControl.ActiveDocument;
				myDoc.ClearAll();
				myDoc.FreezeActions = true;
				if (myDoc.Open(dxfFile))
				{
					if (Program.hatchList.Count > 0)
					{
						Program.xyArrayClass temphatch;
						float totalWidth = 0f;
						int hatchScale = 1;
						for (int j = 0; j < Program.hatchList.Count; j++)
						{
							temphatch = Program.hatchList[j];
							// CULVERT fills use the ANSI31 pattern at 0 degrees, with the scale
							// stepped by the width between the second and third points: above 250
							// gives 7, above 200 gives 6, above 150 gives 5, above 100 gives 4, 50
							// to 100 gives 3, 20 to under 50 gives 2, anything else 1. Example: a
							// width of 120 gives 4.
							if (temphatch.layer.ToUpper() == "CULVERT")
							{
								hatchScale = 1;
								totalWidth = temphatch.x[2] - temphatch.x[1];
								if (totalWidth > 250)
								{
									hatchScale = 7;
								}
								else if (totalWidth > 200 && totalWidth <= 250)
								{
									hatchScale = 6;
								}
								else if (totalWidth > 150 && totalWidth <= 200)
								{
									hatchScale = 5;
								}
								else if (totalWidth > 100 && totalWidth <= 150)
								{
									hatchScale = 4;
								}
								else if (totalWidth >= 50 && totalWidth <= 100)
								{
									hatchScale = 3;
								}
								else if (totalWidth >= 20 && totalWidth < 50)
								{
									hatchScale = 2;
								}
								else
								{
									hatchScale = 1;
								}
								VectorDraw.Professional.vdFigures.vdPolyline pl = new VectorDraw.Professional.vdFigures.vdPolyline();
								pl.SetUnRegisterDocument(myDoc);
								pl.setDocumentDefaults();
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[0], temphatch.y[0]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[1], temphatch.y[1]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[2], temphatch.y[2]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[3], temphatch.y[3]));
								pl.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
								pl.Layer.Name = temphatch.layer;
								pl.Layer.LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_5;
								pl.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties();
								pl.HatchProperties.FillMode = VectorDraw.Professional.Constants.VdConstFill.VdFillModePattern;
								pl.HatchProperties.FillColor.ColorIndex = 8;
								pl.HatchProperties.FillBkColor.FromRGB(System.Drawing.Color.White.R, System.Drawing.Color.White.G, System.Drawing.Color.White.B);
								pl.HatchProperties.HatchPattern = myDoc.HatchPatterns.FindName("ANSI31");
								pl.HatchProperties.HatchAngle = 0;
								pl.HatchProperties.HatchScale = hatchScale;
								myDoc.Model.Entities.AddItem(pl);
							}
							else if (temphatch.layer.ToUpper() == "DAM")
							{
								VectorDraw.Professional.vdFigures.vdPolyline pl = new VectorDraw.Professional.vdFigures.vdPolyline();
								pl.SetUnRegisterDocument(myDoc);
								pl.setDocumentDefaults();
								pl.SetUnRegisterDocument(myDoc);
								pl.setDocumentDefaults();
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[0], temphatch.y[0]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[1], temphatch.y[1]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[2], temphatch.y[2]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[3], temphatch.y[3]));
								pl.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
								pl.Layer.Name = temphatch.layer;
								pl.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties();
								pl.HatchProperties.FillMode = VectorDraw.Professional.Constants.VdConstFill.VdFillModePattern;
								pl.HatchProperties.FillColor.ColorIndex = 8;
								pl.HatchProperties.FillBkColor.FromRGB(System.Drawing.Color.White.R, System.Drawing.Color.White.G, System.Drawing.Color.White.B);
								pl.HatchProperties.HatchPattern = myDoc.HatchPatterns.FindName("ANSI31");
								pl.HatchProperties.HatchAngle = 90;
								pl.HatchProperties.HatchScale = hatchScale;
								myDoc.Model.Entities.AddItem(pl);
							}
							else
							{
								VectorDraw.Professional.vdFigures.vdPolyline pl = new VectorDraw.Professional.vdFigures.vdPolyline();
								pl.SetUnRegisterDocument(myDoc);
								pl.setDocumentDefaults();
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[0], temphatch.y[0]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[1], temphatch.y[1]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[2], temphatch.y[2]));
								pl.VertexList.Add(new VectorDraw.Geometry.gPoint(temphatch.x[3], temphatch.y[3]));
								pl.Flag = VectorDraw.Professional.Constants.VdConstPlineFlag.PlFlagCLOSE;
								pl.Layer.Name = temphatch.layer;
								pl.HatchProperties = new VectorDraw.Professional.vdObjects.vdHatchProperties();
								pl.HatchProperties.FillMode = VectorDraw.Professional.Constants.VdConstFill.VdFillModeSolid;
								pl.HatchProperties.FillColor.FromRGB(System.Drawing.Color.White.R, System.Drawing.Color.White.G, System.Drawing.Color.White.B);
								pl.HatchProperties.FillBkColor.FromRGB(System.Drawing.Color.White.R, System.Drawing.Color.White.G, System.Drawing.Color.White.B);
								myDoc.Model.Entities.AddItem(pl);
							}
						}
					}
					// Line weights are set by layer name; unlisted layers get LW_20.
					for (int j = 0; j < myDoc.Layers.Count; j++)
					{
						switch (myDoc.Layers[j].Name.ToUpper())
						{
							case "GRID_MAJOR":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_30;
								break;
							case "GRID_MINOR":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_5;
								break;

							case "WS10":
							case "WS25":
							case "WS50":
							case "WS100":
							case "WS500":
							case "WS1PLUS":
							case "ROCK":
							case "STREAM":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_40;
								break;
							case "STRUC":
							case "CULVERT":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_0;
								break;
							case "BRIDGE":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_40;
								break;
							case "BORDERLINE":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_40;
								break;
							case "LEADER":
							case "XSEC_LINE":
							case "XSECTEXTLINE":
							case "TEXT":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_25;
								break;
							case "XSEC":
							case "BACKWATER":
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_25;
								break;
							default:
								myDoc.Layers[j].LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_20;
								break;
						}
					}
					// Each profile layer takes the color index stored for its frequency; color
					// text that is not a number makes Convert.ToInt16 throw, and the method
					// returns false.
					for (int i = 0; i < Program.profileNameList.Count; i++)
					{
						for (int j = 0; j < myDoc.Layers.Count; j++)
						{
							if (myDoc.Layers[j].Name.ToUpper() == Program.profileNameList[i].layerName.ToUpper())
							{
								myDoc.Layers[j].PenColor.ColorIndex = System.Convert.ToInt16(Program.profileNameList[i].layerColor);
								break;
							}
						}
					}

					// Entities on layers whose name starts with WS and has at least three
					// characters also get the matching profile color set on the entity itself.
					if (myDoc.ActionLayout.Entities.Count > 0)
					{
						VectorDraw.Professional.vdPrimaries.vdFigure tempFigure = null;
						for (int i = 0; i < myDoc.ActionLayout.Entities.Count; i++)
						{
							tempFigure = myDoc.ActionLayout.Entities[i];
							if (tempFigure.Layer.Name.Length >= 3 && tempFigure.Layer.Name.Substring(0, 2).ToUpper() == "WS")
							{
								for (int j = 0; j < Program.profileNameList.Count; j++)
								{
									if (tempFigure.Layer.Name.ToUpper() == Program.profileNameList[j].layerName.ToUpper())
									{
										tempFigure.PenColor.ColorIndex = System.Convert.ToInt16(Program.profileNameList[j].layerColor);
										tempFigure.Invalidate();
										break;
									}
								}
							}
						}
					}
					// The hatched drawing is saved back to the file it was opened from.
					myDoc.SaveAs(myDoc.FileName);
					myDoc.Dispose();
					return true;
				}
				Program.ShowMessage("Invalid DXF file.");
				return false;
			}
			catch (Exception e)
			{
				Program.ShowErrorMessage(e, "createHatch");
				return false;
			}
		}

		private void recomputeCumulativeDistanceToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Refills the floodway profile list with the named encroached profiles of the selected
		/// plan from planFileList, skipping unnamed ones, and selects the only entry when there is
		/// exactly one. The list is cleared first, so any change of plan discards an earlier
		/// profile choice.
		/// </summary>
		private void comboBoxFloodwayPlanFile_SelectedIndexChanged(object sender, EventArgs e)
		{
			planFileClass planData;
			encroachmentClass encroachmentData;
			comboBoxFloodwayProfiles.Items.Clear();
			comboBoxFloodwayProfiles.Text = "";
			for (int i = 0; i < planFileList.Count; i++)
			{
				// A bad entry is skipped silently, so the rest of the list still loads.
				try
				{
					planData = (planFileClass)planFileList[i];
					if (comboBoxFloodwayPlanFile.Text == planData.planFile)
					{
						for (int j = 0; j < planData.encroachmentList.Count; j++)
						{
							encroachmentData = (encroachmentClass)planData.encroachmentList[j];
							if (encroachmentData.profileName.Trim() != "")
							{
								comboBoxFloodwayProfiles.Items.Add(encroachmentData.profileName);
							}
						}
					}
				}
				catch
				{
				}
			}
			if (comboBoxFloodwayProfiles.Items.Count == 1)
			{
				comboBoxFloodwayProfiles.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Opens the floodway editor on the current database after validating the grid; the grid is
		/// not saved first.
		/// </summary>
		private void editFloodwayTableToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (curDbPath != "")
			{
				if (!(checkDataGridViewProfileData()))
				{
					return;
				}
				FormEditFloodway frmEdit = new FormEditFloodway(curDbPath);
				frmEdit.ShowDialog();
			}
		}

		private void floodFrequencyToolStripMenuItem_Click(object sender, EventArgs e)
		{

		}

		private void groupBox3_Enter(object sender, EventArgs e)
		{

		}

		private void floodFrequencyToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			FormFrequency frmFreq = new FormFrequency();
			frmFreq.ShowDialog();
		}

		/// <summary>
		/// On close, saves the grid into the current database and writes Program.frequencyList back
		/// to the FREQUENCY registry value in the same ';' and '|' form that GetFrequency reads.
		/// Entries with any blank field, frequency text included, are left out, and when none
		/// remain the stored value is not changed. Errors are reported, and the form state is
		/// cleared either way.
		/// </summary>
		private void FormMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			try
			{
				if (curDbPath != "")
				{
					// The validation result is not checked here; the grid is saved regardless.
					checkDataGridViewProfileData();
					UpdateDatabase(curDbPath);
				}
				if (Program.frequencyList.Count > 0)
				{
					string rtn = "";
					for (int i = 0; i < Program.frequencyList.Count; i++)
					{
						if (Program.frequencyList[i].Frequency != "" && Program.frequencyList[i].FrequencyText != "" && Program.frequencyList[i].Layer != "" && Program.frequencyList[i].Color != "" && Program.frequencyList[i].Linetype != "")
						{
							if (rtn == "")
							{
								rtn = Program.frequencyList[i].Frequency + "|" + Program.frequencyList[i].FrequencyText + "|" + Program.frequencyList[i].Layer + "|" + Program.frequencyList[i].Color + "|" + Program.frequencyList[i].Linetype;
							}
							else
							{
								rtn = rtn + ";" + Program.frequencyList[i].Frequency + "|" + Program.frequencyList[i].FrequencyText + "|" + Program.frequencyList[i].Layer + "|" + Program.frequencyList[i].Color + "|" + Program.frequencyList[i].Linetype;
							}
						}
					}
					if (rtn != "")
					{
						Program.SaveRegistryValue("Software\\VB and VBA Program Settings\\" + regName + "\\" + regSectName1, "FREQUENCY", rtn);
					}
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "updateDatabase");
			}
			ClearControlContents();
		}

		private void importFromFIRMDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormImportToRasplot frmImport = new FormImportToRasplot();
			frmImport.ShowDialog();
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		private void convertOldRASPLOTDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormConvertOldRasplotDatabase frmConvert = new FormConvertOldRasplotDatabase();
			frmConvert.ShowDialog();
		}

		private void toolStripButtonDXFEditor_Click(object sender, System.EventArgs e)
		{
			Form cadEditor = new FormCadEditor("");
			cadEditor.ShowDialog();
		}

		private void mergePDFFilesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FormMergePDF frmMerge = new FormMergePDF();
			frmMerge.ShowDialog();
		}

		private void textBoxPlanPath_TextChanged(object sender, EventArgs e)
		{

		}

		private void comboBoxFloodwayPlanFile_MouseHover(object sender, EventArgs e)
		{
			if (comboBoxFloodwayPlanFile.Text != "")
			{
				toolTip1.SetToolTip(comboBoxFloodwayPlanFile, comboBoxFloodwayPlanFile.Text);
			}
		}

		private void textBoxPlanPath_MouseHover(object sender, EventArgs e)
		{
			if (textBoxPlanPath.Text != "")
			{
				toolTip1.SetToolTip(textBoxPlanPath, textBoxPlanPath.Text);
			}
		}

		private void textBoxGeometryPath_MouseHover(object sender, EventArgs e)
		{
			if (textBoxGeometryPath.Text != "")
			{
				toolTip1.SetToolTip(textBoxGeometryPath, textBoxGeometryPath.Text);
			}
		}

		private void textBoxFlowPath_MouseHover(object sender, EventArgs e)
		{
			if (textBoxFlowPath.Text != "")
			{
				toolTip1.SetToolTip(textBoxFlowPath, textBoxFlowPath.Text);
			}
		}

		private void textBoxHecRasProject_MouseHover(object sender, EventArgs e)
		{
			if (textBoxHecRasProject.Text != "")
			{
				toolTip1.SetToolTip(textBoxHecRasProject, textBoxHecRasProject.Text);
			}
		}

		private void FormMain_MouseMove(object sender, MouseEventArgs e)
		{

		}

		/// <summary>
		/// Recent-file route for opening a RASPLOT database, with the same checks as the menu
		/// command; the recent-file order is not updated, and a missing file is ignored silently.
		/// </summary>
		private void openRasPlotDatabase(string inFile)
		{
			ClearControlContents();
			try
			{

				comboBoxFloodwayProfiles.Enabled = false;
				comboBoxFloodwayPlanFile.Enabled = false;
				toolStripButtonExtractData.Enabled = false;
				toolStripSplitButtonEditProfile.Enabled = false;
				toolStripButtonCreateDXF.Enabled = false;
				if (System.IO.File.Exists(inFile))
				{
					if (Program.CheckDatabase(inFile, regSectName1))
					{
						if (PopulateDataControls(inFile))
						{
							textBoxInputFile.Text = inFile;
							curDbPath = textBoxInputFile.Text;
							toolStripSplitButtonEditProfile.Enabled = true;
							toolStripButtonCreateDXF.Enabled = true;
							toolStripButtonFloodwayTable.Enabled = true;
						}
					}
					else
					{
						Program.ShowMessage("This is not a RASPLOT database.");
					}
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "OpenHecras");
			}
		}
		/// <summary>
		/// Recent-file route for opening a HEC-RAS project, with the same steps as the menu command
		/// including the recent-file update; a missing file is ignored silently.
		/// </summary>
		private void openHecRasFile(string inFile)
		{
			ClearControlContents();
			try
			{
				comboBoxFloodwayProfiles.Enabled = true;
				comboBoxFloodwayPlanFile.Enabled = true;
				toolStripButtonExtractData.Enabled = false;
				toolStripSplitButtonEditProfile.Enabled = false;
				toolStripButtonCreateDXF.Enabled = false;
				toolStripButtonFloodwayTable.Enabled = false;
				comboBoxFloodwayPlanFile.Items.Clear();
				comboBoxFloodwayProfiles.Items.Clear();
				if (System.IO.File.Exists(inFile))
				{
					if (ExtractHecRasProgram.HasFolderWritePermission(Path.GetDirectoryName(inFile)))
					{
						textBoxInputFile.Text = inFile;
						textBoxHecRasProject.Text = textBoxInputFile.Text;
						curProjectFile = textBoxInputFile.Text;
						if (GetHecRasCurrentSetting())
						{
							if (textBoxInputFile.Text != "")
							{
								planFileClass planData;
								for (int i = 0; i < planFileList.Count; i++)
								{
									planData = (planFileClass)planFileList[i];
									if (planData.encroachmentList.Count > 0)
									{
										comboBoxFloodwayPlanFile.Items.Add(planData.planFile);
										GetProfileListFromFlowFile_other(planData.planFile, planData.flowFile);
									}
								}
								if (comboBoxFloodwayPlanFile.Items.Count == 1)
								{
									comboBoxFloodwayPlanFile.SelectedIndex = 0;
									if (comboBoxFloodwayProfiles.Items.Count == 1)
									{
										comboBoxFloodwayProfiles.SelectedIndex = 0;
									}
								}
								toolStripButtonExtractData.Enabled = true;
								setHistoryFiles(textBoxInputFile.Text);
								getHistoryFiles();
								setHistoryFileControls();
							}
						}
					}
					else
					{
						Program.ShowMessage("Please make sure you have read/write permission for this folder.");
					}
				}
			}
			catch (Exception ex)
			{
				Program.ShowErrorMessage(ex, "OpenHecRasFile");
			}
		}
		/// <summary>
		/// Chooses the loader by extension text found anywhere in the path, testing .PRJ before
		/// .MDB; any other path does nothing.
		/// </summary>
		private void toolStripMenuItemFile1_Click(object sender, EventArgs e)
		{
			string inFile = toolStripMenuItemFile1.Text;
			if (inFile.ToUpper().IndexOf(".PRJ") >= 0)
			{

				openHecRasFile(inFile);
			}
			else if (inFile.ToUpper().IndexOf(".MDB") >= 0)
			{
				openRasPlotDatabase(inFile);
			}
		}

		private void textBoxInputFile_MouseHover(object sender, EventArgs e)
		{
			if (textBoxInputFile.Text != "")
			{
				toolTip1.SetToolTip(textBoxInputFile, textBoxInputFile.Text);
			}
		}

		private void toolStripMenuItemFile2_Click(object sender, EventArgs e)
		{
			string inFile = toolStripMenuItemFile2.Text;
			if (inFile.ToUpper().IndexOf(".PRJ") >= 0)
			{

				openHecRasFile(inFile);
			}
			else if (inFile.ToUpper().IndexOf(".MDB") >= 0)
			{
				openRasPlotDatabase(inFile);
			}
		}

		private void toolStripMenuItemFile3_Click(object sender, EventArgs e)
		{
			string inFile = toolStripMenuItemFile3.Text;
			if (inFile.ToUpper().IndexOf(".PRJ") >= 0)
			{

				openHecRasFile(inFile);
			}
			else if (inFile.ToUpper().IndexOf(".MDB") >= 0)
			{
				openRasPlotDatabase(inFile);
			}
		}

		/// <summary>
		/// Shows Program.sysHelpFile in a modeless viewer and reports any error in a message box.
		/// </summary>
		private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				FormOpenWebFile frmHelp = new FormOpenWebFile(Program.sysHelpFile, "");
				frmHelp.Show();


			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.ToString(), "helpToolStripMenuItem1_Click");
			}

		}

		private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			try
			{
				FormAboutBox aboutV = new FormAboutBox();
				aboutV.Show();

			}
			catch (Exception ex)
			{
				MessageBox.Show("Error: " + ex.ToString(), "aboutToolStripMenuItem1_Click");
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBoxUseNodeName = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.comboBoxFloodwayProfiles = new System.Windows.Forms.ComboBox();
			this.textBoxPlanPath = new System.Windows.Forms.TextBox();
			this.comboBoxFloodwayPlanFile = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.textBoxHecRasProject = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxProjectTitle = new System.Windows.Forms.TextBox();
			this.textBoxUnit = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxDescr = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxGeometryPath = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxFlowPath = new System.Windows.Forms.TextBox();
			this.textBoxPlanTitle = new System.Windows.Forms.TextBox();
			this.textBoxGeometryTitle = new System.Windows.Forms.TextBox();
			this.textBoxHecRasVersion = new System.Windows.Forms.TextBox();
			this.textBoxFlowTitle = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labelInputFile = new System.Windows.Forms.Label();
			this.textBoxInputFile = new System.Windows.Forms.TextBox();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripSplitButtonOpenDataSource = new System.Windows.Forms.ToolStripSplitButton();
			this.OpenDataSourceToolStripMenuItemHecras = new System.Windows.Forms.ToolStripMenuItem();
			this.OpenDataSourceToolStripMenuItemRasplotDatabase = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemFile1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFile2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFile3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonDXFEditor = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonExtractData = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSplitButtonEditProfile = new System.Windows.Forms.ToolStripSplitButton();
			this.editDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editLandmarkTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editFloodwayTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.panelingPlottingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonCreateDXF = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonFloodwayTable = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSplitButton2 = new System.Windows.Forms.ToolStripSplitButton();
			this.setupHECRASToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.floodFrequencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.createBlankDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.convertOldRASPLOTDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.exportToFIRMDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importFromFIRMDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.mergePDFFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButton8 = new System.Windows.Forms.ToolStripSplitButton();
			this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.dataGridViewProfile = new System.Windows.Forms.DataGridView();
			this.vdFramedControl2 = new vdControls.vdFramedControl();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cachedfdt_ngvd1 = new Cachedfdt_ngvd();
			this.cachedfdt_ngvd2 = new Cachedfdt_ngvd();
			this.groupBox3.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewProfile)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.checkBoxUseNodeName);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.comboBoxFloodwayProfiles);
			this.groupBox3.Controls.Add(this.textBoxPlanPath);
			this.groupBox3.Controls.Add(this.comboBoxFloodwayPlanFile);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.textBoxHecRasProject);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.textBoxProjectTitle);
			this.groupBox3.Controls.Add(this.textBoxUnit);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.textBoxDescr);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.textBoxGeometryPath);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.textBoxFlowPath);
			this.groupBox3.Controls.Add(this.textBoxPlanTitle);
			this.groupBox3.Controls.Add(this.textBoxGeometryTitle);
			this.groupBox3.Controls.Add(this.textBoxHecRasVersion);
			this.groupBox3.Controls.Add(this.textBoxFlowTitle);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(11, 98);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(648, 208);
			this.groupBox3.TabIndex = 47;
			this.groupBox3.TabStop = false;
			this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
			// 
			// checkBoxUseNodeName
			// 
			this.checkBoxUseNodeName.AutoSize = true;
			this.checkBoxUseNodeName.Location = new System.Drawing.Point(526, 18);
			this.checkBoxUseNodeName.Name = "checkBoxUseNodeName";
			this.checkBoxUseNodeName.Size = new System.Drawing.Size(110, 17);
			this.checkBoxUseNodeName.TabIndex = 3;
			this.checkBoxUseNodeName.Text = "Use Node Names";
			this.checkBoxUseNodeName.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label10.ForeColor = System.Drawing.Color.Maroon;
			this.label10.Location = new System.Drawing.Point(425, 179);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(87, 13);
			this.label10.TabIndex = 58;
			this.label10.Text = "Floodway Profile:";
			// 
			// comboBoxFloodwayProfiles
			// 
			this.comboBoxFloodwayProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFloodwayProfiles.FormattingEnabled = true;
			this.comboBoxFloodwayProfiles.ItemHeight = 13;
			this.comboBoxFloodwayProfiles.Location = new System.Drawing.Point(518, 175);
			this.comboBoxFloodwayProfiles.Name = "comboBoxFloodwayProfiles";
			this.comboBoxFloodwayProfiles.Size = new System.Drawing.Size(118, 21);
			this.comboBoxFloodwayProfiles.TabIndex = 15;
			// 
			// textBoxPlanPath
			// 
			this.textBoxPlanPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxPlanPath.Location = new System.Drawing.Point(96, 71);
			this.textBoxPlanPath.Name = "textBoxPlanPath";
			this.textBoxPlanPath.ReadOnly = true;
			this.textBoxPlanPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.textBoxPlanPath.Size = new System.Drawing.Size(323, 20);
			this.textBoxPlanPath.TabIndex = 6;
			this.textBoxPlanPath.TextChanged += new System.EventHandler(this.textBoxPlanPath_TextChanged);
			this.textBoxPlanPath.MouseHover += new System.EventHandler(this.textBoxPlanPath_MouseHover);
			// 
			// comboBoxFloodwayPlanFile
			// 
			this.comboBoxFloodwayPlanFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFloodwayPlanFile.FormattingEnabled = true;
			this.comboBoxFloodwayPlanFile.ItemHeight = 13;
			this.comboBoxFloodwayPlanFile.Location = new System.Drawing.Point(96, 176);
			this.comboBoxFloodwayPlanFile.Name = "comboBoxFloodwayPlanFile";
			this.comboBoxFloodwayPlanFile.Size = new System.Drawing.Size(323, 21);
			this.comboBoxFloodwayPlanFile.TabIndex = 14;
			this.comboBoxFloodwayPlanFile.SelectedIndexChanged += new System.EventHandler(this.comboBoxFloodwayPlanFile_SelectedIndexChanged);
			this.comboBoxFloodwayPlanFile.MouseHover += new System.EventHandler(this.comboBoxFloodwayPlanFile_MouseHover);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.ForeColor = System.Drawing.Color.Maroon;
			this.label9.Location = new System.Drawing.Point(5, 179);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(79, 13);
			this.label9.TabIndex = 53;
			this.label9.Text = "Floodway Plan:";
			// 
			// textBoxHecRasProject
			// 
			this.textBoxHecRasProject.Location = new System.Drawing.Point(96, 16);
			this.textBoxHecRasProject.Name = "textBoxHecRasProject";
			this.textBoxHecRasProject.ReadOnly = true;
			this.textBoxHecRasProject.Size = new System.Drawing.Size(416, 20);
			this.textBoxHecRasProject.TabIndex = 2;
			this.textBoxHecRasProject.MouseHover += new System.EventHandler(this.textBoxHecRasProject_MouseHover);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(6, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 50;
			this.label1.Text = "Project:";
			// 
			// textBoxProjectTitle
			// 
			this.textBoxProjectTitle.Location = new System.Drawing.Point(96, 45);
			this.textBoxProjectTitle.Name = "textBoxProjectTitle";
			this.textBoxProjectTitle.ReadOnly = true;
			this.textBoxProjectTitle.Size = new System.Drawing.Size(323, 20);
			this.textBoxProjectTitle.TabIndex = 4;
			// 
			// textBoxUnit
			// 
			this.textBoxUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxUnit.Location = new System.Drawing.Point(518, 150);
			this.textBoxUnit.Name = "textBoxUnit";
			this.textBoxUnit.ReadOnly = true;
			this.textBoxUnit.Size = new System.Drawing.Size(118, 20);
			this.textBoxUnit.TabIndex = 13;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label8.Location = new System.Drawing.Point(425, 153);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(61, 13);
			this.label8.TabIndex = 37;
			this.label8.Text = "Model Unit:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(6, 153);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 35;
			this.label2.Text = "Description:";
			// 
			// textBoxDescr
			// 
			this.textBoxDescr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxDescr.Location = new System.Drawing.Point(96, 149);
			this.textBoxDescr.Name = "textBoxDescr";
			this.textBoxDescr.ReadOnly = true;
			this.textBoxDescr.Size = new System.Drawing.Size(323, 20);
			this.textBoxDescr.TabIndex = 12;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label7.Location = new System.Drawing.Point(6, 51);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(30, 13);
			this.label7.TabIndex = 33;
			this.label7.Text = "Title:";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label4.Location = new System.Drawing.Point(6, 75);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(68, 13);
			this.label4.TabIndex = 12;
			this.label4.Text = "Current Plan:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(6, 101);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 13);
			this.label5.TabIndex = 15;
			this.label5.Text = "Geometry:";
			// 
			// textBoxGeometryPath
			// 
			this.textBoxGeometryPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxGeometryPath.Location = new System.Drawing.Point(96, 97);
			this.textBoxGeometryPath.Name = "textBoxGeometryPath";
			this.textBoxGeometryPath.ReadOnly = true;
			this.textBoxGeometryPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.textBoxGeometryPath.Size = new System.Drawing.Size(323, 20);
			this.textBoxGeometryPath.TabIndex = 8;
			this.textBoxGeometryPath.MouseHover += new System.EventHandler(this.textBoxGeometryPath_MouseHover);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.Location = new System.Drawing.Point(6, 126);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(68, 13);
			this.label6.TabIndex = 18;
			this.label6.Text = "Steady Flow:";
			// 
			// textBoxFlowPath
			// 
			this.textBoxFlowPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxFlowPath.Location = new System.Drawing.Point(96, 123);
			this.textBoxFlowPath.Name = "textBoxFlowPath";
			this.textBoxFlowPath.ReadOnly = true;
			this.textBoxFlowPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.textBoxFlowPath.Size = new System.Drawing.Size(323, 20);
			this.textBoxFlowPath.TabIndex = 10;
			this.textBoxFlowPath.MouseHover += new System.EventHandler(this.textBoxFlowPath_MouseHover);
			// 
			// textBoxPlanTitle
			// 
			this.textBoxPlanTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxPlanTitle.Location = new System.Drawing.Point(428, 72);
			this.textBoxPlanTitle.Name = "textBoxPlanTitle";
			this.textBoxPlanTitle.ReadOnly = true;
			this.textBoxPlanTitle.Size = new System.Drawing.Size(209, 20);
			this.textBoxPlanTitle.TabIndex = 7;
			// 
			// textBoxGeometryTitle
			// 
			this.textBoxGeometryTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxGeometryTitle.Location = new System.Drawing.Point(428, 98);
			this.textBoxGeometryTitle.Name = "textBoxGeometryTitle";
			this.textBoxGeometryTitle.ReadOnly = true;
			this.textBoxGeometryTitle.Size = new System.Drawing.Size(209, 20);
			this.textBoxGeometryTitle.TabIndex = 9;
			// 
			// textBoxHecRasVersion
			// 
			this.textBoxHecRasVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxHecRasVersion.Location = new System.Drawing.Point(526, 46);
			this.textBoxHecRasVersion.Name = "textBoxHecRasVersion";
			this.textBoxHecRasVersion.ReadOnly = true;
			this.textBoxHecRasVersion.Size = new System.Drawing.Size(111, 20);
			this.textBoxHecRasVersion.TabIndex = 5;
			// 
			// textBoxFlowTitle
			// 
			this.textBoxFlowTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxFlowTitle.Location = new System.Drawing.Point(428, 124);
			this.textBoxFlowTitle.Name = "textBoxFlowTitle";
			this.textBoxFlowTitle.ReadOnly = true;
			this.textBoxFlowTitle.Size = new System.Drawing.Size(209, 20);
			this.textBoxFlowTitle.TabIndex = 11;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(425, 49);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(95, 13);
			this.label3.TabIndex = 31;
			this.label3.Text = "HEC-RAS Version:";
			// 
			// labelInputFile
			// 
			this.labelInputFile.AutoSize = true;
			this.labelInputFile.ForeColor = System.Drawing.Color.Blue;
			this.labelInputFile.Location = new System.Drawing.Point(11, 79);
			this.labelInputFile.Name = "labelInputFile";
			this.labelInputFile.Size = new System.Drawing.Size(70, 13);
			this.labelInputFile.TabIndex = 48;
			this.labelInputFile.Text = "Data Source:";
			// 
			// textBoxInputFile
			// 
			this.textBoxInputFile.Location = new System.Drawing.Point(107, 76);
			this.textBoxInputFile.Name = "textBoxInputFile";
			this.textBoxInputFile.ReadOnly = true;
			this.textBoxInputFile.Size = new System.Drawing.Size(552, 20);
			this.textBoxInputFile.TabIndex = 1;
			this.textBoxInputFile.MouseHover += new System.EventHandler(this.textBoxInputFile_MouseHover);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonOpenDataSource,
            this.toolStripSeparator1,
            this.toolStripButtonDXFEditor,
            this.toolStripSeparator2,
            this.toolStripButtonExtractData,
            this.toolStripSeparator3,
            this.toolStripSplitButtonEditProfile,
            this.toolStripSeparator4,
            this.toolStripButtonCreateDXF,
            this.toolStripSeparator5,
            this.toolStripButtonFloodwayTable,
            this.toolStripSeparator6,
            this.toolStripSplitButton2,
            this.toolStripButton8,
            this.toolStripSeparator8});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new System.Windows.Forms.Padding(5, 5, 1, 0);
			this.toolStrip1.Size = new System.Drawing.Size(670, 59);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			// 
			// toolStripSplitButtonOpenDataSource
			// 
			this.toolStripSplitButtonOpenDataSource.AutoToolTip = false;
			this.toolStripSplitButtonOpenDataSource.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenDataSourceToolStripMenuItemHecras,
            this.OpenDataSourceToolStripMenuItemRasplotDatabase,
            this.toolStripSeparator11,
            this.toolStripMenuItemFile1,
            this.toolStripMenuItemFile2,
            this.toolStripMenuItemFile3});
			this.toolStripSplitButtonOpenDataSource.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonOpenDataSource.Image")));
			this.toolStripSplitButtonOpenDataSource.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSplitButtonOpenDataSource.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripSplitButtonOpenDataSource.Name = "toolStripSplitButtonOpenDataSource";
			this.toolStripSplitButtonOpenDataSource.Size = new System.Drawing.Size(52, 51);
			this.toolStripSplitButtonOpenDataSource.Text = "Open";
			this.toolStripSplitButtonOpenDataSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripSplitButtonOpenDataSource.ButtonClick += new System.EventHandler(this.toolStripSplitButtonOpenDataSource_ButtonClick);
			// 
			// OpenDataSourceToolStripMenuItemHecras
			// 
			this.OpenDataSourceToolStripMenuItemHecras.Name = "OpenDataSourceToolStripMenuItemHecras";
			this.OpenDataSourceToolStripMenuItemHecras.Size = new System.Drawing.Size(175, 22);
			this.OpenDataSourceToolStripMenuItemHecras.Text = "HEC-RAS Project";
			this.OpenDataSourceToolStripMenuItemHecras.Click += new System.EventHandler(this.OpenDataSourceToolStripMenuItemHecras_Click);
			// 
			// OpenDataSourceToolStripMenuItemRasplotDatabase
			// 
			this.OpenDataSourceToolStripMenuItemRasplotDatabase.Name = "OpenDataSourceToolStripMenuItemRasplotDatabase";
			this.OpenDataSourceToolStripMenuItemRasplotDatabase.Size = new System.Drawing.Size(175, 22);
			this.OpenDataSourceToolStripMenuItemRasplotDatabase.Text = "RASPLOT Database";
			this.OpenDataSourceToolStripMenuItemRasplotDatabase.Click += new System.EventHandler(this.OpenDataSourceToolStripMenuItemRasplotDatabase_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(172, 6);
			// 
			// toolStripMenuItemFile1
			// 
			this.toolStripMenuItemFile1.Name = "toolStripMenuItemFile1";
			this.toolStripMenuItemFile1.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemFile1.Text = "HistoryFile1";
			this.toolStripMenuItemFile1.Click += new System.EventHandler(this.toolStripMenuItemFile1_Click);
			// 
			// toolStripMenuItemFile2
			// 
			this.toolStripMenuItemFile2.Name = "toolStripMenuItemFile2";
			this.toolStripMenuItemFile2.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemFile2.Text = "HistoryFile2";
			this.toolStripMenuItemFile2.Click += new System.EventHandler(this.toolStripMenuItemFile2_Click);
			// 
			// toolStripMenuItemFile3
			// 
			this.toolStripMenuItemFile3.Name = "toolStripMenuItemFile3";
			this.toolStripMenuItemFile3.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemFile3.Text = "HistoryFile3";
			this.toolStripMenuItemFile3.Click += new System.EventHandler(this.toolStripMenuItemFile3_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
			// 
			// toolStripButtonDXFEditor
			// 
			this.toolStripButtonDXFEditor.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDXFEditor.Image")));
			this.toolStripButtonDXFEditor.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonDXFEditor.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripButtonDXFEditor.Name = "toolStripButtonDXFEditor";
			this.toolStripButtonDXFEditor.Size = new System.Drawing.Size(66, 51);
			this.toolStripButtonDXFEditor.Text = "DXF Editor";
			this.toolStripButtonDXFEditor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonDXFEditor.ToolTipText = "Open DXF Editor";
			this.toolStripButtonDXFEditor.Click += new System.EventHandler(this.toolStripButtonDXFEditor_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
			// 
			// toolStripButtonExtractData
			// 
			this.toolStripButtonExtractData.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonExtractData.Image")));
			this.toolStripButtonExtractData.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonExtractData.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripButtonExtractData.Name = "toolStripButtonExtractData";
			this.toolStripButtonExtractData.Size = new System.Drawing.Size(73, 51);
			this.toolStripButtonExtractData.Text = "Extract Data";
			this.toolStripButtonExtractData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonExtractData.Click += new System.EventHandler(this.toolStripButtonExtractData_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 54);
			// 
			// toolStripSplitButtonEditProfile
			// 
			this.toolStripSplitButtonEditProfile.AutoToolTip = false;
			this.toolStripSplitButtonEditProfile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editDatabaseToolStripMenuItem,
            this.editLandmarkTableToolStripMenuItem,
            this.editFloodwayTableToolStripMenuItem,
            this.toolStripSeparator10,
            this.panelingPlottingToolStripMenuItem});
			this.toolStripSplitButtonEditProfile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButtonEditProfile.Image")));
			this.toolStripSplitButtonEditProfile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSplitButtonEditProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButtonEditProfile.Name = "toolStripSplitButtonEditProfile";
			this.toolStripSplitButtonEditProfile.Size = new System.Drawing.Size(80, 51);
			this.toolStripSplitButtonEditProfile.Text = "Edit Profile";
			this.toolStripSplitButtonEditProfile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripSplitButtonEditProfile.ButtonClick += new System.EventHandler(this.toolStripSplitButtonEditProfile_ButtonClick);
			// 
			// editDatabaseToolStripMenuItem
			// 
			this.editDatabaseToolStripMenuItem.Name = "editDatabaseToolStripMenuItem";
			this.editDatabaseToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.editDatabaseToolStripMenuItem.Text = "Edit Profile Table";
			this.editDatabaseToolStripMenuItem.Click += new System.EventHandler(this.editDatabaseToolStripMenuItem_Click);
			// 
			// editLandmarkTableToolStripMenuItem
			// 
			this.editLandmarkTableToolStripMenuItem.Name = "editLandmarkTableToolStripMenuItem";
			this.editLandmarkTableToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.editLandmarkTableToolStripMenuItem.Text = "Edit Landmark Table";
			this.editLandmarkTableToolStripMenuItem.Click += new System.EventHandler(this.editLandmarkTableToolStripMenuItem_Click);
			// 
			// editFloodwayTableToolStripMenuItem
			// 
			this.editFloodwayTableToolStripMenuItem.Name = "editFloodwayTableToolStripMenuItem";
			this.editFloodwayTableToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.editFloodwayTableToolStripMenuItem.Text = "Edit Floodway Table";
			this.editFloodwayTableToolStripMenuItem.Click += new System.EventHandler(this.editFloodwayTableToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(179, 6);
			// 
			// panelingPlottingToolStripMenuItem
			// 
			this.panelingPlottingToolStripMenuItem.Name = "panelingPlottingToolStripMenuItem";
			this.panelingPlottingToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.panelingPlottingToolStripMenuItem.Text = "Paneling/Plotting";
			this.panelingPlottingToolStripMenuItem.Click += new System.EventHandler(this.panelingPlottingToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 54);
			// 
			// toolStripButtonCreateDXF
			// 
			this.toolStripButtonCreateDXF.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCreateDXF.Image")));
			this.toolStripButtonCreateDXF.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonCreateDXF.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripButtonCreateDXF.Name = "toolStripButtonCreateDXF";
			this.toolStripButtonCreateDXF.Size = new System.Drawing.Size(69, 51);
			this.toolStripButtonCreateDXF.Text = "Create DXF";
			this.toolStripButtonCreateDXF.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonCreateDXF.Click += new System.EventHandler(this.toolStripButtonCreateDXF_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 54);
			// 
			// toolStripButtonFloodwayTable
			// 
			this.toolStripButtonFloodwayTable.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFloodwayTable.Image")));
			this.toolStripButtonFloodwayTable.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonFloodwayTable.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripButtonFloodwayTable.Name = "toolStripButtonFloodwayTable";
			this.toolStripButtonFloodwayTable.Size = new System.Drawing.Size(36, 51);
			this.toolStripButtonFloodwayTable.Text = "FDT";
			this.toolStripButtonFloodwayTable.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripButtonFloodwayTable.Click += new System.EventHandler(this.toolStripButtonFloodwayTable_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 54);
			// 
			// toolStripSplitButton2
			// 
			this.toolStripSplitButton2.AutoToolTip = false;
			this.toolStripSplitButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setupHECRASToolStripMenuItem,
            this.floodFrequencyToolStripMenuItem,
            this.toolStripSeparator7,
            this.createBlankDatabaseToolStripMenuItem,
            this.convertOldRASPLOTDatabaseToolStripMenuItem,
            this.toolStripSeparator12,
            this.exportToFIRMDatabaseToolStripMenuItem,
            this.importFromFIRMDatabaseToolStripMenuItem,
            this.toolStripSeparator9,
            this.mergePDFFilesToolStripMenuItem});
			this.toolStripSplitButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton2.Image")));
			this.toolStripSplitButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSplitButton2.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripSplitButton2.Name = "toolStripSplitButton2";
			this.toolStripSplitButton2.Size = new System.Drawing.Size(62, 51);
			this.toolStripSplitButton2.Text = "Utilities";
			this.toolStripSplitButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// setupHECRASToolStripMenuItem
			// 
			this.setupHECRASToolStripMenuItem.Name = "setupHECRASToolStripMenuItem";
			this.setupHECRASToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.setupHECRASToolStripMenuItem.Text = "Setup HEC-RAS";
			this.setupHECRASToolStripMenuItem.Click += new System.EventHandler(this.setupHECRASToolStripMenuItem_Click);
			// 
			// floodFrequencyToolStripMenuItem
			// 
			this.floodFrequencyToolStripMenuItem.Name = "floodFrequencyToolStripMenuItem";
			this.floodFrequencyToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.floodFrequencyToolStripMenuItem.Text = "Flood Frequency";
			this.floodFrequencyToolStripMenuItem.Click += new System.EventHandler(this.floodFrequencyToolStripMenuItem_Click_1);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(242, 6);
			// 
			// createBlankDatabaseToolStripMenuItem
			// 
			this.createBlankDatabaseToolStripMenuItem.Name = "createBlankDatabaseToolStripMenuItem";
			this.createBlankDatabaseToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.createBlankDatabaseToolStripMenuItem.Text = "Create Blank Database";
			this.createBlankDatabaseToolStripMenuItem.Click += new System.EventHandler(this.createBlankDatabaseToolStripMenuItem_Click);
			// 
			// convertOldRASPLOTDatabaseToolStripMenuItem
			// 
			this.convertOldRASPLOTDatabaseToolStripMenuItem.Name = "convertOldRASPLOTDatabaseToolStripMenuItem";
			this.convertOldRASPLOTDatabaseToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.convertOldRASPLOTDatabaseToolStripMenuItem.Text = "Convert Old RASPLOT Database ";
			this.convertOldRASPLOTDatabaseToolStripMenuItem.Click += new System.EventHandler(this.convertOldRASPLOTDatabaseToolStripMenuItem_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(242, 6);
			// 
			// exportToFIRMDatabaseToolStripMenuItem
			// 
			this.exportToFIRMDatabaseToolStripMenuItem.Name = "exportToFIRMDatabaseToolStripMenuItem";
			this.exportToFIRMDatabaseToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.exportToFIRMDatabaseToolStripMenuItem.Text = "Export to FIRM Database";
			this.exportToFIRMDatabaseToolStripMenuItem.Click += new System.EventHandler(this.exportToFIRMDatabaseToolStripMenuItem_Click);
			// 
			// importFromFIRMDatabaseToolStripMenuItem
			// 
			this.importFromFIRMDatabaseToolStripMenuItem.Name = "importFromFIRMDatabaseToolStripMenuItem";
			this.importFromFIRMDatabaseToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.importFromFIRMDatabaseToolStripMenuItem.Text = "Import from FIRM Database";
			this.importFromFIRMDatabaseToolStripMenuItem.Click += new System.EventHandler(this.importFromFIRMDatabaseToolStripMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(242, 6);
			// 
			// mergePDFFilesToolStripMenuItem
			// 
			this.mergePDFFilesToolStripMenuItem.Name = "mergePDFFilesToolStripMenuItem";
			this.mergePDFFilesToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
			this.mergePDFFilesToolStripMenuItem.Text = "Merge PDF Files";
			this.mergePDFFilesToolStripMenuItem.Click += new System.EventHandler(this.mergePDFFilesToolStripMenuItem_Click);
			// 
			// toolStripButton8
			// 
			this.toolStripButton8.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.aboutToolStripMenuItem1});
			this.toolStripButton8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton8.Image")));
			this.toolStripButton8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.toolStripButton8.Name = "toolStripButton8";
			this.toolStripButton8.Size = new System.Drawing.Size(36, 51);
			this.toolStripButton8.Text = "Help";
			this.toolStripButton8.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// helpToolStripMenuItem1
			// 
			this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
			this.helpToolStripMenuItem1.Size = new System.Drawing.Size(164, 34);
			this.helpToolStripMenuItem1.Text = "Help";
			this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
			// 
			// aboutToolStripMenuItem1
			// 
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(164, 34);
			this.aboutToolStripMenuItem1.Text = "About";
			this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 54);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
			this.imageList1.Images.SetKeyName(1, "openfold.ico");
			// 
			// progressBar1
			// 
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar1.Location = new System.Drawing.Point(0, 533);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(670, 23);
			this.progressBar1.TabIndex = 51;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.dataGridViewProfile);
			this.groupBox4.Location = new System.Drawing.Point(11, 317);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(648, 205);
			this.groupBox4.TabIndex = 52;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Profiles";
			// 
			// dataGridViewProfile
			// 
			this.dataGridViewProfile.AllowUserToAddRows = false;
			this.dataGridViewProfile.AllowUserToDeleteRows = false;
			this.dataGridViewProfile.AllowUserToResizeColumns = false;
			this.dataGridViewProfile.AllowUserToResizeRows = false;
			this.dataGridViewProfile.BackgroundColor = System.Drawing.Color.White;
			this.dataGridViewProfile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewProfile.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridViewProfile.Location = new System.Drawing.Point(13, 19);
			this.dataGridViewProfile.Name = "dataGridViewProfile";
			this.dataGridViewProfile.RowHeadersVisible = false;
			this.dataGridViewProfile.Size = new System.Drawing.Size(623, 171);
			this.dataGridViewProfile.TabIndex = 16;
			this.dataGridViewProfile.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProfile_CellContentClick);
			this.dataGridViewProfile.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridViewProfile_CellStateChanged);
			this.dataGridViewProfile.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataGridViewProfile_DataError);
			this.dataGridViewProfile.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewProfile_CellValidating);
			this.dataGridViewProfile.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProfile_CellValueChanged);
			this.dataGridViewProfile.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewProfile_EditingControlShowing);
			// 
			// vdFramedControl2
			// 
			this.vdFramedControl2.AccessibleRole = System.Windows.Forms.AccessibleRole.Pane;
			this.vdFramedControl2.DisplayPolarCoord = false;
			this.vdFramedControl2.HistoryLines = ((uint)(3u));
			this.vdFramedControl2.Location = new System.Drawing.Point(710, 260);
			this.vdFramedControl2.Name = "vdFramedControl2";
			this.vdFramedControl2.PropertyGridWidth = ((uint)(300u));
			this.vdFramedControl2.Size = new System.Drawing.Size(196, 195);
			this.vdFramedControl2.TabIndex = 55;
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(670, 556);
			this.Controls.Add(this.vdFramedControl2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.textBoxInputFile);
			this.Controls.Add(this.labelInputFile);
			this.Controls.Add(this.groupBox3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormMain";
			this.Text = "RASPLOT v3 - 2024";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseMove);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewProfile)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
