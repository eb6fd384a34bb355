// Stand-in for Unity Ads: no ad network is reached. It is ready once initialized, and an ad
// shown while ready plays to the end at once.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }
		public static bool allowPrecache { get; set; }

		public static void Initialize (string gameId, bool testMode) => isInitialized = true;
		public static bool isReady () => isInitialized;
		public static void Show (string placementId, ShowOptions options) => options.resultCallback (isReady () ? ShowResult.Finished : ShowResult.Failed);
	}
}
