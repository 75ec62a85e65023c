// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network is reached; Show prints that an ad was shown.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId) => isInitialized = true;
		public static void Show() => Console.WriteLine("ad shown");
	}
}
