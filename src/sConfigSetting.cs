/// <summary>
/// The saved game settings; mIsConfig is false until defaults have been chosen.
/// </summary>
public struct sConfigSetting
{
	public bool mIsConfig;
	public bool mIsMusicOn;
	public bool mIsSeOn;
	public bool mIsQualityHigh;
	public bool mISWeatherEffectOn;
}
