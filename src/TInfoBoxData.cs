/// <summary>
/// What a message box shows: its buttons, texts and the callback of each button.
/// </summary>
public struct TInfoBoxData
{
	/// <summary>
	/// BoxType picks which buttons the box shows; each button has its own text and callback among
	/// the fields below.
	/// </summary>
	public eBoxType BoxType;
	public string OkText;
	public string CancelText;
	public string TitleText;
	public string ContentText;
	/// <summary>
	/// OkEvent, CancelEvent and MiddleEvent are the TOnEvent callbacks for the OK, cancel and
	/// middle buttons.
	/// </summary>
	public TOnEvent OkEvent;
	public TOnEvent CancelEvent;
	public bool IsBlack;
	public bool IsTitle;
	public bool IsTextMiddle;
	public string MiddleText;
	public TOnEvent MiddleEvent;

	/// <summary>
	/// Fills all twelve fields straight from the matching parameters, in the same order as the
	/// fields.
	/// </summary>
	public TInfoBoxData(eBoxType iBoxType, string iOkText, string iCancelText, string iTitleText, string iContentText, TOnEvent iOkEvent, TOnEvent iCancelEvent, bool iIsBlack, bool iIsTitle, bool iIsTextMiddle, string iMiddleText, TOnEvent iMiddleEvent)
	{
		BoxType = iBoxType;
		OkText = iOkText;
		CancelText = iCancelText;
		TitleText = iTitleText;
		ContentText = iContentText;
		OkEvent = iOkEvent;
		CancelEvent = iCancelEvent;
		IsBlack = iIsBlack;
		IsTitle = iIsTitle;
		IsTextMiddle = iIsTextMiddle;
		MiddleText = iMiddleText;
		MiddleEvent = iMiddleEvent;
	}
}
