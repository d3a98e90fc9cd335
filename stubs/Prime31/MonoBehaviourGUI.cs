// Stand-in for the Prime31 MonoBehaviourGUI base class: a plain MonoBehaviour.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
