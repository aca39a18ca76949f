using UnityEngine;

/// The world-space edges of what the game camera shows.
public class ScreenHelper : GlobalBehaviour<ScreenHelper>, IGlobal
{
    [SerializeField]
    private Camera CamRef;
    // the base's width at the right edge
    [SerializeField]
    private float BaseWidth = 1.5f;
    // share of the screen height the playfield (ground) takes from the bottom
    [SerializeField]
    private float GroundShare = 0.6f;
    // screen width the unit speeds are tuned for (16:9 at orthographic size 5)
    [SerializeField]
    private float ReferenceWidth = 160f / 9f;

    public float EdgeLeft;
    public float EdgeRight;
    public float EdgeBottom;
    public float EdgeTop;
    public float EdgeBase;
    public float EdgeBackground;
    public float WidthUnits;
    public float PlayfieldWidth;
    public float PlayfieldHeight;
    public float SpeedRatio = 1f;

    public bool Inited { get; set; }

    void Awake()
    {
        InitInstance();
    }

    protected override void InitSelf()
    {
        base.InitSelf();
        var cam = CamRef != null ? CamRef : Camera.main;
        var center = cam.transform.position;
        float halfH = cam.orthographicSize;
        float halfW = halfH * cam.aspect;

        EdgeLeft = center.x - halfW;
        EdgeRight = center.x + halfW;
        EdgeBottom = center.y - halfH;
        EdgeTop = center.y + halfH;
        WidthUnits = 2f * halfW;

        EdgeBase = EdgeRight - BaseWidth;
        PlayfieldWidth = EdgeBase - EdgeLeft;
        PlayfieldHeight = 2f * halfH * GroundShare;
        EdgeBackground = EdgeBottom + PlayfieldHeight;
        SpeedRatio = WidthUnits / ReferenceWidth;
    }
}
