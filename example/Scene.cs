/*
 * Builds in code the scene and prefabs that the game's scripts expect. Prefabs are registered
 * first under their Resources paths. Then come the root objects for the camera, the managers, both
 * sides' slots and the UI, each holding child nodes and controllers whose public fields point at
 * one another. Root creates every root inactive, so no script on a scene object starts while
 * fields are still being filled; the final loop in Build switches the roots on in the order they
 * were made. FreshStatics and the clearing of Roots at the top let a second Build start from
 * nothing, and Commands.Find resolves paths by walking Roots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// What the Unity editor's scene and prefabs hold for the game's scripts: one object per controller
/// with its public fields wired, the child names the scripts look up, the slot groups at the
/// Constants paths, each button bound to its handler, and the prefabs registered at their Resources
/// paths (blank sprites, no art). The roots wake only once all is wired; nothing runs until the
/// first frame, when InitiallizingController.Start begins the game.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Number of player slots; the layout loop lays them out as two rows of five, column i % 5 and
    /// row i / 5.
    /// </summary>
    public const int SLOT_CNT = 10;

    // The scene's root objects, in order (inactive ones included).
    public static readonly List<GameObject> Roots = new List<GameObject>();

    /// <summary>
    /// Order matters here: prefabs are registered before the scene objects that reference them (the
    /// arrow and bolt before the character prefabs, the item prefabs before the grids that take
    /// them as gridItem), and each controller's fields are set before the roots are switched on.
    /// </summary>
    public static void Build()
    {
        // The engine, the root list and the game's singletons are reset before anything is made,
        // so a repeated Build (as in tests) never leaves earlier roots in Roots, which
        // Commands.Find searches first.
        Engine.Reset();
        Roots.Clear();
        FreshStatics();

        // ---- prefabs (registered before their scripts are added, so none of them wakes)
        Register("Prefabs/Agent").AddComponent<NavMeshAgent>();
        // Register names the object after the last path segment, so this prefab object is called
        // "selected".
        Register("Prefabs/ui/selected").AddComponent<SpriteRenderer>().sprite = Blank("selected");
        // Each effect prefab holds only a ParticleSystem and a Renderer; its object name is the
        // effect name, e.g. "meteo".
        foreach (string effect in new[] { "new_character", "theif_teleport", "meteo", "ShFX_Smoke Puff Ground M" })
        {
            GameObject fx = Register(Constants.FILE_PATH_2D_EFFECTS_PREFAB + effect);
            fx.AddComponent<ParticleSystem>();
            fx.AddComponent<Renderer>();
        }
        // The arrow prefab is handed to every character prefab's CActionController below, so it
        // has to exist before the character loop.
        GameObject arrow = Register(Constants.FILE_PATH_2D_EFFECTS_PREFAB + "arrow");
        arrow.AddComponent<SpriteRenderer>().sprite = Blank("arrow");
        arrow.AddComponent<ArrowController>();
        arrow.AddComponent<ProjectileAttack>();
        // The bolt prefab becomes each character's ChainLightning.PrefabLightning.
        GameObject bolt = Register(Constants.FILE_PATH_2D_EFFECTS_PREFAB + "lightning");
        bolt.AddComponent<Lightning>();

        // One prefab per distinct cActionPrefab name found in the data files; if the files name
        // none, no character prefab is registered.
        foreach (string prefab in CharacterPrefabNames())
        {
            GameObject c = Register(Constants.FILE_PATH_2D_C_PREFAB + prefab);
            Node("Character", c).AddComponent<SpriteRenderer>().sprite = Blank(prefab);
            // The HP bar sits 0.3 above the character along z, which the downward-looking camera
            // shows as screen y.
            GameObject hpBar = Node("HPBar", c, 0f, 0f, 0.3f);
            hpBar.AddComponent<SpriteRenderer>().sprite = Blank("hp_bg");
            Node("bg_inner", hpBar).AddComponent<SpriteRenderer>().sprite = Blank("hp_inner");
            // The same AttackSpot transform is the arrow origin (mAttackSpot) and the lightning
            // start (TrStart), so arrows and bolts leave from one point.
            Transform attackSpot = Node("AttackSpot", c, 0f, 0f, 0.1f).transform;
            CActionController cac = c.AddComponent<CActionController>();
            cac.mArrowPrefab = arrow;
            cac.mAttackSpot = attackSpot;
            c.AddComponent<Animator>();
            // A 0.5 cube, the same as Blank's default sprite size, gives the character a collider.
            c.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            ChainLightning chain = c.AddComponent<ChainLightning>();
            chain.PrefabLightning = bolt;
            chain.TrStart = attackSpot;
            chain.initialColor = ChainLightning.SelectColor.Spark;
            chain.MaxTimeLifeLightning = 0.5f;
        }

        // The digit prefab's SpriteNumber holds ten blank sprites named "0" to "9" at size 0.1, so
        // index i is the sprite named i.
        GameObject digit = Register("Prefabs/ui/SpriteNumber");
        digit.AddComponent<SpriteRenderer>();
        digit.AddComponent<SpriteNumber>().numbers = Enumerable.Range(0, 10).Select(i => Blank(i.ToString(), 0.1f)).ToArray();
        // The level renderer starts with an empty digit list and makes its digits from the digit
        // prefab.
        NumberRenderer levelRenderer = Register(Constants.FILE_PATH_2D_UI_PREFAB + "LevelRenderer").AddComponent<NumberRenderer>();
        levelRenderer.numbers = new List<SpriteNumber>();
        levelRenderer.genaricNumber = digit;

        GameObject captureItem = Register("Prefabs/ui/capture_item");
        Sprite(captureItem, "ICON_CHARACTER");
        UILabel captureTime = Label(captureItem, "TXT_TIME");
        UIButton releaseButton = Button(captureItem, "btn_release");
        // The timer on btn_capture is given the prefab's own TXT_TIME label and btn_release
        // button, so every instance of the prefab drives its own siblings.
        ButtonTimerController hireTimer = Button(captureItem, "btn_capture").gameObject.AddComponent<ButtonTimerController>();
        hireTimer.label_time = captureTime;
        hireTimer.btn_release = releaseButton;
        // The "_none" item prefabs carry only a sprite, with no button or labels.
        GameObject captureNone = Register("Prefabs/ui/capture_item_none");
        captureNone.AddComponent<UISprite>();

        GameObject equipmentItem = Register("Prefabs/ui/equipment_item");
        equipmentItem.AddComponent<UISprite>();
        equipmentItem.AddComponent<UIButton>();
        Label(equipmentItem, "CNT");
        GameObject equipmentNone = Register("Prefabs/ui/equipment_item_none");
        equipmentNone.AddComponent<UISprite>();

        GameObject psItem = Register("Prefabs/ui/ps_item");
        psItem.AddComponent<UISprite>();
        psItem.AddComponent<UIButton>();
        Sprite(psItem, "ICON_PS");
        Label(psItem, "TXT_LEVEL");

        GameObject rewardItem = Register("Prefabs/ui/reward_item");
        Sprite(rewardItem, "ICON_ITEM");

        GameObject inventoryItem = Register("Prefabs/ui/inventory_item");
        inventoryItem.AddComponent<UISprite>();
        Label(inventoryItem, "CNT");

        GameObject compensationItem = Register("Prefabs/ui/compensation_item");
        compensationItem.AddComponent<UISprite>();
        Label(compensationItem, "CNT");

        GameObject statusItem = Register("Prefabs/ui/status_item");
        Sprite(statusItem, "ICON_CHARACTER");
        Label(statusItem, "TXT_LEVEL");
        // The Mix_Add_Button comes from Button with no target, so it has no click handler here.
        Button(statusItem, "Mix_Add_Button");

        GameObject characterItem = Register("Prefabs/ui/character_item");
        characterItem.AddComponent<UISprite>();
        characterItem.AddComponent<UIButton>();

        // ---- camera (looks straight down: screen x -> world x, screen y -> world z)
        GameObject mainCamera = Root("Main Camera", 0f, 10f, 0f);
        // A pitch of exactly 90 degrees is what Commands.ScreenPoint tests for to map world z to
        // screen y; any other angle makes a press use world y instead.
        mainCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        mainCamera.AddComponent<Camera>();
        // This controller is kept for the UI scrollbar's ScrollbarController further down.
        CameraController cameraController = mainCamera.AddComponent<CameraController>();

        // ---- managers
        GameObject managers = Root("Managers");
        // Each manager is a child named after its type under the Managers root; GameManager is
        // kept for ReincarnationController.
        GameManager gameManager = Add<GameManager>(managers, "GameManager");
        Add<LoginManager>(managers, "LoginManager");
        Add<MatchController>(managers, "MatchController");
        Add<StatController>(managers, "StatController");
        Add<PSkillFactory>(managers, "PSkillFactory");
        Add<SkillFactory>(managers, "SkillFactory");
        // UserTouchController's slot and status-detail fields are filled once those objects are
        // built below.
        UserTouchController userTouch = Add<UserTouchController>(managers, "UserTouchController");
        JsonHelper jsonHelper = Add<JsonHelper>(managers, "JsonHelper");
        GameObject lineTest = Node("LineRenderTest", managers);
        lineTest.AddComponent<LineRenderer>();
        lineTest.AddComponent<LineRenderTest>();

        // ---- the player's slots: Slots2D/pos_i (fighter, background, add button), Slots3D/pos_i (agent)
        GameObject slots2D = Root(Constants.PATH_2D_C_SLOT.TrimEnd('/'));
        GameObject slots3D = Root(Constants.PATH_3D_C_SLOT.TrimEnd('/'));
        // CSlotController and its CharacterAddController live on the same Slots2D object.
        CSlotController cSlot = slots2D.AddComponent<CSlotController>();
        cSlot.characterAddController = slots2D.AddComponent<CharacterAddController>();
        cSlot.hpBar = Blank("hp_inner");
        // These four arrays are sized SLOT_CNT and filled index by index in the loop below.
        cSlot.spawn2DPoint = new GameObject[SLOT_CNT];
        cSlot.spawn3DPoint = new GameObject[SLOT_CNT];
        cSlot.slotPosBackgroundList = new GameObject[SLOT_CNT];
        cSlot.slotPosAddButtonList = new GameObject[SLOT_CNT];
        for (int i = 0; i < SLOT_CNT; i++)
        {
            // Integer division picks the row: for i = 7, x = -1.2 + 0.6 * 2 = 0.0 and z = 0.25 -
            // 0.5 * 1 = -0.25; row 0 runs from x -1.2 to 1.2 at z 0.25.
            float x = -1.2f + 0.6f * (i % 5), z = 0.25f - 0.5f * (i / 5);
            GameObject pos = Node("pos_" + i, slots2D, x, 0f, z);
            cSlot.spawn2DPoint[i] = pos;
            // The 3D slot has the same name and position as its 2D twin, under Slots3D.
            cSlot.spawn3DPoint[i] = Node("pos_" + i, slots3D, x, 0f, z);
            // The background and the add button start inactive; only the slot controller shows
            // them.
            GameObject background = Node("background_" + i, pos, active: false);
            background.AddComponent<SpriteRenderer>().sprite = Blank("slot_bg");
            cSlot.slotPosBackgroundList[i] = background;
            GameObject addButton = Node("btn_add", pos, active: false);
            Sprite plus = Blank("slot_add");
            addButton.AddComponent<SpriteRenderer>().sprite = plus;
            // The renderer and the ClickController hold the same Sprite instance as the unpressed
            // look.
            addButton.AddComponent<ClickController>().originalSprite = plus;
            addButton.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.4f);
        }
        cSlot.heroSpawn2DPoint = Node("pos_hero", slots2D, -2f, 0f, 0f);
        cSlot.heroSpawn3DPoint = Node("pos_hero", slots3D, -2f, 0f, 0f);
        // A second pass looks the add buttons up by name, so every pos_i must keep a child named
        // btn_add; if it is renamed, Find returns null and .gameObject throws.
        for (int i = 0; i < SLOT_CNT; i++) cSlot.slotPosAddButtonList[i] = cSlot.spawn2DPoint[i].transform.Find("btn_add").gameObject;
        // The empty area over the slots: a tap opens status mode.
        GameObject empty = Node("empty", slots2D);
        Node("background", empty).AddComponent<SpriteRenderer>().sprite = Blank("empty_bg");
        empty.AddComponent<BoxCollider>().size = new Vector3(3f, 1f, 1f);
        EmptyController emptyController = empty.AddComponent<EmptyController>();
        emptyController.spriteRenderer = empty.AddComponent<SpriteRenderer>();
        // The original look and the current sprite share one blank sprite; the clicked look is a
        // separate one.
        emptyController.originalSprite = emptyController.spriteRenderer.sprite = Blank("empty");
        emptyController.clickedSprite = Blank("empty_clicked");
        cSlot.slotPosEmpty = empty;

        // ---- the other side's slots: MSlots2D/pos_i, MSlots3D/pos_i
        GameObject mSlots2D = Root("MSlots2D");
        GameObject mSlots3D = Root("MSlots3D");
        MatchSlotController mSlot = mSlots2D.AddComponent<MatchSlotController>();
        mSlot.spawn2DPoint = new GameObject[Constants.MAX_MONSTER_SLOT_COUNT];
        mSlot.spawn3DPoint = new GameObject[Constants.MAX_MONSTER_SLOT_COUNT];
        for (int i = 0; i < Constants.MAX_MONSTER_SLOT_COUNT; i++)
        {
            float x = 2.4f + 0.6f * (i % 5), z = 0.25f - 0.5f * (i / 5);
            mSlot.spawn2DPoint[i] = Node("pos_" + i, mSlots2D, x, 0f, z);
            mSlot.spawn3DPoint[i] = Node("pos_" + i, mSlots3D, x, 0f, z);
        }

        // ---- UI (screen pixels, 960 x 640; the UI camera maps the screen as is)
        GameObject ui = Root("UI");
        // The UI root carries both a Camera and NGUI's UICamera; its children are placed in screen
        // pixels.
        ui.AddComponent<Camera>();
        ui.AddComponent<UICamera>();
        // Behind every popup, so a touch outside one lands on something.
        Node("Background", ui, 480f, 320f).AddComponent<BoxCollider>().size = new Vector3(960f, 640f, 1f);

        GameObject economy = Node("Economy", ui);
        EconomyController economyController = economy.AddComponent<EconomyController>();
        economyController.economy_UI = economy;
        economyController.label_nowCoin = Label(economy, "label_nowCoin");
        economyController.label_toSetCoin = Label(economy, "label_toSetCoin");
        economyController.label_nowCristal = Label(economy, "label_nowCristal");
        economyController.label_toSetCristal = Label(economy, "label_toSetCristal");

        // The challenge list starts hidden, and its controller sits under Managers rather than
        // under the UI.
        GameObject challenge = Node("ChallengeList", ui, active: false);
        Add<ChallengeController>(managers, "ChallengeController").challengeListUI = challenge;

        // Info popups: the selected target (with the capture button) and capture news.
        PopInfoController selectedInfo = PopInfo(ui, "PopInfo_Selected");
        PopInfoController captureInfo = PopInfo(ui, "PopInfo_Capture");

        GameObject statusDetail = Node("StatusDetail", ui);
        CStatusDetailController cStatusDetail = statusDetail.AddComponent<CStatusDetailController>();
        // The detail panel starts hidden; its close button calls setActiveStatusMode(false), with
        // false passed as a bool parameter through Bind.
        GameObject statusPanel = Node("Panel", statusDetail, active: false);
        cStatusDetail.statusDetailUI = statusPanel;
        cStatusDetail.sprite_character_icon = Sprite(statusPanel, "icon_character");
        cStatusDetail.label_name = Label(statusPanel, "label_name");
        cStatusDetail.label_level = Label(statusPanel, "label_level");
        cStatusDetail.label_hp = Label(statusPanel, "label_hp");
        cStatusDetail.label_attack = Label(statusPanel, "label_attack");
        Button(statusPanel, "btn_close", cStatusDetail, "setActiveStatusMode", false);
        // The slot controller and the touch controller both reach the same status-detail
        // controller.
        cSlot.slotCDetailController = cStatusDetail;
        userTouch.cSlotController = cSlot;
        userTouch.cSlotDetailController = cStatusDetail;

        GameObject inventory = Node("Inventory", ui);
        CInventoryController cInventory = inventory.AddComponent<CInventoryController>();
        // The grid lives under the scroll view, and the scroll bar controller is given that same
        // scroll view.
        cInventory.inventory_scrollView = Node("ScrollView", inventory).AddComponent<UIScrollView>();
        cInventory.inventory_grid = Add<UIGrid>(cInventory.inventory_scrollView.gameObject, "Grid");
        cInventory.gridItem = inventoryItem;
        InventoryScrollBarController inventoryScroll = Add<InventoryScrollBarController>(inventory, "ScrollBar");
        inventoryScroll.scrollBar_obj = inventoryScroll.gameObject;
        inventoryScroll.scrollbar = inventoryScroll.gameObject.AddComponent<UIScrollBar>();
        inventoryScroll.inventoryScrollView = cInventory.inventory_scrollView;

        // The mix screen with its character status list.
        GameObject mix = Node("Mix", ui);
        CMixController cMix = mix.AddComponent<CMixController>();
        // The mix and status controllers refer to each other, and the status list builds from the
        // status_item prefab.
        CStatusController cStatus = Add<CStatusController>(mix, "Status");
        cStatus.cStatus_grid = Add<UIGrid>(cStatus.gameObject, "Grid");
        cStatus.statusItem = statusItem;
        cStatus.cMixController = cMix;
        cMix.cStatusController = cStatus;
        cMix.mixSlotIcons = new[] { Sprite(mix, "slot_0"), Sprite(mix, "slot_1") };
        cMix.frontCharacters = Node("FrontCharacters", mix);
        // The mix button is kept so that its UISprite can be listed among the tutorial's
        // highlighted sprites.
        UIButton mixButton = Button(mix, "MixButton", cMix, "mixCharactersInList");
        jsonHelper.cStatusController = cStatus;
        jsonHelper.popInfoController = selectedInfo;

        // The menu bar: hero status, capture menu, tabs.
        GameObject menu = Node("Menu", ui);
        MenuController menuController = menu.AddComponent<MenuController>();
        menuController.animator = menu.AddComponent<Animator>();
        GameObject tabs = Node("Tabs", menu);
        TabController tabController = tabs.AddComponent<TabController>();
        // Each tab shows its screen; the inventory's controller stays active (rewards find it as a singleton).
        UIToggle mixTab = Toggle(tabs, "tab_mix", mix);
        tabController.toggle_list = new List<UIToggle> { mixTab, Toggle(tabs, "tab_inventory", cInventory.inventory_scrollView.gameObject) };
        tabController.toCloseObj = new List<GameObject> { mix, inventory };
        // The Tabs object itself acts as a button whose click calls closeAll with no arguments.
        Bind(tabs.AddComponent<UIButton>(), tabController, "closeAll");

        GameObject hero = Node("HeroStatus", ui);
        HeroStatusDetailController heroStatus = hero.AddComponent<HeroStatusDetailController>();
        heroStatus.hero_Menu_UI = menu;
        // The hero button lives under Menu, but its click calls showHeroDetail on the controller
        // under HeroStatus.
        Button(menu, "btn_hero", heroStatus, "showHeroDetail");
        GameObject heroWindow = Node("Window", hero);
        heroStatus.hero_Status_Detail_Info_UI = heroWindow;
        heroStatus.sprite_character_icon = Sprite(heroWindow, "icon_character");
        heroStatus.sprite_bg_ground = Sprite(heroWindow, "bg_ground");
        heroStatus.label_hp = Label(heroWindow, "label_hp");
        heroStatus.label_attack = Label(heroWindow, "label_attack");
        heroStatus.label_deffence = Label(heroWindow, "label_deffence");
        heroStatus.label_name = Label(heroWindow, "label_name");
        heroStatus.label_level = Label(heroWindow, "label_level");
        heroStatus.label_grade = Label(heroWindow, "label_grade");
        heroStatus.label_exp = Label(heroWindow, "label_exp");
        heroStatus.slider_exp = Add<UISlider>(heroWindow, "slider_exp");
        heroStatus.sprite_reinforce_icon = Sprite(heroWindow, "icon_reinforce");
        heroStatus.label_cost = Label(heroWindow, "label_cost");
        heroStatus.label_skill_point = Label(heroWindow, "label_skill_point");
        // In CInventoryController.MENU order: weapon, armor, accessory.
        heroStatus.equipmentButtonGroup = new[] { "btn_weapon", "btn_armor", "btn_accessory" }.Select(n =>
        {
            // Each equipment button gets ITEM_ICON and PLUS_ICON children; ToArray runs the Select
            // here, so the three buttons are made once, in this order.
            UIButton b = Button(heroWindow, n);
            Sprite(b.gameObject, "ITEM_ICON");
            Sprite(b.gameObject, "PLUS_ICON");
            return b;
        }).ToArray();
        // These tabs have no screen, so they carry no onChange handler from Toggle.
        heroStatus.tabToggleList = new[] { Toggle(heroWindow, "tab_status"), Toggle(heroWindow, "tab_skill") };
        heroStatus.Tab_Ps_List = Node("Tab_Ps_List", heroWindow);
        heroStatus.ps_scrollView = Add<UIScrollView>(heroStatus.Tab_Ps_List, "ScrollView");
        heroStatus.ps_grid = Add<UIGrid>(heroStatus.ps_scrollView.gameObject, "Grid");
        heroStatus.gridItem = psItem;
        // The passive-skill detail page starts hidden; its level-up and back buttons call the hero
        // controller.
        heroStatus.Tab_Ps_Detail = Node("Tab_Ps_Detail", heroWindow, active: false);
        GameObject psGroup = Node("SpriteGroup", heroStatus.Tab_Ps_Detail);
        Sprite(psGroup, "ICON_PS");
        Label(psGroup, "TXT_PSLEVEL");
        Label(psGroup, "TXT_NAME");
        Label(psGroup, "TXT_CONTENT");
        Button(heroStatus.Tab_Ps_Detail, "btn_levelUp", heroStatus, "passiveSkillLevelUp");
        Button(heroStatus.Tab_Ps_Detail, "btn_back", heroStatus, "closePSDetail");
        Button(heroWindow, "btn_close", heroStatus, "closeHeroDetail");

        GameObject equipment = Node("Equipment", ui);
        EquipmentController equipmentController = equipment.AddComponent<EquipmentController>();
        // The popup and both of its detail panes start hidden; the Animator sits on the popup, not
        // on the Equipment object.
        GameObject equipmentPop = Node("Popup", equipment, active: false);
        equipmentController.equipmentPopObj = equipmentPop;
        equipmentController.animator = equipmentPop.AddComponent<Animator>();
        equipmentController.equipmentListObj = Node("List", equipmentPop);
        equipmentController.equipment_scrollView = Add<UIScrollView>(equipmentController.equipmentListObj, "ScrollView");
        equipmentController.equipment_grid = Add<UIGrid>(equipmentController.equipment_scrollView.gameObject, "Grid");
        equipmentController.gridItem = equipmentItem;
        equipmentController.gridItem_none = equipmentNone;
        GameObject equipmentDetail = Node("Detail", equipmentPop, active: false);
        equipmentController.equipmentDetailObj = equipmentDetail;
        equipmentController.icon_item = Sprite(equipmentDetail, "icon_item");
        equipmentController.label_item_info = Label(equipmentDetail, "label_item_info");
        // The equip and reinforce buttons have no handler here.
        equipmentController.btn_equip = Button(equipmentDetail, "btn_equip");
        equipmentController.btn_reinforce = Button(equipmentDetail, "btn_reinforce");
        Button(equipmentDetail, "btn_back", equipmentController, "setBefore");
        GameObject equipmentUsing = Node("DetailUsing", equipmentPop, active: false);
        equipmentController.equipmentDetailUsingObj = equipmentUsing;
        equipmentController.icon_item_using = Sprite(equipmentUsing, "icon_item_using");
        equipmentController.label_item_info_using = Label(equipmentUsing, "label_item_info_using");
        equipmentController.btn_reinforce_using = Button(equipmentUsing, "btn_reinforce_using");
        Button(equipmentPop, "btn_close", equipmentController, "closeWindow");

        GameObject rewards = Node("Rewards", ui);
        RewardsController rewardsController = rewards.AddComponent<RewardsController>();
        // The rewards window starts hidden; its two buttons call goNext and closeMatching.
        GameObject rewardsWindow = Node("Window", rewards, active: false);
        rewardsController.rewardsUI = rewardsWindow;
        rewardsController.rewards_scrollView = Add<UIScrollView>(rewardsWindow, "ScrollView");
        rewardsController.rewards_grid = Add<UIGrid>(rewardsController.rewards_scrollView.gameObject, "Grid");
        rewardsController.gridItem = rewardItem;
        GameObject userInfo = Node("UserInfo", rewardsWindow);
        userInfo.AddComponent<UISlider>();
        Sprite(userInfo, "ICON_CHARACTER");
        // The level label scales from 1 to 1.5 over 0.5 seconds when its tween plays.
        TweenScale levelTween = Label(userInfo, "TXT_LEVEL").gameObject.AddComponent<TweenScale>();
        levelTween.from = Vector3.one;
        levelTween.to = new Vector3(1.5f, 1.5f, 1.5f);
        levelTween.duration = 0.5f;
        rewardsController.userInfoUI = userInfo;
        rewardsController.label_coin = Label(rewardsWindow, "label_coin");
        rewardsController.label_crystal = Label(rewardsWindow, "label_crystal");
        Button(rewardsWindow, "btn_ok", rewardsController, "goNext");
        Button(rewardsWindow, "btn_continue", rewardsController, "closeMatching");

        GameObject capture = Node("Capture", ui);
        CaptureController captureController = capture.AddComponent<CaptureController>();
        captureController.capturedMonsterPopInfo = captureInfo;
        GameObject captureMenu = Node("Menu", capture, active: false);
        captureController.captureObj = captureMenu;
        captureController.capture_scrollView = Add<UIScrollView>(captureMenu, "ScrollView");
        captureController.capture_grid = Add<UIGrid>(captureController.capture_scrollView.gameObject, "Grid");
        captureController.gridItem = captureItem;
        captureController.gridItem_none = captureNone;
        // One method serves both buttons: the menu's btn_capture calls showMenu(true) and the
        // capture menu's btn_close calls showMenu(false).
        Button(captureMenu, "btn_close", captureController, "showMenu", false);
        Button(menu, "btn_capture", captureController, "showMenu", true);
        // Three objects named btn_capture exist (under Menu, under PopInfo_Selected and in the
        // capture_item prefab), so a Commands path has to name the parent, as in
        // UI/PopInfo_Selected/btn_capture.
        Button(selectedInfo.gameObject, "btn_capture", captureController, "captureMonster");

        GameObject userCharacter = Node("UserCharacter", ui);
        UserCharacterController userCharacterController = userCharacter.AddComponent<UserCharacterController>();
        userCharacterController.selectedCInfoPopup = selectedInfo;
        GameObject joystick = Node("Joystick", userCharacter);
        // This name has to match the "UserCharacter" that Commands passes to
        // UltimateJoystick.SetInput and Release; renaming one side stops the joystick command from
        // reaching this joystick.
        joystick.AddComponent<UltimateJoystick>().joystickName = "UserCharacter";
        userCharacterController.joystickView = joystick;

        // The hero list and its buy popup (slides in from above the screen).
        GameObject characterList = Node("CharacterList", ui);
        CharacterListController characterListController = characterList.AddComponent<CharacterListController>();
        characterListController.characterList_grid = Add<UIGrid>(characterList, "Grid");
        characterListController.listItem = characterItem;
        // At y 1000 the popup sits above the 640-pixel screen; its tween moves it to (480, 320),
        // the screen centre, over 0.3 seconds.
        GameObject popBuy = Node("Popup_Buy_Character", ui, 480f, 1000f);
        popBuy.AddComponent<UISprite>();
        popBuy.AddComponent<BoxCollider>().size = new Vector3(400f, 300f, 1f);
        TweenPosition popBuyTween = popBuy.AddComponent<TweenPosition>();
        popBuyTween.from = new Vector3(480f, 1000f, 0f);
        popBuyTween.to = new Vector3(480f, 320f, 0f);
        popBuyTween.duration = 0.3f;
        PopBuyCharacterController popBuyController = popBuy.AddComponent<PopBuyCharacterController>();
        Sprite(popBuy, "CHARACTER_ICON");
        Button(popBuy, "BuyCharacterButton");
        Label(popBuy, "COST");
        popBuyController.characterListController = characterListController;
        popBuyController.cMixController = cMix;
        // Every object here is on layer 0, Default.
        popBuyController.popupLayer = 1;
        characterListController.popBuyCharacterController = popBuyController;

        GameObject popNew = Node("PopNewCharacter", ui);
        PopNewCharacterController popNewController = popNew.AddComponent<PopNewCharacterController>();
        popNewController.window = Node("Window", popNew, active: false);
        // The new-character window starts hidden, and its Character child is what toBeParentObj
        // names.
        popNewController.toBeParentObj = Node("Character", popNewController.window);
        popNewController.cMixController = cMix;
        Button(popNewController.window, "btn_close", popNewController, "closePopup");

        // Tutorials: the new-user intro, the mix walkthrough and the help pages.
        GameObject tutorial = Node("Tutorial", ui);
        TutorialController tutorialController = tutorial.AddComponent<TutorialController>();
        tutorialController.popInfoController = selectedInfo;
        // Tutorial_0 starts hidden while Tutorial_1 starts active.
        tutorialController.tutorial_0 = Node("Tutorial_0", tutorial, active: false);
        Button(tutorialController.tutorial_0, "btn_skip", tutorialController, "skipTutorial");
        GameObject tutorial1 = Node("Tutorial_1", tutorial);
        tutorialController.tutorial_1 = tutorial1;
        TutorialClickController tutorialClick = tutorial1.AddComponent<TutorialClickController>();
        tutorialClick.pointerObj = Node("Pointer", tutorial1);
        UIButton clickTrigger = Button(tutorialClick.pointerObj, "clickTrigger", tutorialClick, "play");
        // The click trigger is a UIButton whose click calls play; it also gets a BoxCollider,
        // which is kept in the controller's field.
        tutorialClick.clickTrigger = clickTrigger.gameObject.AddComponent<BoxCollider>();
        tutorialClick.cMixController = cMix;
        tutorialClick.cStatusController = cStatus;
        tutorialClick.mixToggleBtn = mixTab;
        // The sprites of the mix tab and the mix button are the tutorial's list of button sprites.
        tutorialClick.btnSpriteList = new List<UISprite> { mixTab.GetComponent<UISprite>(), mixButton.GetComponent<UISprite>() };
        tutorialClick.nameOfTutorial = "HOW_TO_MIX";
        GameObject help = Node("Help", ui);
        TutorialPageController pages = help.AddComponent<TutorialPageController>();
        // Three pages, page_0 to page_2, all start active; ToList creates them once, here.
        pages.pageList = Enumerable.Range(0, 3).Select(i => Node("page_" + i, help)).ToList();
        pages.btn_next = Button(help, "btn_next", pages, "next");
        pages.btn_back = Button(help, "btn_back", pages, "back");

        GameObject reincarnation = Node("Reincarnation", ui);
        ReincarnationController reincarnationController = reincarnation.AddComponent<ReincarnationController>();
        reincarnationController.cInventoryController = cInventory;
        reincarnationController.gameManager = gameManager;
        // The reincarnation popup starts hidden, and its open button sits outside it, under
        // Reincarnation.
        reincarnationController.popupObj = Node("Popup", reincarnation, active: false);
        reincarnationController.m_scrollView = Add<UIScrollView>(reincarnationController.popupObj, "ScrollView");
        reincarnationController.m_grid = Add<UIGrid>(reincarnationController.m_scrollView.gameObject, "Grid");
        reincarnationController.m_gObjSampleItem = compensationItem;
        Button(reincarnation, "btn_open", reincarnationController, "openPopup");
        Button(reincarnationController.popupObj, "btn_ok", reincarnationController, "reincarnation");
        Button(reincarnationController.popupObj, "btn_close", reincarnationController, "closePopup");

        // Small parts the scripts drive by calls.
        GameObject popup = Node("Popup", ui);
        popup.AddComponent<Animator>();
        // The popup controller starts with an empty button list.
        popup.AddComponent<PopupController>().list_button = new List<UIButton>();
        ProgressBarController progressBar = Add<ProgressBarController>(ui, "ProgressBar");
        // The progress bar controller drives a UISlider on its own object.
        progressBar.progressBar = progressBar.gameObject.AddComponent<UISlider>();
        GameObject scrollbar = Node("Scrollbar", ui);
        scrollbar.AddComponent<UIScrollBar>();
        scrollbar.AddComponent<ScrollbarController>().cameraController = cameraController;

        // The cover that fades out once the game has loaded.
        GameObject fade = Node("FadeInOut", ui);
        // The cover is a UISprite coloured black.
        fade.AddComponent<UISprite>().color = Color.black;
        FadeInOut fadeInOut = fade.AddComponent<FadeInOut>();

        // The start, last in the scene.
        InitiallizingController init = Add<InitiallizingController>(managers, "InitiallizingController");
        init.cMixController = cMix;
        init.cInventoryController = cInventory;
        init.fadeInOut = fadeInOut;
        init.popBuyCharacterController = popBuyController;
        init.cStatusDetailController = cStatusDetail;
        init.characterListController = characterListController;

        // Seven roots wake in creation order: Main Camera, Managers, Slots2D, Slots3D, MSlots2D,
        // MSlots3D, UI. Children made with active false stay inactive.
        foreach (GameObject root in Roots) root.SetActive(true);
    }

    // A game as fresh as at program start (Unity reloads the scripts on play): the game's lazily
    // made single instances (CDao, IDao, MDao, SDao, PSDao, StageDao, TimerUtils, WWWHelper) go.
    public static void FreshStatics()
    {
        // This covers every type in the game's assembly that has a private static field named
        // instance, not only the listed ones. Open generic types are skipped because a field of a
        // type with unbound parameters cannot be set.
        foreach (Type type in typeof(CDao).Assembly.GetTypes())
        {
            FieldInfo instance = type.ContainsGenericParameters ? null : type.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
            if (instance != null) instance.SetValue(null, null);
        }
    }

    // Every cActionPrefab named in the data files.
    static IEnumerable<string> CharacterPrefabNames()
    {
        // This reads only the top level of the Resources folder. It is lazy, so the files are read
        // when the loop in Build enumerates it. The captured text is not trimmed, and a tag split
        // across lines does not match, because '.' does not cross newlines. Distinct keeps a name
        // used by several characters from being registered twice.
        return Directory.GetFiles(Application.dataPath + "/Resources", "*.xml")
            .SelectMany(file => Regex.Matches(File.ReadAllText(file), "<cActionPrefab>(.*?)</cActionPrefab>").Select(m => m.Groups[1].Value))
            .Distinct();
    }

    static GameObject Register(string path)
    {
        // The name is everything after the last '/'; a path without '/' keeps its whole text,
        // because LastIndexOf returns -1.
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Register(path, go);
        return go;
    }

    static GameObject Root(string name, float x = 0f, float y = 0f, float z = 0f)
    {
        // Roots are made inactive, which keeps every script below asleep until Build's last loop;
        // Roots records their order.
        GameObject go = Node(name, null, x, y, z, false);
        Roots.Add(go);
        return go;
    }

    // A child placed under its parent before any script is added to it.
    static GameObject Node(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the next line's position is taken relative to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // A node made active still stays inactive in the hierarchy while its root is off.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// This makes a new child named name with one component T and returns the component; its
    /// gameObject is the new node.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Add<UILabel>(parent, name);
    }

    static UISprite Sprite(GameObject parent, string name)
    {
        return Add<UISprite>(parent, name);
    }

    // A tab; a screen given starts hidden and shows while the tab is on.
    static UIToggle Toggle(GameObject parent, string name, GameObject screen = null)
    {
        // Every tab also gets a UISprite, as the tutorial reads one from the mix tab.
        UIToggle toggle = Add<UIToggle>(parent, name);
        toggle.gameObject.AddComponent<UISprite>();
        if (screen != null)
        {
            screen.SetActive(false);
            // The handler copies the toggle's value onto the screen, so the screen is shown
            // exactly while the tab is on.
            toggle.onChange.Add(new EventDelegate(() => screen.SetActive(toggle.value)));
        }
        return toggle;
    }

    // A sprite button; with a target, its click calls target.method(args) as the editor binds it.
    static UIButton Button(GameObject parent, string name, MonoBehaviour target = null, string method = null, params object[] args)
    {
        // The UISprite comes before the UIButton; without a target, method is ignored and the
        // button has no handler.
        GameObject go = Node(name, parent);
        go.AddComponent<UISprite>();
        UIButton button = go.AddComponent<UIButton>();
        if (target != null) Bind(button, target, method, args);
        return button;
    }

    static void Bind(UIButton button, MonoBehaviour target, string method, params object[] args)
    {
        // NGUI resolves the method on target by name.
        EventDelegate del = new EventDelegate(target, method);
        for (int i = 0; i < args.Length; i++)
            del.parameters[i] = new EventDelegate.Parameter { value = args[i], expectedType = args[i].GetType() };
        button.onClick.Add(del);
    }

    static PopInfoController PopInfo(GameObject parent, string name)
    {
        // Each info popup starts hidden, and its close button calls setActiveFalse on the popup's
        // own controller.
        GameObject go = Node(name, parent, active: false);
        PopInfoController pop = go.AddComponent<PopInfoController>();
        pop.sprite_icon = Sprite(go, "icon");
        pop.label_name = Label(go, "label_name");
        pop.label_message = Label(go, "label_message");
        Button(go, "btn_close", pop, "setActiveFalse");
        return pop;
    }

    static Sprite Blank(string name, float size = 0.5f)
    {
        // A textureless sprite with the given name and a square size-by-size bounds centred on the
        // origin: 0.5 by default, 0.1 for digits.
        return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(size, size, 0f)) };
    }
}
