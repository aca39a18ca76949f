using System.Linq;
using EnergyBarToolkit;
using UnityEngine;
using UnityEngine.UI;
using B = Build;
using P = GameplayPrefabs;

/// <summary>
/// The Gameplay scene. ScreenMgrGame starts the level in its Start, after those that subscribe in theirs;
/// the chains read the level in their Start; AfterStartCallback (ending GameplaySceneArgs) comes last.
/// </summary>
public static class GameplayScene
{
    public static void Build()
    {
        P.Root = B.Go("Prefabs", null).transform;
        P.Root.gameObject.SetActive(false);

        Camera cam = B.Go("Camera", null).AddComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        B.Add<ScreenHelper>("ScreenHelper", null, "CamRef", cam);
        B.Add<CameraInvertMgr>("CameraInvertMgr", null, "camRefs", new[] { B.Set(cam.gameObject.AddComponent<CameraInvert>(), "camRef", cam) });
        B.Add<SettingsLoader>("SettingsLoader", null);
        B.Add<ProfileLoader>("ProfileLoader", null);
        B.Add<SpellLoader>("SpellLoader", null);

        Transform railsRoot = B.Go("Rails", null).transform;
        Rail[] rails = new Rail[RailsMgr.RailsNum];
        for (int i = 0; i < rails.Length; i++)
        {
            rails[i] = B.Add<Rail>("Rail" + i, railsRoot);
            rails[i].transform.position = new Vector3(0f, -1.2f - i);
        }
        B.Set(railsRoot.gameObject.AddComponent<RailsMgr>(), "Rails", rails);

        if (Resources.Load<LevelProp>("Props/Cobweb") == null)
        {
            P.Props();
        }
        Transform level = B.Go("Level", null).transform;
        B.Set(level.gameObject.AddComponent<LevelMgr>(), "SequenceData", Resources.Load<UnitSequences>("UnitSequences"),
            "BackgroundRef", B.Add<SpriteRenderer>("Background", level), "LevelPropsRoot", B.Go("Props", level).transform);
        B.Add<ScaleToSize>("Fog", level);
        GameObject ground = B.Go("Ground", level);
        ground.transform.position = new Vector3(-8.9f, -5f);
        B.Set(ground.AddComponent<MultiSpriteGenerator>(), "Sprites", new[] { Resources.Load<Sprite>("Ground0"), Resources.Load<Sprite>("Ground1") },
            "Prefab", P.Add<SpriteRenderer>());
        B.Add<ObstacleMgr>("ObstacleMgr", null, "Prefab", P.Obstacle());
        B.Add<SequenceSpawner>("SequenceSpawner", null);
        B.Add<PlayerState>("PlayerState", null, "MapDataRef", Resources.Load<MapData>("MapData"));
        B.Add<PlayerScore>("PlayerScore", null);
        B.Add<DebugLevelInfo>("DebugLevelInfo", null);

        Pool<HpBarMgr>(P.HpBar(), 20);
        Pool<FakeTargetMgr>(P.Add<FakeTarget>(), 2);
        Pool<FakeTargetShootMgr>(P.Add<FakeTargetShoot>(), 2);
        B.Add<FxMetaMgr>("FxMetaMgr", null, "blood", P.Fx<FxBlood>(), "crit", Crit(), "bulletExplosion", P.Fx<FxBulletExplosion>(),
            "explosion", P.Fx<FxExplosion>(), "alienRay", P.Fx<FxAlienRay>());
        B.Add<FxGuiMetaMgr>("FxGuiMetaMgr", null, "comicBubble", P.Fx<FxGuiComicBubble>(1f), "progressGlow", P.Fx<FxGuiProgressGlow>(),
            "stars", P.Fx<FxGuiStars>());
        B.Add<StatusEffectMetaMgr>("StatusEffectMetaMgr", null, "stun", P.Add<StatusStun>(), "heal", P.Add<StatusHeal>(), "shooting", P.Add<StatusShooting>());
        B.Add<SpellEffectMetaMgr>("SpellEffectMetaMgr", null, "blizzard", P.Add<SpellBlizzard>(), "fireball", P.Add<SpellFireballFalling>(),
            "fireballSmall", P.Add<SpellFireballFallingSmall>());

        Transform canvas = B.Go("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        Transform hud = B.Go("Hud", canvas, typeof(RectTransform)).transform;
        Hero[] heroes = Heroes();
        B.Set(Pool<BulletMgr>(Bullet(), 10), "GunRefs", System.Array.ConvertAll(heroes, h => h.transform));
        EnergyBar bossBar = Bar("BossBar", hud);
        bossBar.gameObject.SetActive(false);
        B.Set(Pool<UnitMgr>(P.Unit(), 10), "BossBarRef", bossBar, "ActiveHolder", B.Go("Units", null).transform);
        Player(cam, heroes, hud);
        Base(hud);
        Progress(hud);
        ScreenCompleted completed = MainMenuScene.Screen<ScreenCompleted>("ScrCompleted", canvas, false, false);
        B.Set(completed, "LabelRef", B.Label("Label", completed.transform), "StarsRef", Stars(completed.transform));
        ScreenMgrGame screens = B.Add<ScreenMgrGame>("ScreenMgrGame", null, "ScrCompleted", completed, "ScrConsole", DebugConsoleUi.BuildConsole(canvas),
            "ScrMoreGold", MainMenuScene.Screen<ScreenMenuMoreGold>("ScrMoreGold", canvas, true, true, "Not enough gold"), "ScrDebug", Debug(canvas));
        B.Button("Debug", hud, () => screens.Push(screens.ScrDebug));
        B.Button("Close", screens.ScrDebug.transform, screens.Pop);
        GameObject cross = B.Go("Crosshair", null, typeof(FollowObject));
        B.Set(cross.AddComponent<CrosshairPoolable>(), "CrosshairRef", B.Set(cross.AddComponent<Crosshair>(), "FollowRef", cross.GetComponent<FollowObject>()));
        B.Add<SpriteNum>("SpriteNum", hud, "DigitSingle", B.Add<SpriteRenderer>("Digit", hud), "DigitLeft", B.Add<SpriteRenderer>("DigitLeft", hud),
            "DigitRight", B.Add<SpriteRenderer>("DigitRight", hud), "DigitSprites", Enumerable.Range(0, 10).Select(d => Resources.Load<Sprite>("Digit" + d)).ToArray());

        B.Add<ChainsGenerator>("Chains", null, "Prefab", P.ChainLink());
        B.Add<CameraShake>("CameraShake", null, "target", new[] { cam.transform }, "shake_decay", 0.5f,
            "WobbleRef", B.Add<AnimateWobbleMaterial>("Wobble", null, "matRef", new[] { new Material() }));
        B.Add<AfterStartCallback>("AfterStartCallback", null);
    }

    private static T Pool<T>(Object prefab, int count) where T : Component
    {
        T pool = B.Add<T>(typeof(T).Name, null, "Prefab", prefab, "InitGlobal", true, "MaxObjects", count);
        return B.Set(pool, "PoolHolder", pool.transform);
    }

    private static EnergyBar Bar(string name, Transform parent)
    {
        return B.Go(name, parent, typeof(RectTransform)).AddComponent<EnergyBar>();
    }

    private static FxCrit Crit()
    {
        FxCrit crit = P.Add<FxCrit>();
        return B.Set(crit, "tweenIn", Tween(crit, Vector3.zero, Vector3.one, "TweenInEnded"), "tweenOut", Tween(crit, Vector3.one, Vector3.zero, "TweenOutEnded"));
    }

    private static TweenScale Tween(FxCrit crit, Vector3 from, Vector3 to, string ended)
    {
        TweenScale tween = B.Set(crit.gameObject.AddComponent<TweenScale>(), "From", from, "To", to, "EventReceiver", crit.gameObject, "CallWhenFinished", ended);
        tween.enabled = false;
        return tween;
    }

    private static Bullet Bullet()
    {
        Bullet bullet = P.Add<Bullet>();
        Rigidbody2D body = bullet.gameObject.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        BezierMovement move = B.Set(bullet.gameObject.AddComponent<BezierMovement>(), "bodyRef", body, "CurveRef", AnimationCurve.Constant(0f, 1f, 1f));
        return B.Set(bullet, "MoveRef", move);
    }

    /// <summary>
    /// The player's input (its modes and finger trails), attack and spells with their buttons, and the bullets' bounds.
    /// </summary>
    private static void Player(Camera cam, Hero[] heroes, Transform hud)
    {
        GameObject go = B.Go("Player", null);
        B.Add<PlayerAttack>("PlayerAttack", go.transform);
        PlayerSpells spells = B.Set(go.AddComponent<PlayerSpells>(), "HeroRefs", heroes,
            "CastRefs", new SpellCastBase[] { B.Add<SpellCastFireball>("Fireball", go.transform), B.Add<SpellCastBase>("Lightning", go.transform),
            B.Add<SpellCastBlizzard>("Blizzard", go.transform) });
        SpellShop shop = hud.gameObject.AddComponent<SpellShop>();
        for (int i = 0; i < heroes.Length; i++)
        {
            int slot = i;
            B.Button("Spell" + i, hud, () => spells.SelectSpell(slot));
            B.Button("Buy" + i, hud, () => shop.BuySpell(slot));
        }
        FingerTrails trails = B.Add<FingerTrails>("Trails", go.transform);
        B.Set(trails, "TrailRefs", new[] { B.Go("Trail0", trails.transform).transform, B.Go("Trail1", trails.transform).transform });
        B.Set(go.AddComponent<PlayerInput>(), "TrailRef", trails, "camInput", cam, "modeShootNormal", Mode<InputModeShoot>(go),
            "modeShootPointer", Mode<InputModeShootPointer>(go), "modeDrag", Mode<InputModeDrag>(go),
            "modeCastGesture", Mode<InputModeCastGesture>(go), "modeCastButton", Mode<InputModeCastButton>(go));
        Transform barrier = B.Go("BulletBarrier", null).transform;
        B.Set(barrier.gameObject.AddComponent<BulletBarrier>(), "EdgeTop", Edge(barrier, 0f, 5f), "EdgeLeft", Edge(barrier, -9f, 0f),
            "EdgeBottom", Edge(barrier, 0f, -5f), "EdgeRight", Edge(barrier, 9f, 0f));
    }

    private static T Mode<T>(GameObject go) where T : InputModeBase
    {
        T mode = go.AddComponent<T>();
        mode.enabled = false;
        return mode;
    }

    private static Transform Edge(Transform parent, float x, float y)
    {
        Transform edge = B.Go("Edge", parent).transform;
        edge.position = new Vector3(x, y);
        return edge;
    }

    /// <summary>
    /// The three mages behind the base, slot i casting spell i.
    /// </summary>
    private static Hero[] Heroes()
    {
        Hero[] heroes = new Hero[SpellBook.Count];
        for (int i = 0; i < heroes.Length; i++)
        {
            GameObject go = B.Go("Hero" + i, null, typeof(Animator));
            go.transform.position = new Vector3(8.2f, 1.5f + i);
            HeroCooldown cooldown = B.Add<HeroCooldown>("Cooldown", go.transform, "Gradients", new[] { new Gradient(), new Gradient(), new Gradient(), new Gradient() },
                "CurveSize", AnimationCurve.Constant(0f, 1f, 0f), "CurveRot", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            B.Set(cooldown, "Sprites", new[] { 0, 1, 2, 3 }.Select(n => B.Add<SpriteRenderer>("Ring" + n, cooldown.transform)).ToArray());
            heroes[i] = B.Set(go.AddComponent<Hero>(), "animRef", go.GetComponent<Animator>(), "CooldownRef", cooldown, "Slot", i);
        }
        return heroes;
    }

    /// <summary>
    /// The base: a box on each rail (layer Base) passing damage to its hp, shown on the HUD's bar.
    /// </summary>
    private static void Base(Transform hud)
    {
        GameObject go = B.Go("Base", null);
        BoxCollider2D[] boxes = new BoxCollider2D[RailsMgr.RailsNum];
        DamagableRedirect[] redirects = new DamagableRedirect[boxes.Length];
        for (int i = 0; i < boxes.Length; i++)
        {
            GameObject box = B.Go("Box" + i, go.transform, typeof(BoxCollider2D), typeof(DamagableRedirect));
            box.layer = Layers.Base;
            boxes[i] = box.GetComponent<BoxCollider2D>();
            redirects[i] = box.GetComponent<DamagableRedirect>();
        }
        EnergyBar bar = Bar("BaseBar", hud);
        bar.ValueF = 1f;
        UiGlow glow = B.Set(bar.gameObject.AddComponent<UiGlow>(), "Tweener", AnimationCurve.Linear(0f, 1f, 1f, 0f), "Once", true);
        glow.enabled = false;
        GameObject hitGlow = B.Go("HitGlow", go.transform);
        hitGlow.SetActive(false);
        BaseDamagable hp = go.AddComponent<BaseDamagable>();
        Base baseRef = B.Set(go.AddComponent<Base>(), "Boxes", boxes, "BoxesDamagable", redirects, "DamagableRef", hp,
            "BubbleRef", B.Add<SpriteRenderer>("Bubble", go.transform), "BarGlowRef", glow, "hitGlowRef", hitGlow);
        B.Set(hp, "BaseRef", baseRef, "BarHp", bar, "BarRenderRef", bar.gameObject.AddComponent<RepeatedRendererUGUI>());
    }

    /// <summary>
    /// The level's progress bar with its wave separators, and the survivors counter with its stars.
    /// </summary>
    private static void Progress(Transform hud)
    {
        EnergyBar bar = Bar("Progress", hud);
        RectTransform separators = (RectTransform)B.Go("Separators", bar.transform, typeof(RectTransform)).transform;
        B.Go("Background", separators, typeof(RectTransform));
        B.Set(bar.gameObject.AddComponent<LevelProgress>(), "TweenerRef", bar, "BarRef", bar, "SeparatorParent", separators,
            "SeparatorPrefab", B.Go("Separator", P.Root, typeof(RectTransform), typeof(Image)), "SeparatorOnRef", Resources.Load<Sprite>("SeparatorOn"),
            "separatorEnd", B.Go("End", bar.transform, typeof(RectTransform)).transform);

        Transform survivors = B.Go("Survivors", hud, typeof(RectTransform)).transform;
        B.Set(survivors.gameObject.AddComponent<SurvivorsCounter>(), "LabelRef", B.Label("Label", survivors), "IconRef",
            B.Go("Icon", survivors, typeof(RectTransform)).AddComponent<Image>(), "StarsRef", Stars(survivors));
    }

    /// <summary>
    /// The debug options screen (closed): a widget of each kind, each saved in PlayerPrefs under its object's name.
    /// </summary>
    private static ScreenDebug Debug(Transform canvas)
    {
        GameObject screen = B.Go("ScrDebug", canvas, typeof(RectTransform), typeof(DebugOptions));
        Transform t = screen.transform;
        GameObject flag = B.Go("Bool", t, typeof(RectTransform), typeof(Toggle));
        B.Set(flag.AddComponent<DebugBool>(), "ToggleRef", flag.GetComponent<Toggle>());
        Slider f = B.Go("Float", t, typeof(RectTransform)).AddComponent<Slider>();
        B.Set(f.gameObject.AddComponent<DebugFloat>(), "SliderRef", f, "InputRef", B.Go("Input", f.transform, typeof(RectTransform)).AddComponent<InputField>());
        Slider n = B.Go("Int", t, typeof(RectTransform)).AddComponent<Slider>();
        n.maxValue = 10f;
        n.wholeNumbers = true;
        B.Set(n.gameObject.AddComponent<DebugInt>(), "SliderRef", n, "InputRef", B.Go("Input", n.transform, typeof(RectTransform)).AddComponent<InputField>());
        ToggleGroup group = B.Go("Group", t, typeof(RectTransform)).AddComponent<ToggleGroup>();
        B.Set(group.gameObject.AddComponent<DebugToggleGroup>(), "ToggleGroupRef", group, "Toggles",
            Enumerable.Range(0, 3).Select(i => B.Set(B.Go("Toggle" + i, group.transform, typeof(RectTransform)).AddComponent<Toggle>(), "toggleGroup", group)).ToList());
        screen.SetActive(false);
        return screen.AddComponent<ScreenDebug>();
    }

    /// <summary>
    /// Three stars, shown once gained.
    /// </summary>
    private static StarsController Stars(Transform parent)
    {
        StarsController stars = B.Add<StarsController>("Stars", parent);
        for (int i = 1; i <= 3; i++)
        {
            GameObject star = B.Label("Star" + i, stars.transform, "*").gameObject;
            star.SetActive(false);
            B.Set(stars, "animStarTier" + i, P.Anim(star, 0.5f));
        }
        return stars;
    }
}
