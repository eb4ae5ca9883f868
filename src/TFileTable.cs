using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One data table: its rows, read from a JSON array in the Data folder of the resources, and
/// looked up by id. An id the table lacks finds the empty row.
/// </summary>
public class TFileTable<T>
{
	readonly List<T> mList;
	readonly Dictionary<int, T> mDic = new Dictionary<int, T>();

	public TFileTable(string iName, Func<T, int> iKey)
	{
		TextAsset aAsset = Resources.Load("Data/" + iName, typeof(TextAsset)) as TextAsset;
		mList = aAsset == null ? new List<T>() : Newtonsoft.Json.JsonConvert.DeserializeObject<List<T>>(aAsset.text);
		if (aAsset == null)
			Debug.LogError("TFileTable: no data file " + iName);
		foreach (T aRow in mList)
			mDic[iKey(aRow)] = aRow;
	}

	public int Count
	{
		get { return mList.Count; }
	}

	public T Items(int iIdx)
	{
		return mList[iIdx];
	}

	public bool IsHave(int iID)
	{
		return mDic.ContainsKey(iID);
	}

	public T FindData(int iID)
	{
		T aRow;
		mDic.TryGetValue(iID, out aRow);
		return aRow;
	}
}
