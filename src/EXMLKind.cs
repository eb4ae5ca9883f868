/// <summary>
/// Which store an XML file belongs to.
/// </summary>
public enum EXMLKind
{
	EXML_File = 0,
	ELocal,
	EXK_LOCAL,
	LocalConfig,
	CSV,
}
