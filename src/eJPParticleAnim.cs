/// <summary>
/// The particle show that the 3D battle plays on every soldier.
/// </summary>
public enum eJPParticleAnim
{
	None = 0,
	Atk,
}
