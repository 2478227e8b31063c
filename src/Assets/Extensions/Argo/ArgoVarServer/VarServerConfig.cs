/*
 * Reads and writes a line-based text config. An optional first nonblank line holds an integer
 * enable flag, and lines of the form "#name|value|value" list test values per variable. Parse
 * trims lines, skips blank ones, and passes each to parseLine with its index among nonblank lines
 * and within the file. A bad line is logged and skipped, so Parse still returns a config. Values
 * are upper-cased both when parsed and when serialized.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using ArgoFramework;

namespace Assets.Extensions.Argo.ArgoVarServer
{
	public class VarServerConfig
	{
		bool enable = true;
		Dictionary <string, List <string>> testVars = new Dictionary <string, List<string>> ();

		public VarServerConfig ()
		{
		}

		public bool ServerEnable {
			get { return enable; }
		}

		public Dictionary <string, List <string>> TestVars {
			get { return testVars; } 
		}

		public static VarServerConfig Parse (string configStr)
		{
			VarServerConfig res = new VarServerConfig ();

			using (StringReader strReader = new StringReader (configStr)) {
				string line;
				int fileLineIndex = 0;
				int lineIndex = 0;
				// Reads until ReadLine returns null; that final null fails the blank check and is
				// not parsed.
				do {
					line = strReader.ReadLine ();
					line = line == null ? line : line.Trim ();
					if (!string.IsNullOrEmpty (line)) {
						parseLine (res, line, lineIndex, fileLineIndex);
						lineIndex ++;
					}
					fileLineIndex ++;
				} while (line != null);

				strReader.Close ();
			}
			return res;
		}

		public static string Serialize (VarServerConfig config)
		{
			string res = string.Empty;
			
			// The flag is written as 1 or 0 on the first line, matching the lineIndex 0 rule in
			// parseLine.
			res += string.Format ("{0}\n", config.enable ? 1 : 0);

			foreach (var varName in config.testVars.Keys) {
				res += string.Format ("#{0}", varName);
				foreach (var value in config.testVars[varName]) {
					res += string.Format ("|{0}", value.ToUpper ());
				}
				res += '\n';
			}

			return res;
		}

		static void parseLine (VarServerConfig config, string line, int lineIndex, int lineFileIndex)
		{
			try {
				// Example: "#level|a| b" yields the name "level" and the values ["A", "B"]; a lone
				// "#" throws and is logged.
				if (line [0] == '#') {
					string varName = string.Empty;
					List <string> values = new List <string> ();
					foreach (var column in line.Split ('|').ToList ()) {
						var tmp = column.Trim ();
						if (varName == string.Empty) {
							varName = tmp.Substring (1);
							if (string.IsNullOrEmpty (varName)) {
								throw new Exception ("var name is null");
							}
							continue;
						}
						values.Add (tmp.ToUpper ());
					}
					// A repeated variable name makes Add throw, which is caught below, so the
					// first definition stays.
					config.testVars.Add (varName, values);
				} else if (lineIndex == 0) {
					// Only the first nonblank line can be the flag: "0" or a negative number
					// disables the server, and non-numeric text throws, leaving enable true.
					config.enable = Convert.ToInt16 (line) > 0;
				} else {
					// Any non-# line after the first nonblank line is rejected here.
					throw new Exception ("invalid line format or incorrect server enable line index");
				}
			} catch (Exception e) {
				DebugController.LogError (string.Format (
					"Error! VarServerConfig.parseLine() - invalid line format: lineFileIndex = {0}, line = '{1}', error_message = '{2}'",
					lineFileIndex, line, e.Message)
				);
			}
		}
	}
}
