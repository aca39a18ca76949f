using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The MainMenu scene's map (Level Select), settings and debug screens.
/// </summary>
public static class MenuMapScenePart
{
    public static void Add(ScreenMgrMenu mgr, Transform canvas)
    {
        ScreenLevelSelect select = MainMenuScene.Screen<ScreenLevelSelect>("ScrLevelSelect", canvas, false, true);
        Build.Set(mgr, "ScrLevelSelect", Map(select), "ScrSettings", Settings(canvas), "ScrDebug", Debug(canvas, select));
        Build.Add<SoundVolume>("SoundVolume", null);
    }

    private static ScreenLevelSelect Map(ScreenLevelSelect select)
    {
        GameObject prefabs = Build.Go("Prefabs", select.transform);
        RectTransform map = Rect("Map", select.transform, 720, 150 * (LevelMgr.LevelMax + 2));
        Sprite[] s = System.Array.ConvertAll("BackOff BackOn FrameOff FrameOn FrameBoss Fireball Lightning Blizzard Chest Boss0 Boss1 Boss2".Split(' '), n => new Sprite { name = n });
        object[] art = { "BackOff", s[0], "BackOn", s[1], "FrameOff", s[2], "FrameOn", s[3], "FrameBoss", s[4], "SpellIcons", s[5..8], "RewardIcons", s[8..9],
            "BossIcons", s[9..12], "BossGlows", s[9..12], "StarOn", Color.yellow, "StarOff", Color.gray };
        LevelButton[] dots = new LevelButton[LevelMgr.LevelMax];
        for (int i = 0; i < dots.Length; ++i)
        {
            dots[i] = Dot("Level" + i.ToString("00"), map, select, art);
            dots[i].Rect.anchoredPosition = new Vector2(i % 2 * 200 - 100, 150 * (i + 1));
        }
        RectTransform fog = Rect("Fog", map, 720, 0);
        Build.Set(map.gameObject.AddComponent<Dots>(), "PrefabDot", Dot("Dot", prefabs.transform, select, art), "PrefabGlow", Glow("Glow", prefabs.transform),
            "PrefabGlowTop", Glow("GlowTop", prefabs.transform), "DotRefs", dots, "MapDataRef", Resources.Load<MapData>("MapData"), "parent", map,
            "FogOfWarRef", Build.Set(fog.gameObject.AddComponent<RescaleFog>(), "Rect", fog));
        prefabs.SetActive(false);
        RectTransform tentacle = Rect("Tentacle", select.transform, 0, 0);
        Build.Set(tentacle.gameObject.AddComponent<TentacleTouch>(), "target", Rect("Body", tentacle, 200, 80), "rectSelf", tentacle);
        return Build.Set(select, "DotsRef", map.GetComponent<Dots>(), "ContentRef", map);
    }

    private static LevelButton Dot(string name, Transform parent, ScreenLevelSelect select, object[] art)
    {
        RectTransform rect = Rect(name, parent, 72, 72);
        Button button = rect.gameObject.AddComponent<Button>();
        Image reward = Img("Reward", rect, false), glow = Img("BossGlow", rect, false);
        LevelButton dot = Build.Set(rect.gameObject.AddComponent<LevelButton>(), art);
        button.onClick.AddListener(dot.Clicked);
        return Build.Set(dot, "Rect", rect, "ScreenRef", select, "ImageBack", rect.gameObject.AddComponent<Image>(), "ImageFrame", Img("Frame", rect, true),
            "ImageIcon", Img("Icon", rect, false), "ImageReward", reward, "ImageBoss", Img("Boss", glow.transform, true), "ImageBossGlow", glow,
            "ImageStarTier1", Img("Star1", rect, false), "ImageStarTier2", Img("Star2", rect, false), "ImageStarTier3", Img("Star3", rect, false),
            "ButtonRef", button, "BumpRef", reward.gameObject.AddComponent<TweenBump>(), "consumeDragRef", new[] { rect.gameObject.AddComponent<UiConsumeDragEvents>() });
    }

    private static UiGlow Glow(string name, Transform parent)
    {
        Image image = Img(name, parent, true);
        AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        return Build.Set(image.gameObject.AddComponent<UiGlow>(), "TargetRef", image, "Tweener", curve);
    }

    private static ScreenMenuSettings Settings(Transform canvas)
    {
        ScreenMenuSettings scr = MainMenuScene.Screen<ScreenMenuSettings>("ScrSettings", canvas, true, false, "Settings");
        Transform t = scr.transform;
        Build.Add<UiSoundVolume>("Volume", t, "MuteSoundRef", Ui<Toggle>("MuteSound", t), "MuteMusicRef", Ui<Toggle>("MuteMusic", t),
            "VolumeSoundRef", Slider("SoundVolume", t, 100), "VolumeMusicRef", Slider("MusicVolume", t, 100));
        Build.Button("Services", t, scr.Services_OnClicked);
        GameObject off = Build.Go("ServicesOff", t);
        Build.Label("Label", off.transform, "Game services off");
        return Build.Set(scr, "buttonAchievements", Build.Button("Achievements", t, scr.Achievements_OnClicked), "buttonServicesDisable", off);
    }

    private static ScreenMenuDebug Debug(Transform canvas, ScreenLevelSelect select)
    {
        ScreenMenuDebug scr = MainMenuScene.Screen<ScreenMenuDebug>("ScrDebug", canvas, true, false, "Debug");
        Transform t = scr.transform, level = Build.Go("LevelUnlocked", t).transform;
        Build.Button("ResetAll", t, scr.ResetProfiles);
        return Build.Set(scr, "ScrLevelSelect", select, "DebugButtonSave", Buttons("Save", t, 1, 3), "DebugButtonLoad", Buttons("Load", t, 1, 3),
            "DebugButtonReset", Buttons("Reset", t, 0, 4), "DebugSliderRef", Build.Set(level.gameObject.AddComponent<DebugInt>(), "SliderRef", Slider("Slider", level, LevelMgr.LevelMax), "InputRef", Ui<InputField>("Input", level)));
    }

    private static Button[] Buttons(string name, Transform parent, int first, int count)
    {
        return Enumerable.Range(first, count).Select(i => Build.Button(name + i, parent)).ToArray();
    }

    private static Slider Slider(string name, Transform parent, float max)
    {
        Slider slider = Ui<Slider>(name, parent);
        slider.maxValue = max;
        slider.wholeNumbers = true;
        return slider;
    }

    private static T Ui<T>(string name, Transform parent) where T : Component
    {
        return Build.Go(name, parent, typeof(RectTransform)).AddComponent<T>();
    }

    private static Image Img(string name, Transform parent, bool active)
    {
        Image image = Ui<Image>(name, parent);
        image.gameObject.SetActive(active);
        return image;
    }

    private static RectTransform Rect(string name, Transform parent, float width, float height)
    {
        RectTransform rect = (RectTransform)Build.Go(name, parent, typeof(RectTransform)).transform;
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }
}
