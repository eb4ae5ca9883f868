/// <summary>
/// Holds one PVP history entry, with the rival's name, the result and the time, all filled by the
/// constructor.
/// </summary>
public struct TPVPHistoryData
{
    //對手名稱
    public string RivalName;
    //結果
    public ePVPResult Result;
    //時間
    public TDateTime HisDateTime;

    public TPVPHistoryData(string iRivalName, ePVPResult iResult, TDateTime iDateTime)
    {
        RivalName = iRivalName;
        Result = iResult;
        HisDateTime = iDateTime;
    }
}
