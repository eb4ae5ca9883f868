/// <summary>
/// A scheduled local notification's id; slot 0 also tells whether energy was already full.
/// </summary>
public struct ScheduleNotification
{
	public int NotificationID;
	public bool FullEnergy;
}
