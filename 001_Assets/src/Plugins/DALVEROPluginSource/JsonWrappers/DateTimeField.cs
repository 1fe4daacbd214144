/*
 * Property attribute that parses and formats date-time strings as UTC using the invariant culture,
 * optionally limited to the date or time part. Instance methods forward to the static ones with
 * the attribute's dateOnly and timeOnly flags.
 */
using UnityEngine;
using System;
using System.Globalization;

[UseDALVEROPropertyDrawer ("DateTimeDrawer")]
public class DateTimeField : PropertyAttribute
{
	public bool dateOnly;
	public bool timeOnly;

	public DateTimeField()
	{
	}

	public override string ToString()
	{
		return base.ToString();
	}

	public DateTime Parse(string dateTimeString)
	{
		return Parse(dateTimeString, dateOnly, timeOnly);
	}

	public static DateTime Parse(string dateTimeString, bool dateOnly, bool timeOnly)
	{
		DateTime retVal;
		// The success flag is ignored, so unparseable input yields DateTime.MinValue.
		TryParse(dateTimeString, dateOnly, timeOnly, out retVal);
		return retVal;
	}

	public bool TryParse(string dateTimeString, out DateTime result)
	{
		return TryParse(dateTimeString, dateOnly, timeOnly, out result);
	}

	public static bool TryParse(string dateTimeString, bool dateOnly, bool timeOnly, out DateTime result)
	{
		// Both flags set or both clear parse the input as a full date-time; timeOnly turns
		// "12:30:00" into "0001-01-01 12:30:00Z" before parsing.
		string format = "{0}Z";

		if (dateOnly && !timeOnly)
		{
			format = "{0} 00:00:00Z";
		} 
		else if (timeOnly && !dateOnly)
		{
			format = "0001-01-01 {0}Z";
		}
		
		if (DateTime.TryParse(string.Format(format, dateTimeString), System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out result))
		{
			return true;
		}
		
		return false;
	}

	public string ToString(DateTime dateTime)
	{
		return ToString(dateTime, dateOnly, timeOnly);
	}

	public static string ToString(DateTime dateTime, bool dateOnly, bool timeOnly)
	{
		string format = "u";
		if (dateOnly && !timeOnly)
		{
			format = "yyyy-MM-dd";
		}
		else if (timeOnly && !dateOnly)
		{
			format = "HH:mm:ss";
		}

		// The "u" pattern ends in Z; trimming it gives strings that TryParse accepts, since
		// TryParse appends the Z again.
		return dateTime.ToString(format, CultureInfo.InvariantCulture).TrimEnd(new char[]{'Z'});
	}
}
