using System.Collections;

/// <summary>
/// Loads the data tables the lobby and the wars read.
/// </summary>
public class TDataManger
{
	public static IEnumerator Init()
	{
		yield return MGameSys.DoStartCoroutine(TFileMonster.Init());
		yield return MGameSys.DoStartCoroutine(TEquip.Init());
		yield return MGameSys.DoStartCoroutine(TFileSkill.Init());
		yield return MGameSys.DoStartCoroutine(TFileWar.Init());
		yield return MGameSys.DoStartCoroutine(TFileYYWar.Init());
		yield return MGameSys.DoStartCoroutine(TFileMBonusTime.Init());
		yield return MGameSys.DoStartCoroutine(TFilePushWar.Init());
		yield return MGameSys.DoStartCoroutine(TFileWeb.Init());
		yield return MGameSys.DoStartCoroutine(TFileBonus.Init());
		yield return MGameSys.DoStartCoroutine(TPlayerStateAddData.Init());
	}

	/// <summary>
	/// The tables stay: the lobby and the wars keep reading them.
	/// </summary>
	public static IEnumerator Free()
	{
		yield break;
	}
}
