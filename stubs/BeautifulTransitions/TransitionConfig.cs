// Stand-in for the BeautifulTransitions transition settings: keeps the colour, textures and timing.
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions
{
	public class TransitionConfig
	{
		public float Delay = 0f;
		public float Duration = 1f;
		public Color Color = Color.white;
		public Texture2D Texture;
		public Texture2D MaskTexture;
	}
}
