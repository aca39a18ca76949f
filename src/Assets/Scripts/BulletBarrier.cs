/*
 * A singleton that builds a bounds box centred at the world origin, not at the edge markers'
 * midpoint. Its width and height are the distances between the left/right and top/bottom markers,
 * and its depth is 1.
 */
using UnityEngine;

public class BulletBarrier : GlobalBehaviour<BulletBarrier>, IGlobal
{
    [SerializeField]
    private Transform EdgeTop;
    [SerializeField]
    private Transform EdgeLeft;
    [SerializeField]
    private Transform EdgeBottom;
    [SerializeField]
    private Transform EdgeRight;

    public Bounds Bounds
    {
        get;
        private set;
    }

    public bool Inited { get; set; }

    void Awake()
    {
        InitInstance();

        Bounds = new Bounds(Vector3.zero,
            new Vector3
            {
                x = EdgeRight.position.x - EdgeLeft.position.x,
                y = EdgeTop.position.y - EdgeBottom.position.y,
                z = 1.0f
            });
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(Bounds.center, Bounds.size);
    }
}
