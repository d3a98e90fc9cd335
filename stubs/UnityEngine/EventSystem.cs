// Stand-in for UnityEngine.EventSystems: the EventSystem's current selection (set by the host's click).
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    /// <summary>Becomes EventSystem.current when enabled (put one in each scene that reads it).</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;
        GameObject _selected;

        public static EventSystem current
        {
            get { return _current != null ? _current : null; }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get { return _selected != null ? _selected : null; } }

        public void SetSelectedGameObject(GameObject selected) { _selected = selected; }

        void OnEnable()
        {
            if (current == null) current = this;
        }

        void OnDisable()
        {
            if (ReferenceEquals(_current, this)) _current = null;
        }
    }
}
