using System;
using UnityEngine;

/// <summary>
/// One message that arrived: its module and message bytes, and its fields, read in order.
/// </summary>
public struct TNetMsg
{
	public byte Act;
	public byte Msg;
	byte[] mData;
	int mPos;

	public TNetMsg(byte iAct, byte iMsg, byte[] iData, int iPos)
	{
		Act = iAct;
		Msg = iMsg;
		mData = iData;
		mPos = iPos;
	}

	public byte GetMsgToByte()
	{
		return mData[mPos++];
	}

	public int GetMsgToInt()
	{
		int aValue = BitConverter.ToInt32(mData, mPos);
		mPos += 4;
		return aValue;
	}

	public uint GetMsgToDWord()
	{
		uint aValue = BitConverter.ToUInt32(mData, mPos);
		mPos += 4;
		return aValue;
	}

	public string GetMsgToString()
	{
		int aLength = BitConverter.ToUInt16(mData, mPos);
		string aValue = THandleMsg.TextEncoding.GetString(mData, mPos + 2, aLength);
		mPos += 2 + aLength;
		return aValue;
	}

	/// <summary>
	/// A value sent as a JSON string; iLog writes the JSON to the log first.
	/// </summary>
	public T GetMsgToJsonType<T>(bool iLog = true)
	{
		string aJson = GetMsgToString();
		if (iLog)
			Debug.Log(aJson);
		return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(aJson);
	}
}
