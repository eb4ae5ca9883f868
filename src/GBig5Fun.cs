using System.Text;

/// <summary>
/// Text measured as the Big5 encoding counts it (two bytes for a Chinese character), and text
/// cleaned of characters that cannot be sent or shown.
/// </summary>
public static class GBig5Fun
{
	static Encoding sBig5;

	public static void Init()
	{
		Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		sBig5 = Encoding.GetEncoding(950);
	}

	public static int GetBig5Len(this string iText)
	{
		if (sBig5 == null)
			Init();
		return sBig5.GetByteCount(iText);
	}

	/// <summary>
	/// The text without control characters.
	/// </summary>
	public static string FilterIllegal(this string iText)
	{
		StringBuilder aBuilder = new StringBuilder(iText.Length);
		foreach (char aChar in iText)
			if (!char.IsControl(aChar))
				aBuilder.Append(aChar);
		return aBuilder.ToString();
	}
}
