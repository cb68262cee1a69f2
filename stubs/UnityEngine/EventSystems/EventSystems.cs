// Stand-in for Unity's event system (not rebuilt here): the pointer data and handler interfaces
// through which the host hands the player's drags to the scripts.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
        public bool dragging;
    }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
