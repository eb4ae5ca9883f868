/// <summary>
/// A war's mission as the entry answer gives it: the war and its enemies.
/// </summary>
public struct TMissonResultType
{
	public int WID;
	public TFMonsterData[] EnemyAy;
}
