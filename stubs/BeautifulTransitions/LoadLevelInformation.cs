// Stand-in for the BeautifulTransitions level-load request.
using FlipWebApps.BeautifulTransitions.Scripts.Transitions;

namespace FlipWebApps.BeautifulTransitions.Scripts.Loader
{
	public class LoadLevelInformation
	{
		public string LevelName;
		public TransitionBase Transition;

		public LoadLevelInformation(string levelName, TransitionBase transition, object extra, bool waitForTransitionIn)
		{
			LevelName = levelName;
			Transition = transition;
		}
	}
}
