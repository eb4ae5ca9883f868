/*
 * Plain data component holding an item's id, index, level, flags, callback name, lobby state and
 * an arbitrary object.
 */
using UnityEngine;

public class MItem:MonoBehaviour
{
	public int mID;
	public int mIdx;
	
	public int mLevel;
	
	public bool mIsBool;
	
	public string mFuntionName;
	public eLobby mLobbyState;
	
	public object mObject;
	
	public bool mIsChosen;
	public bool mIsRemove;
	public byte mKind;
}
