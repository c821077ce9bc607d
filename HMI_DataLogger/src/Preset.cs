/*
 * Represents one preset record: two description lines, torque, angle with an optional min/max
 * angle torque window, and a bolt count, plus string copies of those values for the user export.
 * FromData reads a block of the text file that ToDataString writes. ToTreeNodes builds a labelled
 * node with seven children, and FromTreeNodes reads them back by position. FromUserTreeNodes and
 * ToUserDataString move raw node text through the str fields. ApplicationFile calls these methods
 * for each preset, keeping the list order.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace HMI_DataLogger
{
	class Preset
	{
		/// <summary>
		/// Preset descriptions are capped at 43 characters by the setters, shorter than the
		/// file-level limit.
		/// </summary>
		public const int MAX_DESCRIPTION_LEN = 43;
		private string _d1;
		private string _d2;
		

		/// <summary>
		/// Text forms filled only by FromUserTreeNodes and written by ToUserDataString; they are
		/// independent of the numeric properties.
		/// </summary>
		public string strTorque;
		public string strAngle;
		public string strBoltCount;
		public string strMinAngleTorque;
		public string strMaxAngleTorque;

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
		
		public ushort Torque { get; set; }
		public ushort Angle { get; set; }
		public ushort BoltCount { get; set; }
		public ushort MinAngleTorque { get; set; }
		public ushort MaxAngleTorque { get; set; }

		public Preset()
		{
			MinAngleTorque = 0;
			MaxAngleTorque = ushort.MaxValue;
			Angle = 0;
			Torque = 0;
			MinAngleTorque = 0;
			MaxAngleTorque = 0;
			DescriptionLine1 = "";
			DescriptionLine2 = "";
        }

		/// <summary>
		/// Splits on single spaces, so each extra space yields an empty token, which GetValue turns
		/// into 0.
		/// </summary>
		static private ushort[] GetValueArray(string input)
		{
			var tmp = input.Split(' ');
			ushort[] result  = new ushort[tmp.Length];
			for (int i = 0; i < tmp.Length; i++)
			{
				result[i] = GetValue(tmp[i]);
			}
			return result;
		}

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

		/// <summary>
		/// Reads description 1, description 2, torque, the angle line and bolt count, in that
		/// order. Any parse error or end of input yields null, which ApplicationFile.FromData
		/// treats as a failed file.
		/// </summary>
		static public Preset FromData(StringReader input)
		{
			Preset result = null;

			try
			{
				result = new Preset();

				result.DescriptionLine1 = input.ReadLine();
				result.DescriptionLine2 = input.ReadLine();
				result.Torque = GetValue(input.ReadLine());
				var vals = GetValueArray(input.ReadLine());
				if (vals.Length >= 0)
					result.Angle = vals[0];
				else
					result.Angle = 0;
				// Min and max are taken only when the angle line has at least three values: "30 10
				// 50" gives angle 30, min 10 and max 50, while "30" gives min 0 and max 65535.
				if (vals.Length >= 3)
					result.MinAngleTorque = vals[1];
				else
					result.MinAngleTorque = 0;
				if (vals.Length >= 3)
					result.MaxAngleTorque = vals[2];
				else
					result.MaxAngleTorque = ushort.MaxValue;
				result.BoltCount = GetValue(input.ReadLine());
			}
			catch (Exception)
			{
				result = null;
			}

			return result;
		}

		public void ToDataString(StringWriter output)
		{
			// The leading WriteLine ends the previous line, either units or the prior bolt count,
			// and the bolt count is left unterminated for the same reason.
			output.WriteLine();
			output.WriteLine(DescriptionLine1);
			output.WriteLine(DescriptionLine2);
			output.WriteLine(Torque.ToString());
			output.Write (Angle.ToString());
			// Min and max are appended only when angle is non-zero and at least one of them is
			// non-zero; otherwise the line holds angle alone, and reading it back gives min 0 and
			// max 65535.
			if (Angle > 0)
			{
				if (MinAngleTorque != 0 || MaxAngleTorque != 0)
				{
					output.Write(string.Format(" {0} {1}", MinAngleTorque, MaxAngleTorque));
				}
			}

			output.WriteLine();
			output.Write(BoltCount.ToString());
		}

		public void ToUserDataString(StringWriter output, int i)
		{
			// The header runs StripDescription on the descriptions, so they are expected in the
			// "Label: 'text'" form that ToTreeNodes produces.
			output.WriteLine("Preset " + i + " - " + StripDescription(this.DescriptionLine1).Trim() + " " + StripDescription(this.DescriptionLine2));
			output.WriteLine(this.DescriptionLine1);
			output.WriteLine(this.DescriptionLine2);
			output.WriteLine(strTorque);
			output.WriteLine(strAngle);
			output.WriteLine(strMinAngleTorque);
			output.WriteLine(strMaxAngleTorque);
			output.WriteLine(strBoltCount);
		}

		static string StripDescription(string fullDescription)
		{
			int i = fullDescription.IndexOf(':') + 2;
			var result = fullDescription.Substring(i);
			result = result.Trim('\'');
			return result;
		}

		/// <summary>
		/// Reads the seven children by position, in the order ToTreeNodes creates them; numeric
		/// text must parse as ushort or this throws.
		/// </summary>
		static public Preset FromTreeNodes(TreeNode parentNode)
		{
			Preset result = new Preset();

			int i = 0;

			result.DescriptionLine1 = StripDescription(parentNode.Nodes[i++].Text);
			result.DescriptionLine2 = StripDescription(parentNode.Nodes[i++].Text);
			result.Torque = ushort.Parse(StripDescription(parentNode.Nodes[i++].Text));
			result.Angle = ushort.Parse(StripDescription(parentNode.Nodes[i++].Text));
			result.MinAngleTorque = ushort.Parse(StripDescription(parentNode.Nodes[i++].Text));
			result.MaxAngleTorque = ushort.Parse(StripDescription(parentNode.Nodes[i++].Text));
			result.BoltCount = ushort.Parse(StripDescription(parentNode.Nodes[i++].Text));
            return result;
		}

		static public Preset FromUserTreeNodes(TreeNode parentNode)
		{
			Preset result = new Preset();

			int i = 0;

			result.DescriptionLine1 = parentNode.Nodes[i++].Text;
			result.DescriptionLine2 = parentNode.Nodes[i++].Text;
			result.strTorque = parentNode.Nodes[i++].Text;
			result.strAngle = parentNode.Nodes[i++].Text;
			result.strMinAngleTorque = parentNode.Nodes[i++].Text;
			result.strMaxAngleTorque = parentNode.Nodes[i++].Text;
			result.strBoltCount = parentNode.Nodes[i++].Text;
            return result;
		}

		public TreeNode ToTreeNodes(int idx)
		{
			TreeNode dLine1 = new TreeNode("Description Line 1: '" + this.DescriptionLine1 + "'", 0, 0, new TreeNode[] { });
			TreeNode dLine2 = new TreeNode("Description Line 2: '" + this.DescriptionLine2 + "'", 0, 0, new TreeNode[] { });
			TreeNode torque = new TreeNode("Torque: " + this.Torque.ToString(), 2, 0, new TreeNode[] { });
			TreeNode angle = new TreeNode("Angle: " + this.Angle.ToString(), 2, 0, new TreeNode[] { });
			TreeNode minTorq = new TreeNode("Min Angle Torque: " + this.MinAngleTorque.ToString(), 2, 0, new TreeNode[] { });
			TreeNode maxTorq = new TreeNode("Max Angle Torque: " + this.MaxAngleTorque.ToString(), 2, 0, new TreeNode[] { });
			TreeNode boltCt = new TreeNode("Number of Bolts: " + this.BoltCount.ToString(), 2, 0, new TreeNode[] { });

            // TrimEnd and TrimStart drop padding between the two description lines in the parent
            // label.
            return new TreeNode("Preset " + idx.ToString() + " - " + DescriptionLine1.TrimEnd() + " " + DescriptionLine2.TrimStart(), 3, 0, new TreeNode[] { dLine1, dLine2, torque, angle, minTorq, maxTorq, boltCt });
		}
	}
}
