// Stand-in for the BeautifulTransitions camera transitions (fade and wipe of the main camera).
namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.Camera
{
	public class FadeCamera : TransitionBase
	{
	}

	public class WipeCamera : TransitionBase
	{
	}
}
