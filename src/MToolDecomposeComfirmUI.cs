/// <summary>
/// The breakdown confirmation: OK sends the breakdown of the chosen equipment, Cancel closes it
/// and keeps them chosen.
/// </summary>
public class MToolDecomposeComfirmUI : MSoldierSellComfirmUI
{
	protected override int TextID
	{
		get { return 201006; }
	}

	protected override void Send(uint[] iSerialAy)
	{
		GMsgSoldier.Send_DecomposeTool_Msg(iSerialAy);
	}
}
