// Stand-in for the Prime31 Chartboost ad plug-in: caching marks a rewarded video ready and raises the cached
// event; showing one completes it on the next frame.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class Chartboost
	{
		public static event Action<string> didCacheRewardedVideoEvent;
		public static event Action<int> didCompleteRewardedVideoEvent;

		static readonly HashSet<string> cached = new HashSet<string>();

		public static void init(string appId, string appSignature, string secondAppId, string secondAppSignature, bool flag)
		{
			Console.Error.WriteLine("Chartboost: init " + appId);
		}

		public static void cacheRewardedVideo(string location)
		{
			cached.Add(location);
			Console.Error.WriteLine("Chartboost: rewarded video cached at " + location);
			if (didCacheRewardedVideoEvent != null) didCacheRewardedVideoEvent(location);
		}

		public static bool hasCachedRewardedVideo(string location)
		{
			return cached.Contains(location);
		}

		public static void showRewardedVideo(string location)
		{
			if (!cached.Remove(location))
			{
				Console.Error.WriteLine("Chartboost: no rewarded video cached at " + location);
				return;
			}
			Console.Error.WriteLine("Chartboost: showing rewarded video at " + location);
			// Nothing plays here. The completion event fires on the next frame with 0 as its
			// argument, whereas the real plug-in raises it only after the viewer has watched the
			// video.
			NextFrame.Run(() =>
			{
				Console.Error.WriteLine("Chartboost: rewarded video completed at " + location);
				if (didCompleteRewardedVideoEvent != null) didCompleteRewardedVideoEvent(0);
			});
		}
	}
}
