// Stand-in for System.Data.OleDb and the Visual FoxPro OLE DB provider, which run on Windows only:
// "SELECT * FROM name" reads the table file name.dbf in the connection's Data Source folder.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		public ConnectionState State;
		internal string folder;
		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			b.ConnectionString = connectionString;
			folder = (string)b["Data Source"];
		}
		public void Open()
		{
			// This stub only sets State; the real OleDbConnection.Open connects to the provider
			// and throws InvalidOperationException when the connection is already open.
			State = ConnectionState.Open;
		}
		public void Close()
		{
			State = ConnectionState.Closed;
		}
	}
	public class OleDbCommand
	{
		public string CommandText;
		public CommandType CommandType;
		private OleDbConnection conn;
		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			conn = connection;
		}
		public int ExecuteNonQuery()
		{
			Read();
			return -1;
		}
		internal DataTable Read()
		{
			Match m = Regex.Match(CommandText, @"^SELECT \* FROM (\S+)$", RegexOptions.IgnoreCase);
			if (!m.Success)
				throw new NotSupportedException(CommandText);
			string name = m.Groups[1].Value;
			byte[] b = File.ReadAllBytes(Path.Combine(conn.folder, Path.HasExtension(name) ? name : name + ".dbf"));
			DataTable t = new DataTable();
			List<int> lengths = new List<int>();
			for (int f = 32; b[f] != 0x0D; f += 32)
			{
				t.Columns.Add(Encoding.Latin1.GetString(b, f, 11).Split('\0')[0]);
				lengths.Add(b[f + 16]);
			}
			int pos = BitConverter.ToUInt16(b, 8);
			for (int r = BitConverter.ToInt32(b, 4); r > 0; r--)
			{
				bool deleted = b[pos++] == '*';
				DataRow row = t.NewRow();
				for (int c = 0; c < lengths.Count; c++)
				{
					row[c] = Encoding.Latin1.GetString(b, pos, lengths[c]).Trim();
					pos += lengths[c];
				}
				if (!deleted)
					t.Rows.Add(row);
			}
			return t;
		}
	}
	public class OleDbDataAdapter : DataAdapter
	{
		public OleDbCommand SelectCommand;
		public override int Fill(DataSet dataSet)
		{
			// Reads the table whatever the connection's state, whereas the real adapter opens a
			// closed connection for the fill and then closes it.
			return Fill(dataSet, "Table", SelectCommand.Read().CreateDataReader(), 0, 0);
		}
	}
}
