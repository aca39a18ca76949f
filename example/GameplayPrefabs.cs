using System.Linq;
using System.Reflection;
using UnityEngine;
using B = Build;

/// <summary>
/// The Gameplay scene's prefabs, kept under an inactive root so that only their clones wake.
/// </summary>
public static class GameplayPrefabs
{
    public static Transform Root;

    /// <summary>
    /// A unit: every part UnitRefs names on one object (the animator's events reach the states), the tap collider on a child on layer Shoot.
    /// </summary>
    public static UnitPoolable Unit()
    {
        GameObject go = B.Go("Unit", Root, typeof(UnitRefs), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer),
            typeof(RailedObject), typeof(UnitController), typeof(UnitStateMachine), typeof(UnitStateIdle), typeof(UnitStateWalking),
            typeof(UnitStateAttacking), typeof(UnitStateHit), typeof(UnitStateDead), typeof(UnitSounds), typeof(UnitCollisions),
            typeof(UnitPoolable), typeof(UnitTarget), typeof(UnitDamagable), typeof(UnitStatus), typeof(UnitExploded));
        B.Go("Tap", go.transform, typeof(CircleCollider2D), typeof(UnitTouch)).layer = Layers.Shoot;
        UnitShadow shadow = B.Add<UnitShadow>("Shadow", go.transform);
        B.Set(shadow, "RenderTr", shadow.transform, "RenderRef", shadow.gameObject.AddComponent<SpriteRenderer>());
        Component[] parts = go.GetComponentsInChildren<Component>(true);
        UnitRefs refs = go.GetComponent<UnitRefs>();
        foreach (FieldInfo f in typeof(UnitRefs).GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
        {
            f.SetValue(refs, parts.FirstOrDefault(f.FieldType.IsInstanceOfType));
        }
        foreach (Component c in parts)
        {
            c.GetType().GetField("Refs", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(c, refs);
        }
        refs.HeadRef = B.Go("Head", go.transform).transform;
        refs.BodyRef.isKinematic = true;
        refs.BodyRef.gravityScale = 0f;
        refs.ColliderRef.size = new Vector2(0.6f, 0.8f);
        refs.ColliderRef.offset = new Vector2(0f, 0.4f);
        UnitExploded exploded = go.GetComponent<UnitExploded>();
        exploded.enabled = false;
        B.Set(exploded, "HeightCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)));
        B.Set(refs.CtrlRef, "ExplodedRef", exploded);
        refs.StateMachineRef.StateRefs = new UnitState[] { refs.IdleRef, null, refs.MoveRef, go.GetComponent<UnitStateAttacking>(), refs.HitRef, refs.DeadRef };
        return refs.PoolableRef;
    }

    /// <summary>
    /// A barrier or dynamite: aliens stop at its box on the Obstacle layer.
    /// </summary>
    public static Obstacle Obstacle()
    {
        GameObject go = B.Go("Obstacle", Root, typeof(SpriteRenderer), typeof(UnitTarget));
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.8f, 0.8f);
        box.offset = new Vector2(0f, 0.4f);
        go.layer = Layers.Obstacle;
        return B.Set(go.AddComponent<Obstacle>(), "SpriteRef", go.GetComponent<SpriteRenderer>(), "ColliderRef", box, "TargetRef", go.GetComponent<UnitTarget>());
    }

    /// <summary>
    /// The themes' props, project assets (kept across scenes) named by LevelTheme.PrefabProps.
    /// </summary>
    public static void Props()
    {
        Transform assets = B.Go("Assets", null).transform;
        assets.gameObject.SetActive(false);
        Object.DontDestroyOnLoad(assets.gameObject);
        GameObject web = B.Go("Cobweb", assets, typeof(SpriteRenderer), typeof(MoveToEdge));
        web.transform.position = new Vector3(0f, 4f);
        Resources.Add("Props/Cobweb", B.Set(web.AddComponent<Cobweb>(), "Move", web.GetComponent<MoveToEdge>(), "SpriteRef", web.GetComponent<SpriteRenderer>(),
            "Sprites", new[] { Resources.Load<Sprite>("Cobweb0"), Resources.Load<Sprite>("Cobweb1") }));
        LevelPropCurtain curtain = B.Add<LevelPropCurtain>("Curtain", assets);
        curtain.transform.position = new Vector3(0f, 4.5f);
        Resources.Add("Props/Curtain", B.Set(curtain, "spriteBottom", B.Add<SpriteRenderer>("Bottom", curtain.transform),
            "spriteLeft", B.Add<SpriteRenderer>("Left", curtain.transform), "spriteRight", B.Add<SpriteRenderer>("Right", curtain.transform)));
    }

    public static HpBar HpBar()
    {
        HpBar bar = B.Add<HpBar>("HpBar", Root);
        return B.Set(bar, "fillRef", B.Go("Fill", bar.transform, typeof(SpriteRenderer)).transform);
    }

    /// <summary>
    /// A chain link: a body without gravity (the stand-in's joints hold nothing), slowed by drag once shaken.
    /// </summary>
    public static GameObject ChainLink()
    {
        GameObject go = B.Go("Link", Root, typeof(SpriteRenderer));
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        body.drag = 5f;
        return go;
    }

    /// <summary>
    /// A pooled effect that ends after its duration.
    /// </summary>
    public static T Fx<T>(float duration = 0.5f) where T : Fx
    {
        return B.Set(B.Go(typeof(T).Name, Root, typeof(SpriteRenderer)).AddComponent<T>(), "duration", duration);
    }

    public static T Add<T>() where T : Component
    {
        return B.Add<T>(typeof(T).Name, Root);
    }

    /// <summary>
    /// An animator playing one state of the length given.
    /// </summary>
    public static Animator Anim(GameObject go, float length)
    {
        RuntimeAnimatorController ctrl = new RuntimeAnimatorController();
        ctrl.states.Add(new AnimatorStateData { name = "Play", length = length });
        Animator anim = go.AddComponent<Animator>();
        anim.runtimeAnimatorController = ctrl;
        return anim;
    }
}
