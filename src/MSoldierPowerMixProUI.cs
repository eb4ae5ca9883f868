/// <summary>
/// The power mix's material panel: the material chosen for the mix.
/// </summary>
public class MSoldierPowerMixProUI : MBaseUI
{
	public int mMaterialID;

	public int GetMaterialID()
	{
		return mMaterialID;
	}
}
