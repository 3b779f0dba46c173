/*
 * Appends timestamped lines to log files in the current working directory, and splits strings into
 * tokens that foreach can walk. Each MyWriter call opens, writes one line and closes its file, so
 * no handle is held between calls. Tokens needs a MyTokens call before it is enumerated.
 */
using System;
using System.Collections;
using System.IO;
using System.Globalization;
namespace MyControls
{
	public class EventSaver
	{		
		public void MyWriter(object oMess)
		{
			// The "g" pattern with invariant info gives short date plus short time in one layout
			// regardless of machine culture.
			string sDT = DateTime.Now.ToString("g",DateTimeFormatInfo.InvariantInfo);
			sDT = sDT + "  " + oMess.ToString();
			// Append mode creates the file when it is missing and starts writing at its end.
			FileStream _str = new 
				FileStream(Directory.GetCurrentDirectory() +"/Journal.log", 
				FileMode.Append, FileAccess.Write);
			StreamWriter sw = new StreamWriter(_str);

			sw.BaseStream.Seek(0, SeekOrigin.End);
			sw.WriteLine(sDT);
			sw.Flush();
			sw.Close();
		}
		public void MyWriter(object oMess,string sFlName)
		{
			string sDT = DateTime.Now.ToString("g",DateTimeFormatInfo.InvariantInfo);
			sDT = sDT + "  " + oMess.ToString();
			FileStream _str = new 
				FileStream(Directory.GetCurrentDirectory() +"/"+ sFlName, 
				FileMode.Append, FileAccess.Write);
			StreamWriter sw = new StreamWriter(_str);

			sw.BaseStream.Seek(0, SeekOrigin.End);
			sw.WriteLine(sDT);
			sw.Flush();
			sw.Close();
		}
	}
	public class Tokens : IEnumerable
	{
		private string[] elements;
		public int NumElements;
		public void MyTokens(string source)
		{
			// Both commas and semicolons split, and empty pieces are kept: "a,,b" yields three
			// elements.
			elements = source.Split(new Char [] {',', ';'});
			NumElements = elements.Length;
		}
		public void MyTokens(string source,char[] delimiters)
		{
			elements = source.Split(delimiters);
			NumElements = elements.Length;
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new TokenEnumerator(this);
		}
		private class TokenEnumerator : IEnumerator
		{
			/// <summary>
			/// Starting at -1 makes the first MoveNext land on index 0.
			/// </summary>
			private int position = -1;
			private Tokens t;
			public TokenEnumerator(Tokens t)
			{
				this.t = t;
			}
			public bool MoveNext()
			{
				// With three elements this returns true three times, then false.
				if (position < t.elements.Length - 1)
				{
					position ++;
					return true;
				}
				else 
					return false;
			}
			public void Reset()
			{
				position = -1;
			}
			public Object Current
			{
				get
				{
					return t.elements[position];
				}
			}
		}
	}
}
