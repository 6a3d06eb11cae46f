// Stand-in for Unity's UI event system (not Unity's code): no pointer is over UI and nothing is
// selected, so every touch reaches the game.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public GameObject currentSelectedGameObject
        {
            get { return null; }
        }

        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
