// Stand-in for the BeautifulTransitions helper: transition timing and the level load through the scene stand-in.
using System;
using System.Collections.Generic;
using FlipWebApps.BeautifulTransitions.Scripts.Loader;
using UnityEngine.SceneManagement;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions
{
	public static class TransitionHelper
	{
		/// <summary>The longest configured out time (delay plus duration) of the transitions.</summary>
		public static float GetTransitionOutTime(List<TransitionBase> transitions)
		{
			float time = 0f;
			foreach (var transition in transitions)
			{
				if (transition == null) continue;
				time = Math.Max(time, transition.OutConfig.Delay + transition.OutConfig.Duration);
			}
			return time;
		}

		public static void LoadLevelTransition(LoadLevelInformation info)
		{
			Console.Error.WriteLine("Transition: loading level " + info.LevelName);
			if (info.Transition != null)
			{
				info.Transition.TransitionOut();
			}
			SceneManager.LoadSceneAsync(info.LevelName);
		}
	}
}
