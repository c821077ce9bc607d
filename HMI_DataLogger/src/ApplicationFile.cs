/*
 * Holds a logger application file: two description lines, a units code and an ordered list of
 * presets. It converts that data between a line-based text file, a WinForms tree view and a
 * readable text export. FromFile reads the whole file and passes it to FromData, which parses the
 * header and hands each preset block to Preset. ToDataString writes the same layout back, and
 * SaveToDisk puts it on disk. ToTreeNodes and FromTreeNodes round-trip through labelled nodes,
 * while FromUserTreeNodes and ToUserDataString carry raw node text in string fields instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace HMI_DataLogger
{
	class ApplicationFile
	{
		/// <summary>
		/// Setters cut longer descriptions to this many characters; a null value throws inside the
		/// setter because Length is read first.
		/// </summary>
		public const int MAX_DESCRIPTION_LEN = 100;

		private string _d1;
		private string _d2;

		/// <summary>
		/// Units as display text, filled only by FromUserTreeNodes and written only by
		/// ToUserDataString; the numeric Units is not touched on that path.
		/// </summary>
		public string strUnits;

		public string DescriptionLine1
		{
			get
			{
				return _d1;
			}
			set
			{
				if (value.Length > MAX_DESCRIPTION_LEN)
					_d1 = value.Substring(0, MAX_DESCRIPTION_LEN);
				else
					_d1 = value;
			}
		}
		public string DescriptionLine2
		{
			get
			{
				return _d2;
			}
			set
			{
				if (value.Length > MAX_DESCRIPTION_LEN)
					_d2 = value.Substring(0, MAX_DESCRIPTION_LEN);
				else
					_d2 = value;
			}
		}

		public string FileName { get; set; }
		public string FilePath { get; set; }
		public ushort Units { get; set; }
		public List<Preset> Presets { get; set; }


		public ApplicationFile()
		{
			Presets = new List<Preset>();
		}

		/// <summary>
		/// Blank or whitespace-only input yields 0; anything else must parse within 0–65535, so
		/// "abc" or "70000" throws, as does null.
		/// </summary>
		static private ushort GetValue(string input)
		{
			if (input == null)
				throw new ArgumentNullException();

			input = input.Trim();

			ushort num;
			if (input.Length != 0)
				num = ushort.Parse(input);
			else
				num = 0;

			return num;
		}

		public void SaveToDisk(string filename, string filepath)
		{
			FileStream fileStream = null;
			StreamWriter streamWriter = null;

			try
			{
				// FileMode.Create replaces an existing file; the text is built fully in memory
				// first, then written in one call.
				fileStream = new FileStream(Path.Combine(filepath, filename), FileMode.Create, FileAccess.Write);
				streamWriter = new StreamWriter(fileStream);

				StringBuilder sb = new StringBuilder();
				StringWriter sw = new StringWriter(sb);

				this.ToDataString(sw);
				streamWriter.Write(sw.ToString());
			}
			finally
			{
				// Closing the writer flushes its buffered text before the underlying stream is
				// closed.
				if (streamWriter != null)
					streamWriter.Close();
				if (fileStream != null)
					fileStream.Close();
			}

		}
		public void SaveToDisk()
		{
			SaveToDisk(FileName, FilePath);
		}
		/// <summary>
		/// Errors opening the file reach the caller, while parse errors become a null return inside
		/// FromData.
		/// </summary>
		static public ApplicationFile FromFile(string filename)
		{
			FileStream fileStream = null;
			StreamReader streamReader = null;

			try
			{
				fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
				streamReader = new StreamReader(fileStream);

				StringReader sr = new StringReader(streamReader.ReadToEnd());
			
				return ApplicationFile.FromData(sr, filename);
			}
			finally
			{
				if (streamReader != null)
					streamReader.Close();
				if (fileStream != null)
					fileStream.Close();
			}
		}

		/// <summary>
		/// Expects two description lines, a units line, then preset blocks until the reader is
		/// exhausted. Any failure, including a missing header line whose null ReadLine result
		/// reaches a description setter, returns null rather than a partial object.
		/// </summary>
		static public ApplicationFile FromData(StringReader input, string filename)
		{
			ApplicationFile result = null;

			try
			{
				result = new ApplicationFile();

				result.FileName = Path.GetFileName(filename);
				// Splitting the path lets the parameterless SaveToDisk write back to the same
				// location.
				result.FilePath = Path.GetDirectoryName(filename);

				result.DescriptionLine1 = input.ReadLine();
				result.DescriptionLine2 = input.ReadLine();
				result.Units = GetValue(input.ReadLine());

                while (input.Peek() != -1)
				{
					Preset p = Preset.FromData(input);
					if (p == null)
						throw new Exception("Preset parse failed");

					else
						result.Presets.Add(p);
				}
			}
			catch (Exception)
			{
				result = null;
			}

			return result;
		}

		public void ToDataString(StringWriter output)
		{
			output.WriteLine(DescriptionLine1);
			output.WriteLine(DescriptionLine2);
			// No line break after units: each Preset.ToDataString begins with WriteLine, which
			// ends the previous line, so the file has no trailing newline.
			output.Write(Units.ToString());
			foreach (Preset p in Presets)
			{
				p.ToDataString(output);
			}
		}

		public void ToUserDataString(StringWriter output)
		{
			output.WriteLine(DescriptionLine1);
			output.WriteLine(DescriptionLine2);
			output.WriteLine(strUnits);

			int i = 0;
			foreach (Preset p in Presets)
			{
				i++;
				output.WriteLine();
				p.ToUserDataString(output, i);
			}
		}

		/// <summary>
		/// Returns the text after "label: " with surrounding single quotes removed; for example,
		/// "Units: '3'" has its colon at 5, so the substring starts at 7, giving "'3'" and then
		/// "3".
		/// </summary>
		static string StripDescription(string fullDescription)
		{
			int i = fullDescription.IndexOf(':') + 2;
			var result = fullDescription.Substring(i);
			result = result.Trim('\'');
			return result;
		}

		/// <summary>
		/// Expects the node order produced by ToTreeNodes: filename, two descriptions, units, then
		/// one node per preset.
		/// </summary>
		static public ApplicationFile FromTreeNodes(TreeNodeCollection tnc)
		{
			ApplicationFile result = new ApplicationFile();

			int i = 0;

			result.FileName = StripDescription(tnc[i++].Text);
			result.DescriptionLine1 = StripDescription(tnc[i++].Text);
			result.DescriptionLine2 = StripDescription(tnc[i++].Text);
			result.Units = ushort.Parse(StripDescription(tnc[i++].Text));

            for (; i < tnc.Count; i++)
			{
				result.Presets.Add(Preset.FromTreeNodes(tnc[i]));
			}

			return result;
		}

		static public ApplicationFile FromUserTreeNodes(TreeNodeCollection tnc)
		{
			ApplicationFile result = new ApplicationFile();

			int i = 0;

			result.FileName = tnc[i++].Text;
			result.DescriptionLine1 = tnc[i++].Text;
			result.DescriptionLine2 = tnc[i++].Text;
			result.strUnits = tnc[i++].Text;

			for (; i < tnc.Count; i++)
			{
				result.Presets.Add(Preset.FromUserTreeNodes(tnc[i]));
			}

			return result;
		}

		public TreeNode[] ToTreeNodes()
		{
			TreeNode dLine1, dLine2, dUnits;

            TreeNode file = new TreeNode("Filename: '" + this.FileName + "'", 0, 0, new TreeNode[] { });
			dLine1 = new TreeNode("Description Line 1: '" + this.DescriptionLine1 + "'", 0, 0, new TreeNode[] { });
			dLine2 = new TreeNode("Description Line 2: '" + this.DescriptionLine2 + "'", 0, 0, new TreeNode[] { });
			dUnits = new TreeNode("Units: '" + this.Units.ToString() + "'", 1, 0, new TreeNode[] { });

            // Four header nodes come before the presets, so preset i lands at index 4 + i and is
            // labelled i + 1.
            TreeNode[] result = new TreeNode[4 + Presets.Count];

			int n = 0;
			result[n++] = file;
			result[n++] = dLine1;
			result[n++] = dLine2;
			result[n++] = dUnits;

            for (int i = 0; i < Presets.Count; i++)
			{
				result[n + i] = Presets[i].ToTreeNodes(i + 1);
			}

			return result;
		}

		public override string ToString()
		{
			return this.DescriptionLine1 + " " + this.DescriptionLine2;
		}
	}
}
