/*
 * Checks the packet format and message dispatch without starting the game. TPacket's Push methods
 * queue fields, Pack frames them under an act and message number, and Unpack cuts one whole frame
 * from the front of a byte list into a TNetMsg whose GetMsgTo methods read the fields back in the
 * order they were pushed. GSocketMsg maps an act and message number to a handler, and Dispatch
 * calls it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The one packet format (TPacket, TNetMsg) and the dispatch of arriving messages.</summary>
public class NetworkTests : Scene
{
	[Fact]
	public void EachFieldKindComesBackInOrder()
	{
		TPacket.Clear();
		TPacket.PushByte(7);
		TPacket.PushInt(-123456);
		TPacket.PushDWord(4000000000u);
		TPacket.PushString("關羽 Guan");
		TPacket.PushJson(new TFriendData { ManID = 9, Name = "Zhang", LV = 3 });
		List<byte> aBuffer = new List<byte>(TPacket.Pack((byte)EClient2Act.Friend, 2));

		TNetMsg aMsg;
		// Unpack takes the frame's bytes out of the list, so the buffer is empty after the one
		// frame.
		Assert.True(TPacket.Unpack(aBuffer, out aMsg));
		Assert.Equal((byte)EClient2Act.Friend, aMsg.Act);
		Assert.Equal(2, aMsg.Msg);
		Assert.Equal(7, aMsg.GetMsgToByte());
		Assert.Equal(-123456, aMsg.GetMsgToInt());
		Assert.Equal(4000000000u, aMsg.GetMsgToDWord());
		Assert.Equal("關羽 Guan", aMsg.GetMsgToString());
		TFriendData aFriend = aMsg.GetMsgToJsonType<TFriendData>(false);
		Assert.Equal(9u, aFriend.ManID);
		Assert.Equal("Zhang", aFriend.Name);
		Assert.Empty(aBuffer);
	}

	[Fact]
	public void AFrameIsCutOnlyWhenWholeAndFramesKeepTheirOrder()
	{
		TPacket.Clear();
		TPacket.PushInt(1);
		byte[] aFirst = TPacket.Pack(1, 1);
		TPacket.PushString("two");
		byte[] aSecond = TPacket.Pack(1, 2);
		List<byte> aBuffer = new List<byte>(aFirst.Take(aFirst.Length - 1));
		TNetMsg aMsg;
		// With the last byte missing, the frame is left whole in the list and nothing is returned.
		Assert.False(TPacket.Unpack(aBuffer, out aMsg));
		aBuffer.Add(aFirst[aFirst.Length - 1]);
		aBuffer.AddRange(aSecond.Take(3));
		// The completed first frame is cut even with three bytes of the second frame behind it.
		Assert.True(TPacket.Unpack(aBuffer, out aMsg));
		Assert.Equal(1, aMsg.GetMsgToInt());
		// The second frame's first three bytes are not enough to cut it, so they stay in the list.
		Assert.False(TPacket.Unpack(aBuffer, out aMsg));
		aBuffer.AddRange(aSecond.Skip(3));
		Assert.True(TPacket.Unpack(aBuffer, out aMsg));
		Assert.Equal(2, aMsg.Msg);
		Assert.Equal("two", aMsg.GetMsgToString());
	}

	[Fact]
	public void DispatchCallsTheHandlerOfTheMessageAndSurvivesUnknownOnesAndFaults()
	{
		// Init is called first, so only the handlers added below are registered.
		GSocketMsg.Init();
		List<int> aSeen = new List<int>();
		GSocketMsg.Add(EClient2Act.Friend, 9, (ref TNetMsg iMsg) => aSeen.Add(iMsg.GetMsgToInt()));
		GSocketMsg.Add(EClient2Act.Friend, 10, (ref TNetMsg iMsg) => { throw new System.InvalidOperationException("bad"); });

		TPacket.PushInt(42);
		List<byte> aBuffer = new List<byte>(TPacket.Pack((byte)EClient2Act.Friend, 9));
		// Message 99 has no handler, and message 10's handler throws. The loop must go on past
		// both.
		aBuffer.AddRange(TPacket.Pack((byte)EClient2Act.Friend, 99));
		aBuffer.AddRange(TPacket.Pack((byte)EClient2Act.Friend, 10));
		TNetMsg aMsg;
		while (TPacket.Unpack(aBuffer, out aMsg))
			GSocketMsg.Dispatch(ref aMsg);

		Assert.Equal(new[] { 42 }, aSeen);
		// Only the handler for 9 runs, and the fault of handler 10 is logged once as an error
		// rather than stopping the dispatch.
		Assert.Single(Debug.Errors, e => e.Contains("bad"));
		Debug.Lines.Clear();
	}
}
