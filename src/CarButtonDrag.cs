/*
 * Turns pointer drags on a RectTransform into paged scrolling along x, y or both. OnDrag moves the
 * rect by the scaled pointer delta and works out the page from the rect's offset from the rest
 * position taken in Awake. OnEndDrag settles the page, letting a fast flick step one page when the
 * drag did not cross a page itself, and reports the page by message. Update then eases the rect
 * towards that page whenever no drag is running. nowPage and maxPage come from the PageSelect
 * base, and oldPage, set on pointer down, tells OnEndDrag whether the drag already changed the
 * page.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CarButtonDrag : PageSelect,IPointerUpHandler,IPointerDownHandler,IDragHandler,IEndDragHandler
{
    public float moveScale = 3f;
    public float moveSpeed = 5f;
    public bool draging;
    public RectTransform rectTransfrom;
    public float movePageByDragSpeed = 50f;
    public bool moveX = true;
    public bool moveY = false;
    /// <summary>
    /// Length of one page in anchored units; page n rests at an offset of -n * pageDistance from
    /// the start, so page 2 with 1280 sits 2560 units left or down of page 0.
    /// </summary>
    public float pageDistance = 1280;
    public bool fixLimit = false;
    /// <summary>
    /// Last raw pointer delta from OnDrag, in screen pixels; OnEndDrag compares it with
    /// movePageByDragSpeed to detect a flick.
    /// </summary>
    Vector2 vec = Vector2.zero;
    Vector2 oldPosition;//停下之后回到页数的位置
    /// <summary>
    /// Anchored position at Awake, used as the rest position of page 0; every page target and drag
    /// limit is measured from it.
    /// </summary>
    Vector2 oldAnchoredPosition;
    public int oldPage;
    float screenScale;

    /// <summary>
    /// Calls the method named in SendMessageUpwards with nowPage, on this object only or also on
    /// its ancestors when useSendMessageUpwards is set; DontRequireReceiver keeps it from failing
    /// when nothing answers.
    /// </summary>
    public void SendDragEnd(){
        if (useSendMessageUpwards)
        {
            gameObject.SendMessageUpwards(SendMessageUpwards, nowPage,SendMessageOptions.DontRequireReceiver);
        }else{
            gameObject.SendMessage(SendMessageUpwards, nowPage, SendMessageOptions.DontRequireReceiver);
        }

    }
    public string SendMessageUpwards = "DragEnd";
    public bool useSendMessageUpwards;

    void Awake()
    {
        // Scales pointer deltas to an 800-wide reference: a 1600-pixel screen gives 0.5, so the
        // same share of the screen moves the rect the same distance.
        screenScale = 800f / Screen.width;
        oldAnchoredPosition = rectTransfrom.anchoredPosition;
    }
    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Page at press time, so OnEndDrag can tell whether the drag itself crossed a page.
        oldPage = nowPage;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        draging = false;
        // A drag that already reached another page keeps it; the flick check below only applies to
        // drags that stayed on their starting page.
        if (nowPage != oldPage)
        {
            SendDragEnd();
            return;
        }

        if (moveX)
        {
            // vec holds only the last drag event's delta, so only a fast final movement counts:
            // more than movePageByDragSpeed pixels right or up goes back a page, the same the
            // other way goes forward.
            if (vec.x > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (vec.x < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }

        if (moveY)
        {
            if (vec.y > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (vec.y < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }

        // Clamped to 0..maxPage-1 because the flick can step past either end.
        if (nowPage < 0) {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;
        }
        SendDragEnd();
    }
    public Vector2 _movePosition;
    public void OnDrag(PointerEventData eventData)
    {
        // Offset from the page-0 rest position before this event's delta is added, so the page
        // found here lags one event behind.
        Vector2 movePosition = rectTransfrom.anchoredPosition - oldAnchoredPosition;
        _movePosition = movePosition;
        if (moveX)
        {
            // Rounds to the nearest page: with pageDistance 1280 an offset of -1900 gives 1.48 and
            // page 1, and -2000 gives 1.56 and page 2. When both axes are enabled the y result
            // below replaces this one.
            nowPage = -Mathf.RoundToInt(movePosition.x / pageDistance);
        }

        if (moveY)
        {
            nowPage = -Mathf.RoundToInt(movePosition.y / pageDistance);
        }

        if (nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;
        }

        // 10 pixels with moveScale 3 on an 800-wide screen moves the rect 30 units.
        movePosition = eventData.delta * moveScale * screenScale;

        if (!moveX)
        {
            movePosition.x = 0;
        }
        if (!moveY)
        {
            movePosition.y = 0;
        }

        rectTransfrom.anchoredPosition += movePosition;
        // Holds the offset between -(maxPage - 1) * pageDistance and 0 so the rect cannot go
        // before the first page or past the last; 5 pages of 1280 allow -5120 to 0.
        if (fixLimit)
        {
            if (moveX)
            {
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < -((maxPage - 1) * pageDistance))
                {
                    movePosition = rectTransfrom.anchoredPosition;
                    movePosition.x = -(maxPage - 1) * pageDistance + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = movePosition;
                }

                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0)
                {
                    movePosition = rectTransfrom.anchoredPosition;
                    movePosition.x =  0 + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = movePosition;
                }
            }

            if (moveY)
            {
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < -((maxPage - 1) * pageDistance))
                {
                    movePosition = rectTransfrom.anchoredPosition;
                    movePosition.y = -(maxPage - 1) * pageDistance + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = movePosition;
                }

                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0)
                {
                    movePosition = rectTransfrom.anchoredPosition;
                    movePosition.y = 0 + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = movePosition;
                }
            }
        }

        // Stays true until OnEndDrag, which keeps Update from pulling the rect back while the
        // pointer is moving.
        draging = eventData.dragging;
        vec = eventData.delta;
    }

    void Update()
    {
        if (!draging)
        {
            if (moveX)
            {
                // Each frame the lerp closes moveSpeed * deltaTime of the remaining gap, about 8%
                // at 5 and 60 fps, so the rect slows as it nears the page.
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition
                    , new Vector2(-nowPage * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y)
                    , moveSpeed * Time.deltaTime);
            }
            if (moveY)
            {
                // With both axes enabled this lerp runs after the x one and overwrites its result.
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition
                    , new Vector2(oldAnchoredPosition.x, -nowPage * pageDistance + oldAnchoredPosition.y)
                    , moveSpeed * Time.deltaTime);
            }
        }

    }
}
