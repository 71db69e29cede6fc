namespace AlraTec
{
	public static class AlraTec
	{
		/// <summary>Tells the ad network that the app is inactive, its cue to show an ad.</summary>
		public static void OnApplicationInactive()
		{
			Ad.Bridge.ApplicationInactiveEvent();
		}
	}
}
