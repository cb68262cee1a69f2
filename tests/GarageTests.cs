/*
 * Opens the Garage from the title screen in career mode and checks the car list. It covers one
 * CarPreviewButton per car with its lock, and choosing a car by tap, drag or flick. It also checks
 * which page CarButtonDrag settles on and that Play takes only unlocked cars into the game.
 * MapViewInfo is checked for greying a locked map. Pages sit 1280 units apart along the scroll
 * axis, so page n rests at -n × 1280.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GarageTests : GameTest
{
    public GarageTests()
    {
        PlayerPrefs.SetInt("FristTime", 1);
        Run("call Cover.CareerSelected", "call Cover.PlayButtonClicked");
    }

    static Garage Garage { get { return Get<Garage>(); } }
    static CarButtonDrag List { get { return Get<CarButtonDrag>(); } }
    /// <summary>
    /// The state name of the Animator on the UnlockAnimate object, which reads shake after a
    /// choice.
    /// </summary>
    static string Shake { get { return Get<UnlockAnimate>().GetComponent<Animator>().state; } }

    static CarPreviewButton Button(int i)
    {
        return Obj("CarButton" + i).GetComponent<CarPreviewButton>();
    }

    [Fact]
    public void GarageListsEveryCarWithItsLock()
    {
        Assert.Equal("Garage", Application.loadedLevelName);
        // Button i holds the i-th car key in this order, so button 3 holds car9, and its number is
        // its index.
        Assert.Equal(new[] { "car1", "car2", "car3", "car9" }, Enumerable.Range(0, 4).Select(i => Button(i).data.Key));
        Assert.Equal(3, Button(3).number);
        Assert.False(Button(0).lockObj.activeSelf);
        // On a fresh save car1 is open while car2 and car9 show locks.
        Assert.True(Button(1).lockObj.activeSelf && Button(3).lockObj.activeSelf);
        Assert.Equal(4, List.maxPage);
    }

    [Fact]
    public void TappingACarChoosesItAndPagesToIt()
    {
        // Tapping moves the chosen mark from button 1 to button 2 and sets both nowCar and nowPage
        // to 2. The list then scrolls over two seconds to -2 × 1280.
        Run("call CarButton1/CarPreviewButton.OnClick", "call CarButton2/CarPreviewButton.OnClick");
        Assert.True(Button(2).choosedImage.gameObject.activeSelf);
        Assert.False(Button(1).choosedImage.gameObject.activeSelf);
        Assert.Equal(2, Garage.nowCar);
        Assert.Equal(2, List.nowPage);
        Assert.Equal("shake", Shake);
        Assert.Contains("[audio] play Menu_Click01", log.ToString());
        Run("wait 2");
        Assert.Equal(-2 * 1280, List.rectTransfrom.anchoredPosition.x, 0);
    }

    [Fact]
    public void DraggingOrFlickingChoosesTheCarThatPlays()
    {
        // Dragging 400 left moves one page, to button 1. After settling, dragging 200 right
        // returns to page 0, so Play starts with car1.
        Run("drag Content -400");
        Assert.Equal(1, List.nowPage);
        Assert.Equal(1, Garage.nowCar);
        Assert.Equal("shake", Shake);
        Run("wait 2", "drag Content 200", "call Garage.OnPlay");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal("car1", User.nowcar);
    }

    [Fact]
    public void PlayTakesAnUnlockedCarIntoTheGame()
    {
        // Play on a locked car stays in the Garage; once car2 is unlocked in data, the same press
        // loads the game with car2.
        Run("call CarButton1/CarPreviewButton.OnClick", "call Garage.OnPlay");
        Assert.Equal("Garage", Application.loadedLevelName);
        new GameDataEditor.GDECarData("car2").isunlcok = true;
        Run("call Garage.OnPlay");
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal("car2", User.nowcar);
        Assert.True(Shown("car2"));
    }

    [Fact]
    public void FreshButtonStateReloadsTheLocks()
    {
        new GameDataEditor.GDECarData("car9").isunlcok = true;
        // Posting FreshButtonState makes the buttons reread their lock state, so car9's lock
        // clears while car2's stays.
        NotificationCenter.DefaultCenter.PostNotification(Garage, "FreshButtonState");
        Assert.False(Button(3).lockObj.activeSelf);
        Assert.True(Button(1).lockObj.activeSelf);
    }

    [Fact]
    public void MapViewShowsTheMapGreyedWhenLocked()
    {
        MapViewInfo map = Get<MapViewInfo>();
        Sprite picture = new Sprite();
        map.Show(picture, "Harbour", true);
        Assert.Equal("Harbour", map.name.text);
        Assert.Same(picture, map.view.sprite);
        Assert.True(map.lockImage.enabled);
        // A locked map shows the lock image and darkens the view to a red channel of 0.5; an
        // unlocked one hides the image and restores white.
        Assert.Equal(0.5f, map.view.color.r);
        map.Show(picture, "City", false);
        Assert.False(map.lockImage.enabled);
        Assert.Equal(Color.white, map.view.color);
    }

    /// <summary>
    /// Runs one gesture with a single horizontal delta through the pointer handlers in the order
    /// the event system calls them.
    /// </summary>
    static void Drag(float dx)
    {
        PointerEventData data = new PointerEventData { delta = new Vector2(dx, 0), dragging = true };
        List.OnPointerDown(data);
        List.OnDrag(data);
        List.OnEndDrag(data);
    }

    [Fact]
    public void DragPagesRoundFlickAndClamp()
    {
        // -1900 is 1.48 pages and -1950 is 1.52, so a small delta rounds to page 1 and page 2. A
        // delta of 60 flicks one page further, kept within pages 0 to 3.
        List.rectTransfrom.anchoredPosition = new Vector2(-1900, 0);
        Drag(-10);
        Assert.Equal(1, List.nowPage);
        List.rectTransfrom.anchoredPosition = new Vector2(-1950, 0);
        Drag(-10);
        Assert.Equal(2, List.nowPage);
        Drag(-60);
        Assert.Equal(3, List.nowPage);
        List.rectTransfrom.anchoredPosition = new Vector2(-3840, 0);
        Drag(-60);
        Assert.Equal(3, List.nowPage);
        List.rectTransfrom.anchoredPosition = new Vector2(500, 0);
        Drag(60);
        Assert.Equal(0, List.nowPage);
        // With vertical movement the page comes from y the same way: -1280 gives page 1.
        List.moveX = false;
        List.moveY = true;
        List.rectTransfrom.anchoredPosition = new Vector2(0, -1280);
        Drag(0);
        Assert.Equal(1, List.nowPage);
    }
}
