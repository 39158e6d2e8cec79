using System.Globalization;

public static class NGUIUtils
{
	/// <summary>
	/// The number with thousands separators, e.g. 12345 gives "12,345".
	/// </summary>
	public static string GetNiceNumber(int number)
	{
		return number.ToString("N0", CultureInfo.InvariantCulture);
	}
}
