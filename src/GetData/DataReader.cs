using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text.RegularExpressions;
using MyControls;
namespace GetData
{
	public class DataReader
	{
		public DataSet ds;
		public string XMLDataSet;
		private OleDbConnection myConn;
		private EventSaver es = new EventSaver();
		public void ReadData(string sTblName)
		{
			// The working folder is the data source, so unqualified table names resolve to table
			// files there.
			string sCurrDir = @"Provider = VFPOLEDB.1;Data Source = " + 
				Directory.GetCurrentDirectory();
			ds = null;
			XMLDataSet = null;
			try
			{
				myConn = new OleDbConnection(sCurrDir);
				myConn.Open();
				es.MyWriter("Connection --> " + myConn.State);
				OleDbDataAdapter myCmd = 
					new OleDbDataAdapter();
				myCmd.TableMappings.Add(sTblName,sTblName);
				// The name is concatenated into the SQL text, so only word characters, dots,
				// backslashes and colons pass; null or empty names throw here.
				if (sTblName == null || !Regex.IsMatch(sTblName, @"^[\w\.\\:]+$"))
					throw new ArgumentException("Invalid table name", "sTblName");
				myCmd.SelectCommand = new 
					OleDbCommand("SELECT * FROM "+ sTblName,myConn);
				myCmd.SelectCommand.CommandType = System.Data.CommandType.Text;
				es.MyWriter(myCmd.SelectCommand.CommandText);
				myCmd.SelectCommand.ExecuteNonQuery();
				ds = new DataSet(sTblName);
				myCmd.Fill(ds);
				XMLDataSet = ds.GetXml();
			}	
			catch (Exception e)
			{			
				// Errors are logged, not rethrown; XMLDataSet then stays null and ds holds nothing
				// from an earlier call.
				es.MyWriter(e);
			}
			finally
			{
				myConn.Close();
				es.MyWriter("Connection --> " + myConn.State);
			}
		}
	}
}
