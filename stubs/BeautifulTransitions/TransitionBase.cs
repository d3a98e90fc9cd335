// Stand-in for the BeautifulTransitions transition component: a renderer effect, so it keeps its settings and
// shows nothing.
using System;
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions
{
	public abstract class TransitionBase : MonoBehaviour
	{
		public TransitionConfig InConfig = new TransitionConfig();
		public TransitionConfig OutConfig = new TransitionConfig();

		public void InitTransitionOut()
		{
		}

		public void TransitionOut()
		{
			Console.Error.WriteLine("Transition: " + GetType().Name + " out");
		}

		public void TransitionIn()
		{
			Console.Error.WriteLine("Transition: " + GetType().Name + " in");
		}
	}
}
