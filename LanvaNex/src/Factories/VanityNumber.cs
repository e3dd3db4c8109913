using System;
using System.Collections;

namespace LanvaNex.Factories
{
	internal class VanityNumber
	{
		/// <summary>
		/// Hashtable mapping letters and digits to their keypad digit.
		/// </summary>
		private static Hashtable table;

		/// <summary>
		/// Builds the table once.
		/// </summary>
		public static void init()
		{
			if (table == null) 
			{
				VanityNumber.table = new Hashtable();
				VanityNumber.table.Add('1','1');
				VanityNumber.table.Add('2','2');
				VanityNumber.table.Add('a','2');
				VanityNumber.table.Add('b','2');
				VanityNumber.table.Add('c','2');
				VanityNumber.table.Add('ä','2');
				VanityNumber.table.Add('3','3');
				VanityNumber.table.Add('d','3');
				VanityNumber.table.Add('e','3');
				VanityNumber.table.Add('f','3');
				VanityNumber.table.Add('4','4');
				VanityNumber.table.Add('g','4');
				VanityNumber.table.Add('h','4');
				VanityNumber.table.Add('i','4');
				VanityNumber.table.Add('5','5');
				VanityNumber.table.Add('j','5');
				VanityNumber.table.Add('k','5');
				VanityNumber.table.Add('l','5');
				VanityNumber.table.Add('6','6');
				VanityNumber.table.Add('m','6');
				VanityNumber.table.Add('n','6');
				VanityNumber.table.Add('o','6');
				VanityNumber.table.Add('ö','6');
				VanityNumber.table.Add('7','7');
				VanityNumber.table.Add('p','7');
				VanityNumber.table.Add('q','7');
				VanityNumber.table.Add('r','7');
				VanityNumber.table.Add('s','7');
				VanityNumber.table.Add('8','8');
				VanityNumber.table.Add('t','8');
				VanityNumber.table.Add('u','8');
				VanityNumber.table.Add('v','8');
				VanityNumber.table.Add('ü','8');
				VanityNumber.table.Add('9','9');
				VanityNumber.table.Add('w','9');
				VanityNumber.table.Add('x','9');
				VanityNumber.table.Add('y','9');
				// 'z' maps to '9', like the other letters of its key group.
				VanityNumber.table.Add('z','9');

			}
		}

		/// <summary>
		/// Converts a vanity number to a string of dialable digits.
		/// </summary>
		/// <param name="vanityString">Vanity number to be converted.</param>
		/// <returns>The converted number.</returns>
		public static string FromVanityString(string vanityString)
		{
			// Characters not in the table (upper case is lowered first, punctuation, spaces) are
			// kept unchanged, e.g. "0800-FLOWERS" becomes "0800-3569377".
			init();
			char[] result = (char []) vanityString.ToCharArray().Clone();  
			// Lookup uses the lowered copy while results go into the original array, so both must
			// keep the same length.
			string hString = vanityString.ToLower();
			for (int i=0; i< result.Length; i++)
				if (VanityNumber.table.Contains(hString[i]))
					result[i] = (char) VanityNumber.table[hString[i]];
			return new string(result);
		}
	}
}
