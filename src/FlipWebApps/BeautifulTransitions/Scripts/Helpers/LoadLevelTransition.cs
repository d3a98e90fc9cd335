/*
 * Waits timeToWait seconds after Start, then loads a prefab from the Resources folder at
 * sceneResourcePath and passes that prefab's name as the level to
 * TransitionHelper.LoadLevelTransition, with the serialized transition and wait flag. If nothing
 * is found at the path, it logs a warning and stops. After a successful request, it destroys its
 * own GameObject 10 seconds later.
 */
using FlipWebApps.BeautifulTransitions.Scripts.Loader;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions;
using UnityEngine;

namespace FlipWebApps.BeautifulTransitions.Scripts.Helpers
{

    public class LoadLevelTransition : MonoBehaviour
    {

// Private Memeber Variables

        #region Private Memeber Variables

        [SerializeField]
        [Tooltip( "Path to this level resources within the Resources folder." )]
        private string sceneResourcePath = @"Prefabs/UI/InitialiseLoadingUI";


        [SerializeField]
        [Tooltip("Transition to use when leaving level.")]
        private TransitionBase _transitionBase;

        [SerializeField]
        private bool _waitForTransitionIn = true;

        /// <summary>
        /// Delay in seconds that Start hands to Invoke before LoadScene runs.
        /// </summary>
        [SerializeField]
        private float timeToWait = 0f;
        #endregion Private Memeber Variables
        
// Public Functions

        #region Public Functions
        public void LoadScene()
        {
            // Resources.Load returns null when no asset exists at the path, which the check below
            // relies on.
            UnityEngine.Object prefab = Resources.Load(sceneResourcePath);
            if (prefab == null )
            {
                Debug.LogWarning("You need to populate the put in a valide scene resoucre path - looking at prefab in the UI or according the Path folder. ");
                return;
            }

            // The loaded asset's name, not the resource path, is used as the level name. The third
            // argument is passed as null.
            TransitionHelper.LoadLevelTransition( new LoadLevelInformation( prefab.name, _transitionBase, null,_waitForTransitionIn ) );

            // LoadScene returns right after requesting the load, and this helper object is removed
            // 10 seconds later.
            GameObject.Destroy(this.gameObject, 10f);
        }

        #endregion Public Functions
        void Start()
        {
            // Invoke calls by method name, so renaming LoadScene breaks this call without a
            // compile error.
            Invoke("LoadScene",timeToWait);
        }
    }
}
