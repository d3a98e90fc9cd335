// Stand-in for the BeautifulTransitions screen transitions (fade and wipe of a screen overlay).
namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.Screen
{
	public class FadeScreen : TransitionBase
	{
	}

	public class WipeScreen : TransitionBase
	{
	}
}
