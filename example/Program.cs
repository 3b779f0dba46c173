/*
 * Prints the table named in args[0] as XML, then each token split from args[1].
 */
using System;
using GetData;
using MyControls;
class Program
{
	static void Main(string[] args)
	{
		DataReader dr = new DataReader();
		dr.ReadData(args[0]);
		Console.WriteLine(dr.XMLDataSet);
		Tokens t = new Tokens();
		t.MyTokens(args[1]);
		foreach (string s in t)
			Console.WriteLine(s);
	}
}
