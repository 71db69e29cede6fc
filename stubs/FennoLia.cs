// Stand-in for the FennoLia analytics SDK: prints each event it is given.
using UnityEngine;

namespace FennoLia
{
	public static class EventManager
	{
		public static void ButtonClick(string name) { Debug.Log("[analytics] " + name); }
	}
}
