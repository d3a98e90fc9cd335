/*
 * An empty class deriving from MonoBehaviourGUI that adds no members of its own.
 */
using UnityEngine;


namespace Prime31
{
	public class iCloudGUIManager : MonoBehaviourGUI
	{
	}
}
