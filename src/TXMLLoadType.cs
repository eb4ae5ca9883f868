/// <summary>
/// A load source for XmlSaveLoad, whose overloads read every file from XmlSaveLoadSet.mPath
/// regardless.
/// </summary>
public enum TXMLLoadType
{
	XLT_File = 0,
	XLT_Bundle,
}
