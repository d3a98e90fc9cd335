// Stand-in for the Prime31 Flurry analytics plug-in: logs each session start and event to standard error.
using System;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Console.Error.WriteLine("Flurry: session started (" + apiKey + ")");
		}

		public static void logEvent(string eventName, bool isTimed)
		{
			Console.Error.WriteLine("Flurry: event " + eventName + (isTimed ? " (timed)" : ""));
		}
	}
}
