/// <summary>
/// Bit flags: Is(flags, bit) reads a bit, Is(ref flags, bit, value) sets or clears it. In a byte
/// array, bit i is bit i % 8 of byte i / 8.
/// </summary>
public static class GMark
{
	public static bool Is(int iMark, int iBit)
	{
		return iBit < 32 && (iMark & (1 << iBit)) != 0;
	}

	public static bool Is(uint iMark, int iBit)
	{
		return Is((int)iMark, iBit);
	}

	public static bool Is(byte[] iMark, int iBit)
	{
		return iMark != null && iBit / 8 < iMark.Length && Is(iMark[iBit / 8], iBit % 8);
	}

	public static void Is(ref byte iMark, int iBit, bool iValue)
	{
		if (iValue)
			iMark |= (byte)(1 << iBit);
		else
			iMark &= (byte)~(1 << iBit);
	}

	public static void Is(ref int iMark, int iBit, bool iValue)
	{
		if (iValue)
			iMark |= 1 << iBit;
		else
			iMark &= ~(1 << iBit);
	}
}
