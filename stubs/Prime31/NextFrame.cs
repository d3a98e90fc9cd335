// Helper for the ad stand-ins (Chartboost, Unity Ads): runs queued actions on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// A hidden object whose Update runs the actions queued before the previous Update, so an action
	/// queued during a frame (or between frames) runs on the following frame, never in the same one.
	/// A scene load destroys it with its queue; the next call creates a new one.
	/// </summary>
	internal class NextFrame : MonoBehaviour
	{
		static NextFrame instance;

		readonly List<Action> queued = new List<Action>();
		readonly List<Action> due = new List<Action>();

		public static void Run(Action action)
		{
			if (instance == null)
			{
				instance = new GameObject("AdStandInFrameQueue").AddComponent<NextFrame>();
			}
			instance.queued.Add(action);
		}

		void Update()
		{
			var running = new List<Action>(due);
			due.Clear();
			due.AddRange(queued);
			queued.Clear();
			foreach (var action in running)
			{
				action();
			}
		}
	}
}
