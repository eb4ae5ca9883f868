using UnityEngine;

/// <summary>
/// Keeps the server's clock running between its messages.
/// </summary>
public class TTimeEventMgr
{
	public void Update()
	{
		GManData.mSeverTime.AddSeconds(Time.deltaTime);
	}
}
