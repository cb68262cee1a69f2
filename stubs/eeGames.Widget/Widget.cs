// Stand-in for the eeGames widget plug-in (not rebuilt here): a widget is a UI prefab that the
// manager instantiates by its name.
using UnityEngine;

namespace eeGames.Widget
{
    public enum WidgetName { RemoveAdTipPanel }

    public class Widget : MonoBehaviour
    {
        protected virtual void Awake() { }
        public void DestroyWidget() { Destroy(gameObject); }
    }

    public class WidgetManager
    {
        public static WidgetManager Instance = new WidgetManager();

        public Widget Push(WidgetName name, bool hidePrevious, bool animate, bool cache, bool modal)
        {
            Debug.Log("[widget] push " + name);
            return (Object.Instantiate(Resources.Load(name.ToString())) as GameObject).GetComponent<Widget>();
        }
    }
}
