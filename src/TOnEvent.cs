/// <summary>
/// A callback with no arguments, such as a message box button's.
/// </summary>
public delegate void TOnEvent();
