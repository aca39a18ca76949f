using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The MainMenu scene: the loaders, the screen manager with its screens, the overlays and the reward's x2 effect pool.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        global::Build.Add<SettingsLoader>("SettingsLoader", null);
        global::Build.Add<ProfileLoader>("ProfileLoader", null);
        global::Build.Add<SpellLoader>("SpellLoader", null);
        global::Build.Add<PrivevioServices>("PrivevioServices", null);

        Transform canvas = global::Build.Go("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        ScreenMgrMenu mgr = global::Build.Add<ScreenMgrMenu>("ScreenMgrMenu", null);
        global::Build.Set(mgr,
            "ScrTitle", Title(canvas),
            "ScrAreYouSure", Screen<ScreenMenuAreYouSure>("ScrAreYouSure", canvas, true, false, "Are you sure you want to quit?"),
            "overlays", Overlays(canvas, mgr));
        MenuMapScenePart.Add(mgr, canvas);
        MenuShopScenePart.Add(mgr, canvas);
        MenuStoryScenePart.Add(mgr, canvas);
        GameObject prefabs = global::Build.Go("Prefabs", null);
        prefabs.SetActive(false);
        FxGuiX2 x2 = global::Build.Go("FxGuiX2", prefabs.transform, typeof(RectTransform)).AddComponent<FxGuiX2>();
        global::Build.Add<FxGuiMetaMgr>("FxGuiMetaMgr", null, "x2", global::Build.Set(x2, "duration", 0.5f));
    }

    /// <summary>
    /// A menu screen, closed until pushed, in a window whose buttons raise its events.
    /// </summary>
    public static T Screen<T>(string name, Transform canvas, bool showBack = true, bool showCoins = true, string title = null) where T : ScreenMenuBase
    {
        GameObject go = global::Build.Go(name, canvas, typeof(RectTransform));
        Window window = global::Build.Add<Window>("Window", go.transform,
            "buttonBack", global::Build.Button("Back", go.transform),
            "buttonNext", global::Build.Button("Next", go.transform),
            "buttonRestart", global::Build.Button("Restart", go.transform));
        if (title != null)
        {
            global::Build.Label("Title", go.transform, title);
        }
        go.SetActive(false);
        return global::Build.Set(go.AddComponent<T>(), "WindowRef", window, "CanvasRef", canvas.GetComponent<Canvas>(), "showBack", showBack, "showCoins", showCoins);
    }

    private static ScreenTitle Title(Transform canvas)
    {
        ScreenTitle title = Screen<ScreenTitle>("ScrTitle", canvas, false, false);
        RuntimeAnimatorController fx = new RuntimeAnimatorController();
        fx.states.Add(new AnimatorStateData { name = "fx", length = 1f });
        Animator anim = title.gameObject.AddComponent<Animator>();
        anim.runtimeAnimatorController = fx;
        GameObject tap = global::Build.Go("TapToPlay", title.transform);
        global::Build.Label("Label", tap.transform, "Tap to play");
        global::Build.Button("Tap", title.transform, title.OpenSelect);
        return global::Build.Set(title, "AnimRef", anim, "TaptoPlay", tap);
    }

    private static MenuOverlays Overlays(Transform canvas, ScreenMgrMenu mgr)
    {
        Transform root = global::Build.Go("Overlays", canvas, typeof(RectTransform)).transform;
        GameObject gold = global::Build.Go("Gold", root);
        global::Build.Label("Label", gold.transform);
        GameObject notify = global::Build.Go("Notify", root);
        GameObject stars = global::Build.Go("Stars", root);
        global::Build.Set(stars.AddComponent<StarsOverlay>(), "labelStars", global::Build.Label("Label", stars.transform));
        stars.SetActive(false);
        Button shop = global::Build.Button("Shop", root, () => mgr.Push(mgr.ScrShop));
        Button defense = global::Build.Button("Defense", root, () => mgr.Push(mgr.ScrDefense));
        return global::Build.Set(global::Build.Add<MenuOverlays>("MenuOverlays", canvas),
            "overlaysParent", root.gameObject,
            "buttonBack", global::Build.Button("Back", root, mgr.BackClicked),
            "gold", gold,
            "buttonShop", shop,
            "lockShop", global::Build.Go("Lock", shop.transform),
            "buttonDefense", defense,
            "lockDefense", global::Build.Go("Lock", defense.transform),
            "buttonSettings", global::Build.Button("Settings", root, mgr.Settings_OnClicked),
            "buttonComic", global::Build.Button("Comic", root, () => PrivevioLoader.LoadScene(Scenes.Comic)),
            "debugGarvavio", global::Build.Button("Debug", root, () => mgr.Push(mgr.ScrDebug)).gameObject,
            "buttonNotify", global::Build.Set(notify.AddComponent<UiButtonCollectNotification>(), "BadgeRef", global::Build.Go("Badge", notify.transform)),
            "stars", stars.GetComponent<StarsOverlay>());
    }
}
