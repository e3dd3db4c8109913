/*
 * Adds a Reverse extension that returns the characters backwards; null or empty input comes back
 * unchanged.
 */
using System;

namespace IpPbx.Client.Helpers
{
	public static class StringExtensions
	{
		public static string Reverse(this string str)
		{
			if (string.IsNullOrEmpty(str))
				return str;

			char[] c = str.ToCharArray();
			Array.Reverse(c);
			return new string(c);
		}
	}
}
