// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready; a shown video finishes on the next frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady()
		{
			return true;
		}

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.Error.WriteLine("Unity Ads: showing " + placementId);
			Prime31.NextFrame.Run(() =>
			{
				Console.Error.WriteLine("Unity Ads: " + placementId + " finished");
				if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
			});
		}
	}
}
