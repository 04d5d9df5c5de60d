//Достижения Google Play (ничего, если игрок не вошёл)
public class Achievements
{
	public static void Unlock(string id)
	{
		// Unless Google Play is connected, the call is simply dropped; nothing is kept to retry
		// later.
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievement(id);
		}
	}

	public static void UnlockSteps(string id)
	{
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			// Adds one step per call.
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievement(id, 1);
		}
	}
}
