using System;
using System.Collections.Generic;

/// <summary>
/// The message being written, one per thread: GSocket.Clear starts it, the Push calls append its
/// fields in order and Pack frames it. A frame is the length of what follows (int), the module
/// byte (EClient2Act), the message byte, then the fields. Numbers are little-endian; a string is
/// its byte count (ushort) and its bytes in THandleMsg's encoding; a value sent as JSON is such a
/// string.
/// </summary>
public static class TPacket
{
	public const int cHeadSize = 4;

	[ThreadStatic]
	static List<byte> sData;

	static List<byte> Data
	{
		get { return sData ?? (sData = new List<byte>()); }
	}

	public static void Clear()
	{
		Data.Clear();
	}

	public static void PushByte(byte iValue)
	{
		Data.Add(iValue);
	}

	public static void PushInt(int iValue)
	{
		Data.AddRange(BitConverter.GetBytes(iValue));
	}

	public static void PushDWord(uint iValue)
	{
		Data.AddRange(BitConverter.GetBytes(iValue));
	}

	public static void PushString(string iValue)
	{
		byte[] aBytes = THandleMsg.TextEncoding.GetBytes(iValue ?? string.Empty);
		Data.AddRange(BitConverter.GetBytes((ushort)aBytes.Length));
		Data.AddRange(aBytes);
	}

	public static void PushJson(object iValue)
	{
		PushString(Newtonsoft.Json.JsonConvert.SerializeObject(iValue));
	}

	/// <summary>
	/// The framed message with the fields pushed so far; the fields are cleared.
	/// </summary>
	public static byte[] Pack(byte iAct, byte iMsg)
	{
		List<byte> aFrame = new List<byte>(cHeadSize + 2 + Data.Count);
		aFrame.AddRange(BitConverter.GetBytes(2 + Data.Count));
		aFrame.Add(iAct);
		aFrame.Add(iMsg);
		aFrame.AddRange(Data);
		Data.Clear();
		return aFrame.ToArray();
	}

	/// <summary>
	/// Cuts the first whole frame off the front of iBuffer; false while it is not all there.
	/// </summary>
	public static bool Unpack(List<byte> iBuffer, out TNetMsg oMsg)
	{
		oMsg = new TNetMsg();
		if (iBuffer.Count < cHeadSize)
			return false;
		int aLength = BitConverter.ToInt32(iBuffer.GetRange(0, cHeadSize).ToArray(), 0);
		if (aLength < 2 || iBuffer.Count < cHeadSize + aLength)
			return false;
		byte[] aFrame = iBuffer.GetRange(cHeadSize, aLength).ToArray();
		iBuffer.RemoveRange(0, cHeadSize + aLength);
		oMsg = new TNetMsg(aFrame[0], aFrame[1], aFrame, 2);
		return true;
	}
}
