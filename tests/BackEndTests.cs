/*
 * xUnit tests for DataReader, EventSaver and Tokens. xUnit builds a new instance for each test, so
 * the constructor gives every test its own temporary working folder holding a copy of
 * customers.dbf. Relative names such as "customers" and "Journal.log" then resolve there, and the
 * tests read the journal back to check what was logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GetData;
using MyControls;
using Xunit;
// Each test changes the process's working folder, so all stay in this one class.
public class BackEndTests
{
	public BackEndTests()
	{
		// A fresh Guid-named folder starts each test with no Journal.log, so the exact line counts
		// asserted below hold.
		string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(dir);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "customers.dbf"), Path.Combine(dir, "customers.dbf"));
		Directory.SetCurrentDirectory(dir);
	}
	[Fact]
	public void ReadDataFillsLiveRowsAndJournals()
	{
		DataReader dr = new DataReader();
		dr.ReadData("customers");
		Assert.Equal("customers", dr.ds.DataSetName);
		Assert.Equal(new[] { "Alice Smith", "Carol White", "Dan Brown" }, Array.ConvertAll(dr.ds.Tables[0].Select(), r => (string)r["NAME"]));
		// The stub stores every field as trimmed text, so number, date and logical fields all
		// compare as strings.
		Assert.Equal(new object[] { "Carol White", "-15.25", "20211130", "F" }, dr.ds.Tables[0].Rows[1].ItemArray);
		Assert.Contains("<NAME>Dan Brown</NAME>", dr.XMLDataSet);
		string[] lines = File.ReadAllLines("Journal.log");
		Assert.Equal(3, lines.Length);
		// Each journal line is a timestamp, two spaces, then the message.
		Assert.EndsWith("  Connection --> Open", lines[0]);
		Assert.EndsWith("  SELECT * FROM customers", lines[1]);
		Assert.EndsWith("  Connection --> Closed", lines[2]);
	}
	[Fact]
	public void ReadDataJournalsBadNames()
	{
		DataReader dr = new DataReader();
		dr.ReadData("customers");
		dr.ReadData(null);
		dr.ReadData("customers;x");
		// The bad names that follow clear the result of the earlier good read.
		Assert.Null(dr.ds);
		Assert.Null(dr.XMLDataSet);
		string log = File.ReadAllText("Journal.log");
		// Split returns one more piece than there are matches, so 3 pieces means two entries: one
		// for null and one for "customers;x".
		Assert.Equal(3, log.Split("Invalid table name").Length);
		Assert.DoesNotContain("SELECT * FROM customers;x", log);
	}
	[Fact]
	public void MyWriterAppendsDatedLines()
	{
		EventSaver es = new EventSaver();
		es.MyWriter("one");
		es.MyWriter("two");
		es.MyWriter("three", "Other.log");
		string[] lines = File.ReadAllLines("Journal.log");
		Assert.Equal(2, lines.Length);
		Assert.EndsWith("  one", lines[0]);
		Assert.EndsWith("  two", lines[1]);
		// Removing the five characters "  two" leaves the timestamp, which must parse in the
		// invariant "g" format or the test throws.
		DateTime.ParseExact(lines[1].Substring(0, lines[1].Length - 5), "g", DateTimeFormatInfo.InvariantInfo);
		Assert.EndsWith("  three", File.ReadAllLines("Other.log")[0]);
	}
	[Fact]
	public void TokensSplitAndEnumerate()
	{
		Tokens t = new Tokens();
		// The default separators include ',' and ';', and two commas in a row give an empty token.
		t.MyTokens("a,,b;c");
		Assert.Equal(4, t.NumElements);
		Assert.Equal(new[] { "a", "", "b", "c" }, Pieces(t));
		// The given separator replaces the defaults, so "y,z" stays whole, and this call replaces
		// the earlier tokens.
		t.MyTokens("x|y,z", new[] { '|' });
		Assert.Equal(new[] { "x", "y,z" }, Pieces(t));
	}
	private static List<string> Pieces(Tokens t)
	{
		List<string> pieces = new List<string>();
		foreach (string s in t)
			pieces.Add(s);
		return pieces;
	}
}
