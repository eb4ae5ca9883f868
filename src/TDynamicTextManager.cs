using UnityEngine;
using System.Collections;

/// <summary>
/// Single shared dynamic font; TextMesh objects tagged "TextMesh" have their glyphs requested again
/// whenever the font texture is rebuilt.
/// </summary>
public class TDynamicTextManager
{
	public static TDynamicTextManager Self;
	
	Font mFont;
	string mStr;
	
	/// <summary>The glyph size of the text: 24 on large or high-dpi screens, else 16.</summary>
	static int GlyphSize
	{
		get { return GSystem.ViewSize > 7.0f || Screen.dpi > 200 ? 24 : 16; }
	}
	
	public static IEnumerator Init()
	{
		if(Self != null) yield break;
		Self = new TDynamicTextManager();
		Self.LoadFontData();
	}
	
	void LoadFontData()
	{
		Self.mFont=Resources.Load("Font/MSJH",typeof(Font))as Font;
		Self.mFont.textureRebuildCallback=DoOnRebuild;
		Self.mStr=string.Empty;
		// Pre-requests capital letters at the size AddFont gives the text, so they are in the
		// texture from the start.
		Self.mFont.RequestCharactersInTexture("ABCDEFGHIJKLMNOPQRSTUVWXYZ"
		,GlyphSize);
	}
	
	IEnumerator FontFinishData(UnityEngine.Object[] iBundle)
	{		
		yield return true; 
		
		Self.mFont=iBundle.Load("MSJH",typeof(Font))as Font;
		Self.mFont.textureRebuildCallback=DoOnRebuild;
		Self.mStr=string.Empty;
		
		Self.mFont.RequestCharactersInTexture("ABCDEFGHIJKLMNOPQRSTUVWXYZ"
		,GlyphSize);
	}
	
	public static IEnumerator Free()
	{
		if(Self == null) yield break;

		yield return true;
	}
	
	public void AddFont(TextMesh iObj)
	{
		iObj.fontStyle=FontStyle.Normal;
		iObj.tag = "TextMesh";
		iObj.font = mFont;
		iObj.renderer.material = mFont.material;
		
		// characterSize is scaled so the shown size stays the same, e.g. 32 to 24 multiplies it by
		// 1.33.
		iObj.characterSize *= iObj.fontSize/(float)GlyphSize;
		iObj.fontSize = GlyphSize;
	}
	
	public void DoOnRebuild()
	{
		// mStr only grows, so every character ever seen is requested again on each rebuild.
		GameObject[] aObjAy = GameObject.FindGameObjectsWithTag("TextMesh") ;
		
		for(int i = 0; i < aObjAy.Length; i++)
		{
			TextMesh aObj = aObjAy[i].GetComponent<TextMesh>();
			
			for(int j = 0 ; j < aObj.text.Length; j++)
			{
				if(mStr.Contains(aObj.text[j].ToString()) == false)
					mStr += aObj.text[j].ToString();
			}
		}
		
		mFont.RequestCharactersInTexture(mStr, GlyphSize, FontStyle.Normal);
	}
}
