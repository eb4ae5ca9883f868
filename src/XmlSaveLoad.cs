using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Saves and loads one value as an XML file under XmlSaveLoadSet.mPath. A file that is missing or
/// cannot be read loads as the type's default value. The kind and load-type arguments name the
/// store the file belongs to; every store is the save folder.
/// </summary>
public static class XmlSaveLoad<T>
{
	static string FullPath(string iPath)
	{
		return Path.Combine(XmlSaveLoadSet.mPath, iPath);
	}

	public static T LoadXml(string iPath)
	{
		string aPath = FullPath(iPath);
		if (!File.Exists(aPath))
			return default(T);
		try
		{
			using (FileStream aStream = File.OpenRead(aPath))
				return (T)new XmlSerializer(typeof(T)).Deserialize(aStream);
		}
		catch (Exception aEx)
		{
			Debug.Log("XmlSaveLoad: " + iPath + " unreadable: " + aEx.Message);
			return default(T);
		}
	}

	public static T LoadXml(EXMLKind iKind, string iPath)
	{
		return LoadXml(iPath);
	}

	public static T LoadXml(EXMLKind iKind, string iPath, int iIdx)
	{
		return LoadXml(iPath);
	}

	public static T LoadXml(EXMLKind iKind, string iPath, TXMLLoadType iType)
	{
		return LoadXml(iPath);
	}

	public static void SaveXML(string iPath, T iData)
	{
		string aPath = FullPath(iPath);
		Directory.CreateDirectory(Path.GetDirectoryName(aPath));
		using (FileStream aStream = File.Create(aPath))
			new XmlSerializer(typeof(T)).Serialize(aStream, iData);
	}

	public static void SaveXML(EXMLKind iKind, string iPath, T iData)
	{
		SaveXML(iPath, iData);
	}

	public static void SaveXML(EXMLKind iKind, string iPath, T iData, int iIdx)
	{
		SaveXML(iPath, iData);
	}

	public static void SaveXML(EXMLKind iKind, string iPath, T iData, TXMLLoadType iType)
	{
		SaveXML(iPath, iData);
	}

	public static void DeleteXML(string iPath)
	{
		string aPath = FullPath(iPath);
		if (File.Exists(aPath))
			File.Delete(aPath);
	}
}
