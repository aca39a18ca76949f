using TMPro;
using UnityEngine;

/// <summary>
/// The MainMenu scene's story, tutorials and gold mines with their managers.
/// </summary>
public static class MenuStoryScenePart
{
    public static void Add(ScreenMgrMenu mgr, Transform canvas)
    {
        ScreenMenuStory story = MainMenuScene.Screen<ScreenMenuStory>("ScrStory", canvas, false, false);
        Transform s = story.transform;
        TextMeshProUGUI text = Build.Label("Text", s);
        Build.Set(story, "buttonRef", Build.Button("Page", s), "labelRef", text, "textRollerRef", text.gameObject.AddComponent<RollingTextFade>(),
            "dwarfRef", Build.Go("Dwarf", s), "mageFireRef", Build.Go("MageFire", s), "mageElectricRef", Build.Go("MageElectric", s), "mageIceRef", Build.Go("MageIce", s));

        ScreenMenuTutorial tutorial = MainMenuScene.Screen<ScreenMenuTutorial>("ScrTutorial", canvas, false, false);
        Transform t = tutorial.transform;
        Transform arrow = Build.Go("Arrow", t, typeof(RectTransform)).transform;
        Build.Set(tutorial, "TutorialRoot", Build.Go("Root", t, typeof(RectTransform)).transform, "SwipeRect", Build.Add<TutorialSwipeRect>("Swipe", t),
            "Label", Build.Label("Label", t), "LabelBottom", Build.Label("LabelBottom", t), "Arrow", Build.Set(arrow.gameObject.AddComponent<TweenPositionCurve>(), "Rect", arrow),
            "ShopArrowPos", Build.Go("ArrowPos", mgr.ShopOverlay.transform, typeof(RectTransform)).transform,
            "DefenseArrowPos", Build.Go("ArrowPos", mgr.DefenseOverlay.transform, typeof(RectTransform)).transform);
        Build.Button("Continue", t, tutorial.Continue);
        Build.Set(mgr, "ScrStory", story, "ScrTutorial", tutorial);

        UiButtonCollectGold[] mines = new UiButtonCollectGold[CollectGoldMgr.MineNum];
        for (int i = 0; i < mines.Length; i++)
        {
            Transform mine = Build.Go("Mine" + i, mgr.ScrLevelSelect.transform, typeof(RectTransform)).transform;
            mines[i] = Build.Set(mine.gameObject.AddComponent<UiButtonCollectGold>(), "Rect", mine, "ButtonRef", Build.Button("Button", mine), "LabelGold", Build.Label("Gold", mine));
        }
        Build.Add<CollectGoldMgr>("CollectGoldMgr", null, "MapDataRef", Resources.Load<MapData>("MapData"), "MineButtons", mines);
        StoryMgr storyMgr = Build.Add<StoryMgr>("StoryMgr", null, "storyboard", Resources.Load<StoryEntryBoard>("StoryEntryBoard"));
        Build.Add<TutorialMenuMgr>("TutorialMenuMgr", null, "storyMgr", storyMgr);
        Build.Add<AfterStartCallback>("AfterStartCallback", null);
    }
}
