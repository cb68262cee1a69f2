/*
 * Builds every scene and prefab in code and registers one builder per name with Engine, so a later
 * load by that name runs the matching method; Host.Start loads "Cover" right after Register. Small
 * helpers do the object creation: Make for plain objects, Ui for objects given a RectTransform
 * first, and Label, Panel and Hidden built on top of Ui. Canvas, Coins, WatchAdButton and
 * RewardAnim build groups that several scenes share. The scene builders then wire scripts to each
 * other through public fields, so a dropped assignment leaves a script holding null, and the level
 * builders place triggers at fixed world positions along z.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs, built as Unity would load them: each object with its components and the
/// inspector fields wired, then every Awake. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host.Start calls this before Engine.LoadScene, since a scene or prefab can only be loaded by
    /// a name added here.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Cover", Cover);
        Engine.AddScene("Garage", Garage);
        Engine.AddScene("ingame", Ingame);
        for (int i = 1; i <= 3; i++)
        {
            // The copy gives each lambda its own level number; capturing i directly would leave
            // every lambda reading 4 once the loop ends.
            int n = i;
            Engine.AddPrefab("Level/Level" + n, () => Level(n));
        }
        Engine.AddPrefab("Level/FreeMode", FreeMode);
        Engine.AddPrefab("Level/XMode", () => XMode("XMode"));
        Engine.AddPrefab("Level/XMode2", () => XMode("XMode2"));
        foreach (string car in new[] { "car1", "car2", "car3", "car9" })
        {
            string key = car;
            // Prefab paths are "Bus/" plus the car key, for example "Bus/car9", and each key also
            // becomes the root object's name.
            Engine.AddPrefab("Bus/" + key, () => Bus(key));
        }
        Engine.AddPrefab("RemoveAdDialog", RemoveAdDialog);
        Engine.AddPrefab("Tip1", () => Ui("Tip1", null, typeof(Text)));
        Engine.AddPrefab("Tip2", () => Ui("Tip2", null, typeof(Text)));
        // The key is the enum member's name, so it follows WidgetName.RemoveAdTipPanel and not the
        // object name passed to Ui.
        Engine.AddPrefab(WidgetName.RemoveAdTipPanel.ToString(), () => Ui("RemoveAdTipPanel", null, typeof(Widget)));
    }

    /// <summary>
    /// A null parent leaves the object at the root, which is where Host.Show starts walking the
    /// tree.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The RectTransform is added when the object is created, and the other components follow in
    /// the order given.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        GameObject go = Make(name, parent, typeof(RectTransform));
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Returns the Text component rather than its object, because the inspector fields it fills are
    /// typed Text.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Host.Show recurses only into active children, so a panel built with shown false drops out of
    /// its output together with everything under it.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool shown)
    {
        GameObject panel = Ui(name, parent, typeof(UITween));
        panel.SetActive(shown);
        return panel;
    }

    /// <summary>
    /// Returns the same object, so a hide can wrap a creation call inline, as in
    /// Hidden(Ui(...)).GetComponent&lt;Image&gt;().
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every scene starts from this: a "Main Camera" tagged MainCamera and a root Canvas holding
    /// FWindow and the InfoWindows controller, whose window panel starts hidden.
    /// </summary>
    static Transform Canvas()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Transform canvas = Ui("Canvas", null).transform;
        Make("FWindow", canvas);
        InfoWindowsCtrl info = Ui("InfoWindows", canvas).AddComponent<InfoWindowsCtrl>();
        info.window = Panel("InfoWindow", info.transform, false);
        info.infoText = Label("InfoWindowText", info.window.transform);
        return canvas;
    }

    static void Coins(Transform parent)
    {
        GameObject coins = Ui("Coins", parent, typeof(Text));
        // The Coins script takes the Text on its own object as its text field.
        coins.AddComponent<Coins>().text = coins.GetComponent<Text>();
    }

    static void RemoveAdButton(Transform parent)
    {
        Ui("RemoveAdButton", parent, typeof(Button), typeof(PurchaseRemoveAd));
    }

    static RewardWatchAdButtonItem WatchAdButton(Transform parent)
    {
        // The Image on the button object itself serves as adStateImage, and the animation image is
        // a separate child.
        RewardWatchAdButtonItem item = Ui("WatchAdButton", parent, typeof(Button), typeof(Image)).AddComponent<RewardWatchAdButtonItem>();
        item.adStateAvailableText = Label("AdAvailable", item.transform, "Watch a video");
        item.adStateNoAvailableText = Label("AdNotAvailable", item.transform, "No video now");
        item.adStateImage = item.GetComponent<Image>();
        // Both state sprites are blank, and only their names tell them apart.
        item.availableSprite = new Sprite { name = "available" };
        item.noAvailableSprite = new Sprite { name = "unavailable" };
        item.imgAnimation = Ui("AdAnimation", item.transform, typeof(Image)).GetComponent<Image>();
        return item;
    }

    /// <summary>
    /// The Cover script sits on a root "Title" object outside the canvas, while its buttons, lock
    /// images and description label live under the hidden "Cover" panel.
    /// </summary>
    static void Cover()
    {
        Transform canvas = Canvas();
        Transform panel = Panel("Cover", canvas, false).transform;
        Cover cover = Make("Title", null).AddComponent<Cover>();
        // Host's sdkOnly list blocks taps on Cover.UnlockFreeMode and Cover.UnlockXMode, so a
        // command cannot call those methods on this script.
        cover.key = "freemode_unlock";
        Coins(panel);
        cover.careerButton = Ui("CareerButton", panel, typeof(Button));
        cover.missionButton = Ui("MissionButton", panel, typeof(Button));
        cover.freeRunButton = Ui("FreeRunButton", panel, typeof(Button));
        cover.describleText = Label("Describle", panel);
        cover.lockedFreeMode = Ui("FreeModeLock", panel, typeof(Image));
        cover.xMode = Ui("XModeLock", panel, typeof(Image));
        // PlayButton sits inside its own hidden panel, so it shows in Host.Show only after that
        // panel is activated.
        Ui("PlayButton", Panel("ShowPlayButton", panel, false).transform, typeof(Button));
        Transform free = Panel("FreeMode", panel, false).transform;
        WatchAdButton(free);
        Ui("BuyButton", free, typeof(Button));
        Transform x = Panel("XMode", panel, false).transform;
        UnlockXModePanel unlockX = x.gameObject.AddComponent<UnlockXModePanel>();
        // The X-mode panel keeps a link back to the Cover script and has its own key string.
        unlockX.cover = cover;
        unlockX.key = "xmode_unlock";
        Ui("WatchAdXButton", x, typeof(Button));
        Ui("BuyXButton", x, typeof(Button));
        Ui("NoAdButton", x, typeof(Button), typeof(NoADAvailable));
        Panel("ModelPanel", panel, false);
        RemoveAdButton(panel);
        Make("RestorePurchase", null, typeof(RestorePurchaseCheck));
        Transform setting = Panel("Setting", canvas, false).transform;
        cover.music = Ui("Music", setting, typeof(Toggle)).GetComponent<Toggle>();
        cover.sound = Ui("Sound", setting, typeof(Toggle)).GetComponent<Toggle>();
        CtrlChoose choose = Ui("CtrlChoose", setting).AddComponent<CtrlChoose>();
        // These three markers match CarControlUI's three layouts in the ingame scene. ChangeCtrl
        // activates a layout only when its index equals the type, so types 0 to 2 each show one
        // layout and any other value hides all three.
        choose.yess = new[] { Ui("Ctrl1Yes", choose.transform), Ui("Ctrl2Yes", choose.transform), Ui("Ctrl3Yes", choose.transform) };
        // Social is the only panel in this scene that is built active.
        Panel("Social", canvas, true);
    }

    /// <summary>
    /// The garage scene: a Garage script holds the car list view, and map name, image and lock are
    /// grouped under MapView.
    /// </summary>
    static void Garage()
    {
        Transform canvas = Canvas();
        Garage garage = Make("Garage", null).AddComponent<Garage>();
        Coins(canvas);
        CarListView list = Ui("CarList", canvas).AddComponent<CarListView>();
        GameObject content = Ui("Content", list.transform);
        // CarButtonDrag and LevelListMaker share the Content object, and the drag script is also
        // handed that object's RectTransform.
        list.carButtonDrag = content.AddComponent<CarButtonDrag>();
        list.carButtonDrag.rectTransfrom = content.GetComponent<RectTransform>();
        list.carButtonDrag.useSendMessageUpwards = true;
        list.carButtonsMaker = content.AddComponent<LevelListMaker>();
        // The maker receives the CarButton builder passed through Engine.Prefab, not a button that
        // has already been built.
        list.carButtonsMaker.item = Engine.Prefab(CarButton);
        garage.listView = list;
        Ui("Lock", canvas, typeof(Animator), typeof(UnlockAnimate));
        Ui("PlayButton", canvas, typeof(Button));
        MapViewInfo map = Ui("MapView", canvas).AddComponent<MapViewInfo>();
        // Assigning a Text here compiles only because MapViewInfo declares its own name member,
        // which hides Component.name; the object itself keeps the name "MapView".
        map.name = Label("MapName", map.transform);
        map.view = Ui("MapImage", map.transform, typeof(Image)).GetComponent<Image>();
        map.lockImage = Ui("MapLock", map.transform, typeof(Image)).GetComponent<Image>();
        RemoveAdButton(canvas);
        Ui("NoAdButton", canvas, typeof(Button), typeof(NoADAvailable));
    }

    /// <summary>
    /// One car entry: the same Button is also set as clickButton, and the Choosed image starts
    /// hidden.
    /// </summary>
    static GameObject CarButton()
    {
        GameObject go = Ui("CarButton", null, typeof(Button));
        CarPreviewButton button = go.AddComponent<CarPreviewButton>();
        button.clickButton = go.GetComponent<Button>();
        button.carView = Ui("CarView", go.transform, typeof(Image)).GetComponent<Image>();
        button.lockObj = Ui("CarLock", go.transform, typeof(Image));
        button.choosedImage = Hidden(Ui("Choosed", go.transform, typeof(Image))).GetComponent<Image>();
        return go;
    }

    /// <summary>
    /// The driving scene: a follow camera, the game rule and UI controller linked to each other,
    /// the HUD, the result panels and the events the rule fires.
    /// </summary>
    static void Ingame()
    {
        Transform canvas = Canvas();
        SmoothFollow follow = Make("FollowCamera", null, typeof(Camera)).AddComponent<SmoothFollow>();
        // The follow camera takes the MainCamera tag, and the Canvas camera is untagged just
        // below, which leaves the follow camera as the only MainCamera.
        follow.tag = "MainCamera";
        foreach (string view in new[] { "Camera1", "Camera2", "Camera3", "FristCamera", "Dead", "CarBack" })
            Hidden(Make(view, follow.transform, typeof(Camera)));
        // GameObject.Find sees only active objects, and the camera built by Canvas is active, so
        // the lookup finds it.
        GameObject.Find("Main Camera").tag = "Untagged";
        CarParkGameRule rule = Make("GameRule", null).AddComponent<CarParkGameRule>();
        rule.followCamera = follow;
        rule.cameraList = new[] { "Camera1", "Camera3", "FristCamera" };
        CarParkUICtrl ui = canvas.gameObject.AddComponent<CarParkUICtrl>();
        ui.gameRule = rule;
        // The rule and the UI controller each hold the other.
        rule.uiCtrl = ui;
        Transform hud = Ui("HUD", canvas).transform;
        ui.gameTimeText = Label("Time", hud);
        ui.goodText = Label("Goods", hud);
        ui.bestTime = Label("BestTime", hud);
        for (int i = 1; i <= 3; i++) Panel("BestStar" + i, hud, false);
        rule.musicText = Label("MusicText", hud);
        Panel("MusicButon", hud, true);
        Panel("BusInfoShow", hud, true);
        // HUD is the only object listed in hideUI.
        ui.hideUI = new[] { hud.gameObject };
        ui.infoText = Label("InfoText", Panel("ShowInfo", canvas, false).transform);
        ui.blackmask = Ui("BlackMask", canvas, typeof(Image));
        CarControlUI controls = Ui("Controls", canvas).AddComponent<CarControlUI>();
        controls.layouts = new[] { Ui("Ctrl1", controls.transform), Ui("Ctrl2", controls.transform), Ui("Ctrl3", controls.transform) };
        ui.unloadButton = Hidden(Ui("UnloadButton", canvas, typeof(Button))).GetComponent<Button>();
        ui.restartButton = Hidden(Ui("RestartButton", canvas, typeof(Button))).GetComponent<Button>();
        // Each out argument writes the animation's label straight into the UI controller's field.
        ui.cashAnim = RewardAnim("CashAnim", canvas, out ui.cashAnimText);
        ui.goldAnim = RewardAnim("GoldAnim", canvas, out ui.goldAnimText);
        foreach (string name in new[] { "FreeModeTip", "FreeModeTip2", "ChangeTrailer", "UnloadTrailer", "RewardImage" })
            Panel(name, canvas, false);
        ui.pause = Panel("Pause", canvas, false);
        RemoveAdButton(ui.pause.transform);
        ui.win = Panel("win", canvas, false);
        Transform win = ui.win.transform;
        ui.starBonue = Label("StarBonus", win);
        ui.timeBonus = Label("TimeBonus", win);
        ui.totalBonus = Label("TotalBonus", win);
        ui.starInfo = Label("StarInfo", win);
        ui.timeInfo = Label("TimeInfo", win);
        foreach (string name in new[] { "Star1", "Star2", "Star3", "winOver", "RateOver" }) Panel(name, win, false);
        NoRewardAnimation noReward = Ui("NoReward", win).AddComponent<NoRewardAnimation>();
        noReward.norewardButton = Ui("NoRewardButton", noReward.transform, typeof(Button)).GetComponent<Button>();
        RewardResponses reward = Ui("DoubleReward", win).AddComponent<RewardResponses>();
        // WatchAdGetReward gets the Button of the watch-ad item built under DoubleReward.
        reward.gameObject.AddComponent<WatchAdGetReward>().watchAdButton = WatchAdButton(reward.transform).GetComponent<Button>();
        GetRewardAnim anim = RewardAnim("DoubleCashAnim", reward.transform, out reward.cashAnimText);
        anim.gameObject.AddComponent<Image>();
        reward.cashAnim = anim.gameObject;
        // TargetText is the same TotalBonus label the win panel shows, and the multiplier label
        // starts at "x1".
        reward.TargetText = ui.totalBonus;
        reward.TargetMultiText = Label("Multiple", reward.transform, "x1");
        reward.goldSprite = new Sprite { name = "gold" };
        ui.fail = Panel("Fail", canvas, false);
        ui.infoText_GameOver = Label("GameOverText", ui.fail.transform);
        ui.result = Panel("Result", canvas, false);
        ui.freeBonue = Label("FreeBonus", ui.result.transform);
        ui.freeTotalInfo = Label("FreeTotal", ui.result.transform);
        ui.traillerBonue = Label("TrailerBonus", ui.result.transform);
        ui.traillerTotalInfo = Label("TrailerTotal", ui.result.transform);
        Make("Fuel", null).AddComponent<OilUseCheck>();
        rule.finalPoint = Hidden(Make("FinalPoint", null, typeof(Collider)));
        // FinalPoint starts hidden. When the user's car enters it, CarTrigger posts ParkComplete
        // and then MissionComplete, in that order, and ignores any other collider.
        rule.finalPoint.AddComponent<CarTrigger>().notifications = new[] { "ParkComplete", "MissionComplete" };
        // Each UnityEvent is created before listeners are added to it; the ChangeTrailer panel is
        // hidden through UITween.HideTween by its object name.
        rule.changeAction = new UnityEvent();
        rule.changeAction.AddListener(ui.ShowChangetrailer);
        rule.noWatchAction = new UnityEvent();
        rule.noWatchAction.AddListener(() => UITween.HideTween("ChangeTrailer"));
        rule.unloadTraillerAction = new UnityEvent();
        rule.unloadTraillerAction.AddListener(() => ui.ToggleUnLoader(true));
    }

    /// <summary>
    /// Builds a hidden object with a child label named after it plus "Text", returns that label
    /// through out and returns the GetRewardAnim added to the object.
    /// </summary>
    static GetRewardAnim RewardAnim(string name, Transform parent, out Text text)
    {
        GameObject anim = Hidden(Ui(name, parent));
        text = Label(name + "Text", anim.transform);
        return anim.AddComponent<GetRewardAnim>();
    }

    /// <summary>
    /// A car prefab named by its key, with physics, controller and camera components on the root.
    /// </summary>
    static GameObject Bus(string key)
    {
        GameObject bus = Make(key, null, typeof(Rigidbody), typeof(Collider), typeof(RCCCarControllerV2), typeof(OverrideLanvozaCamera));
        BusObjects objects = bus.AddComponent<BusObjects>();
        objects.outsideBusObject = Make("Outside", bus.transform);
        // The outside object starts active and the inside object hidden.
        objects.insideBusObject = Hidden(Make("Inside", bus.transform));
        Make("All Audio Sources", bus.transform);
        // BodyManager checks for a collider on an object named exactly "ParkCube", so renaming
        // this child stops factory bodies from being chosen.
        Make("ParkCube", bus.transform, typeof(Collider));
        CarMachineCtrl machine = bus.AddComponent<CarMachineCtrl>();
        machine.ControlObject = Make("ControlRoot", bus.transform);
        machine.radioui = Hidden(Make("Radio", bus.transform)).AddComponent<RadioUI>();
        return bus;
    }

    /// <summary>
    /// Places a collider at a world position with a CarTrigger carrying the given notifications,
    /// and returns it so callers can add onCarEnter listeners.
    /// </summary>
    static CarTrigger Trigger(string name, Transform parent, Vector3 position, params string[] notifications)
    {
        CarTrigger trigger = Make(name, parent, typeof(Collider)).AddComponent<CarTrigger>();
        trigger.transform.position = position;
        trigger.notifications = notifications;
        return trigger;
    }

    /// <summary>
    /// Every level kind gets both: RoadEdge at x = 20 posts "OutSide", and DeadlyPlace at x = -20
    /// posts nothing and only calls CarDead.
    /// </summary>
    static void RoadSides(Transform level)
    {
        Trigger("RoadEdge", level, new Vector3(20, 0, 0), "OutSide");
        // The lambda reads CarParkGameRule.single when the car enters, not when the level is
        // built, so the rule only needs to exist by then.
        Trigger("DeadlyPlace", level, new Vector3(-20, 0, 0)).onCarEnter.AddListener(() => CarParkGameRule.single.CarDead());
    }

    /// <summary>
    /// Level n holds n mission points 40 units apart along z. For n = 3 they sit at z = 40, 80 and
    /// 120, each with a walk point at x = 3, a door at x = 1, and two dancers at x = 4 and 5, two
    /// units further along z.
    /// </summary>
    static GameObject Level(int n)
    {
        Transform level = Make("Level" + n, null).transform;
        for (int m = 1; m <= n; m++)
        {
            Vector3 at = new Vector3(0, 0, 40 * m);
            GameObject point = Make("MissionPoint" + m, level, typeof(Collider));
            point.tag = "MissionPoint";
            point.transform.position = at;
            MissionPoint mission = point.AddComponent<MissionPoint>();
            mission.doorPoints = new[] { Make("WalkPoint" + m, point.transform).transform, Make("Door" + m, point.transform).transform };
            mission.doorPoints[0].position = at + new Vector3(3, 0, 0);
            mission.doorPoints[1].position = at + new Vector3(1, 0, 0);
            mission.people = new DancePeople[2];
            for (int p = 0; p < 2; p++)
            {
                mission.people[p] = Make("People" + m + "_" + (p + 1), point.transform, typeof(Animator)).AddComponent<DancePeople>();
                mission.people[p].transform.position = at + new Vector3(4 + p, 0, 2);
            }
        }
        RoadSides(level);
        // Each level also gets a Cargo trigger with two goods and a SignTrigger that carries
        // TriggerLog.
        GoodTriger cargo = Make("Cargo", level, typeof(Collider)).AddComponent<GoodTriger>();
        cargo.goods = new[] { Make("Good1", cargo.transform, typeof(Collider)), Make("Good2", cargo.transform, typeof(Collider)) };
        Make("SignTrigger", level, typeof(Collider), typeof(TriggerLog));
        return level.gameObject;
    }

    /// <summary>
    /// Reward nodes sit at z = 30, 60 and 90, each calling FreeModeGetRewardNode, and CheckPoint
    /// sits at z = 100.
    /// </summary>
    static GameObject FreeMode()
    {
        Transform level = Make("FreeMode", null).transform;
        for (int i = 1; i <= 3; i++)
            Trigger("RewardNode" + i, level, new Vector3(0, 0, 30 * i)).onCarEnter.AddListener(() => CarParkGameRule.single.FreeModeGetRewardNode());
        Trigger("CheckPoint", level, new Vector3(0, 0, 100)).onCarEnter.AddListener(() => CarParkGameRule.single.OnFreeModeCheckPointEnter());
        RoadSides(level);
        Make("ColorDoor", level, typeof(Renderer), typeof(ColorDoor));
        return level.gameObject;
    }

    /// <summary>
    /// XMode and XMode2 share this layout and differ only in the root's name.
    /// </summary>
    static GameObject XMode(string name)
    {
        Transform level = Make(name, null, typeof(XModeManager)).transform;
        FactoryPoint point = Make("Factory1", level).AddComponent<FactoryPoint>();
        point.transform.position = new Vector3(0, 0, 50);
        // Positions set after parenting are world positions, so the start point is at z = 30, in
        // front of the factory at z = 50.
        point.initialPoint = Make("StartPoint", point.transform, typeof(MiniMapPoint));
        point.initialPoint.transform.position = new Vector3(0, 0, 30);
        point.camera = Make("FactoryCamera", point.transform, typeof(Camera));
        point.camera.transform.position = new Vector3(0, 15, 40);
        point.camera.transform.eulerAngles = new Vector3(45, 0, 0);
        point.spriteArrow = Make("Arrow", point.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // loader lists all three bodies, and hasUseLoader starts empty.
        point.loader = new List<BodyManager>();
        point.hasUseLoader = new List<BodyManager>();
        for (int i = 1; i <= 3; i++)
        {
            BodyManager body = Make("Body" + i, point.transform, typeof(Collider)).AddComponent<BodyManager>();
            // Bodies sit at x = -10, 0 and 10 (10 * i - 20 for i = 1 to 3) at z = 60, and each
            // trailer is moved onto its body's position.
            body.transform.position = new Vector3(10 * i - 20, 0, 60);
            body.trailer = Make("Trailer" + i, body.transform).AddComponent<Trailer>();
            body.trailer.transform.position = body.transform.position;
            body.spriteRender = Make("Sprite" + i, body.transform, typeof(SpriteRenderer));
            body.text = Make("Reward" + i, body.transform, typeof(Text)).GetComponent<Text>();
            body.text.gameObject.AddComponent<TextFaceCamera>();
            point.loader.Add(body);
        }
        // The enter and exit triggers point at each other and at the same factory point; only the
        // enter trigger sets isEnterTrigger.
        TriggerCouple enter = Make("EnterTrigger", point.transform, typeof(Collider)).AddComponent<TriggerCouple>();
        TriggerCouple exit = Make("ExitTrigger", point.transform, typeof(Collider)).AddComponent<TriggerCouple>();
        enter.isEnterTrigger = true;
        enter.otherTrigger = exit;
        exit.otherTrigger = enter;
        enter.belongPoint = exit.belongPoint = point;
        Make("ColorDoor", point.transform, typeof(Renderer), typeof(ColorDoor));
        Make("FactorySign", point.transform, typeof(Text), typeof(TextFaceCamera)).GetComponent<TextFaceCamera>().isFactToMainCamera = true;
        // GoldNode at z = 10 calls the same reward listener as the free-mode reward nodes.
        Trigger("GoldNode", level, new Vector3(0, 0, 10)).onCarEnter.AddListener(() => CarParkGameRule.single.FreeModeGetRewardNode());
        RoadSides(level);
        return level.gameObject;
    }

    /// <summary>
    /// A root-level dialog with its buy key and separate masks for the game and garage scenes.
    /// Host's sdkOnly list blocks taps on RemoveAdPanel.GetReward and CloseAd.
    /// </summary>
    static GameObject RemoveAdDialog()
    {
        RemoveAdPanel panel = Ui("RemoveAdDialog", null).AddComponent<RemoveAdPanel>();
        panel.buyKey = "remove_ads";
        panel.maskInGame = Ui("MaskInGame", panel.transform, typeof(Image));
        panel.maskInGarage = Ui("MaskInGarage", panel.transform, typeof(Image));
        Ui("BuyButton", panel.transform, typeof(Button));
        Ui("CloseButton", panel.transform, typeof(Button));
        return panel.gameObject;
    }
}
