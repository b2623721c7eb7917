/*
 * Shortens large numbers with a thousands suffix, from none up to T.
 */
using System;
using System.Globalization;

namespace VelriNex
{
	public static class NumberUtility
	{
		static string[] units = { "", "K", "M", "B", "T" };

		// 999 -> "999", 1234 -> "1.23K" with 2 digits.
		public static string FormatUnit (double value, int digits) {
			int unit = 0;
			// Values past the T range stay in T: 5e15 with 2 digits ends as 5000.00T.
			while (value >= 1000 && unit < units.Length - 1) {
				value /= 1000;
				unit++;
			}
			if (unit == 0) return Math.Floor(value).ToString(CultureInfo.InvariantCulture);
			return value.ToString("F" + digits, CultureInfo.InvariantCulture) + units[unit];
		}
	}
}
