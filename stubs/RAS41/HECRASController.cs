// Stands in for the HEC-RAS 4.1 controller (COM library RAS41, class HECRASController), which
// comes with the HEC-RAS program and is not on this machine. It has only the members RASPLOT
// calls, called as RASPLOT calls them: 1-based arrays, 1-based river/reach/node/profile numbers.
// It computes no hydraulics; it reads the project as HEC-RAS left it:
//   - Project_Open takes the project file (.prj) and its "Current Plan=" (for example P01);
//     the plan file <project>.P01 names "Geom File=" and "Flow File=" (<project>.G01, .F01).
//   - Rivers, reaches and nodes come from the geometry file: "River Reach=river,reach" starts a
//     reach; each "Type RM Length L Ch R = t ,rs ,..." is a node with station rs and type
//     t = 1 "" (cross section), 2 "Culv", 3 "BR", 4 "MO", 5 "IS", 6 "LS".
//   - Profile names come from the flow file's "Profile Names=" list: those the output has rows
//     for, in the flow file's order (a plan without an output file has none).
//   - Values come from the plan's output file <project>.O01 (O in place of the plan's P), which
//     here is a plain text table instead of HEC-RAS's binary output:
//         # lines starting with # and blank lines are skipped
//         River,Reach,RS,Pos,Profile,2,158,159
//         Creek,Upper,1000,1,100YR,101.5,10,40
//     Comma separated, cells trimmed. The first line that is not skipped is the header: five key
//     columns, then one column per controller variable id (nVar of Output_NodeOutput; 2 is the
//     water surface elevation). Each row gives the values of one node side and profile:
//     River, Reach and RS as in the geometry file, Pos 1 = upstream side (the only side of a
//     cross section), 2 = downstream side of a structure, Profile a flow-file profile name.
//     Numbers use a '.' decimal point. A blank cell or a missing row is a failed read
//     (Output_NodeOutput throws).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RAS41
{
	public class HECRASController
	{
		private static readonly string[] nodeTypes = { "", "Culv", "BR", "MO", "IS", "LS" };
		private List<string> rivers = new List<string>();
		private List<List<string>> reaches = new List<List<string>>();
		private List<List<List<string[]>>> nodes = new List<List<List<string[]>>>();
		private List<string> profiles = new List<string>();
		private Dictionary<string, float> values = new Dictionary<string, float>();
		private HashSet<string> outputProfiles = new HashSet<string>();

		public void Project_Open(string ProjectFileName)
		{
			string basePath = ProjectFileName.Substring(0, ProjectFileName.Length - 3);
			string plan = Value(ProjectFileName, "Current Plan=");
			string planFile = basePath + plan;
			ReadGeometry(basePath + Value(planFile, "Geom File="));
			string outFile = basePath + "O" + plan.Substring(1);
			if (!File.Exists(outFile)) return;
			ReadOutputTable(outFile);
			foreach (string name in Value(basePath + Value(planFile, "Flow File="), "Profile Names=").Split(','))
			{
				if (outputProfiles.Contains(name.Trim())) profiles.Add(name);
			}
		}

		public void Output_GetProfiles(ref int nProfile, ref Array ProfileNames)
		{
			nProfile = profiles.Count;
			ProfileNames = OneBased(profiles);
		}

		public void Geometry_GetRivers(ref int nRiver, ref Array RiverNames)
		{
			nRiver = rivers.Count;
			RiverNames = OneBased(rivers);
		}

		public void Geometry_GetReaches(ref int riv, ref int nReach, ref Array ReachNames)
		{
			nReach = reaches[riv - 1].Count;
			ReachNames = OneBased(reaches[riv - 1]);
		}

		public void Geometry_GetNodes(ref int riv, ref int rch, ref int nRS, ref Array RS, ref Array NodeType)
		{
			List<string[]> list = nodes[riv - 1][rch - 1];
			nRS = list.Count;
			RS = OneBased(list.ConvertAll(n => n[0]));
			NodeType = OneBased(list.ConvertAll(n => n[1]));
		}

		public float Output_NodeOutput(ref int riv, ref int rch, ref int n, ref int updn, ref int prof, ref int nVar)
		{
			string key = Key(rivers[riv - 1], reaches[riv - 1][rch - 1], nodes[riv - 1][rch - 1][n - 1][0],
				updn.ToString(), profiles[prof - 1]) + "|" + nVar;
			float value;
			if (!values.TryGetValue(key, out value))
				throw new KeyNotFoundException("No output value for " + key);
			return value;
		}

		private static string Value(string file, string keyName)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.StartsWith(keyName)) return line.Substring(keyName.Length).Trim();
			}
			throw new InvalidDataException(keyName + " not found in " + file);
		}

		private void ReadGeometry(string file)
		{
			List<string[]> reachNodes = null;
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.StartsWith("River Reach="))
				{
					string[] f = line.Substring(12).Split(',');
					string river = f[0].Trim();
					if (!rivers.Contains(river))
					{
						rivers.Add(river);
						reaches.Add(new List<string>());
						nodes.Add(new List<List<string[]>>());
					}
					int r = rivers.IndexOf(river);
					reaches[r].Add(f[f.Length - 1].Trim());
					reachNodes = new List<string[]>();
					nodes[r].Add(reachNodes);
				}
				else if (line.StartsWith("Type RM Length L Ch R ="))
				{
					string[] f = line.Substring(line.IndexOf('=') + 1).Split(',');
					reachNodes.Add(new[] { f[1].Trim(), nodeTypes[int.Parse(f[0].Trim()) - 1] });
				}
			}
		}

		private void ReadOutputTable(string file)
		{
			string[] header = null;
			foreach (string line in File.ReadAllLines(file))
			{
				if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
				string[] cells = line.Split(',');
				for (int c = 0; c < cells.Length; c++) cells[c] = cells[c].Trim();
				if (header == null)
				{
					header = cells;
					continue;
				}
				outputProfiles.Add(cells[4]);
				string key = Key(cells[0], cells[1], cells[2], cells[3], cells[4]);
				for (int c = 5; c < cells.Length && c < header.Length; c++)
				{
					if (cells[c] != "")
						values[key + "|" + int.Parse(header[c])] = float.Parse(cells[c], CultureInfo.InvariantCulture);
				}
			}
		}

		private static string Key(string river, string reach, string rs, string pos, string profile)
		{
			return river.Trim() + "|" + reach.Trim() + "|" + rs.Trim() + "|" + pos.Trim() + "|" + profile.Trim();
		}

		private static Array OneBased(List<string> items)
		{
			Array a = Array.CreateInstance(typeof(string), new[] { items.Count }, new[] { 1 });
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i].Trim(), i + 1);
			return a;
		}
	}

	public class HECRASControllerClass : HECRASController
	{
	}
}
