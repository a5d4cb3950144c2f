/*
 * Thin wrappers over System.String methods for engine code.
 */
using System;
using com.alrania.engine.adapters;

namespace GameEngine2D.AdapterImpls
{
	internal class StringFunctionAdapterImpl : StringFunctionAdapter
	{

		public int getLastIndexOf (string character, string row)
		{
			return row.LastIndexOf (character);
		}

		public string getSubstring (int startIndex, string row)
		{
			return row.Substring (startIndex);
		}

		public bool contains (string text, string contain)
		{
			return text.Contains (contain);
		}

		public  string[] split (string text, string splitter)
		{
			// Only the first character of splitter is used, so split("a,b", ",;") splits on ','.
			return text.Split(new char[] {splitter[0]});
		}

		public int characterAt (string text, int index)
		{
			// Returns the UTF-16 code unit, for example 65 for 'A'.
			return (int) text[index];
		}

	}
}
