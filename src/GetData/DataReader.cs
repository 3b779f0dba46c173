/*
 * Loads every row of one table through the Visual FoxPro OLE DB provider, with the current working
 * directory as data source, into a DataSet and its XML text. Connection state, the query and any
 * exception go to EventSaver's journal. Each ReadData call resets both public results first, so
 * callers read ds and XMLDataSet once it returns.
 */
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
			string sConnString = @"Provider = VFPOLEDB.1;Data Source = " + 
				Directory.GetCurrentDirectory();
			ds = null;
			XMLDataSet = null;
			try
			{
				myConn = new OleDbConnection(sConnString);
				myConn.Open();
				es.MyWriter("Connection --> " + myConn.State);
				OleDbDataAdapter myAdapter = 
					new OleDbDataAdapter();
				myAdapter.TableMappings.Add(sTblName,sTblName);
				// Only word characters, dots, backslashes and colons pass, so "C:\data\orders.dbf"
				// is accepted but a name with spaces, quotes or semicolons is rejected before
				// being joined into the SQL text.
				if (sTblName == null || !Regex.IsMatch(sTblName, @"^[\w\.\\:]+$"))
					throw new ArgumentException("Invalid table name", "sTblName");
				myAdapter.SelectCommand = new 
					OleDbCommand("SELECT * FROM "+ sTblName,myConn);
				myAdapter.SelectCommand.CommandType = System.Data.CommandType.Text;
				es.MyWriter(myAdapter.SelectCommand.CommandText);
				myAdapter.SelectCommand.ExecuteNonQuery();
				// The DataSet name becomes the root element of the XML that GetXml produces.
				ds = new DataSet(sTblName);
				myAdapter.Fill(ds);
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
