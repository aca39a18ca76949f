/*
 * Moves a rigidbody from a start point to a target, either along a cubic curve whose source handle
 * is randomly offset or along a straight lerp when the handles coincide. Progress advances each
 * physics step, scaled by speed and an animation curve. While OnCollide has listeners, each step
 * is raycast for hits. On arrival, End disables the component and raises OnEnded.
 */
using UnityEngine;

public class BezierMovement : MonoBehaviour
{
    public LayerMask OnCollideMask = ~0;
    [SerializeField]
    private Rigidbody2D bodyRef;
    [SerializeField]
    private AnimationCurve CurveRef;
    [SerializeField]
    private float srcRandomRadius = 5;
    [SerializeField]
    private bool FactorDistance;

    private Vector3 srcHandle;
    private Vector3 srcPoint;
    private Vector3 destHandle;
    private Vector3 destPoint;
    private Vector3 displacement;
    private float speedEffective;
    private float timer;
    private float timerLerped;
    private bool simple;
    private RaycastHit2D[] hits = new RaycastHit2D[1];

    public event GameEvent OnEnded;
    public event GameEvent<Vector3, Vector3> OnCollide;

    public Vector3 Displacement { get { return displacement; } }

    public void ResetState()
    {
        OnCollideMask = ~0;
        OnCollide = null;
    }

    public void StartMoving(Vector2 start, Vector2 dest, float speed)
    {
        var screen = GlobalBehaviour<ScreenHelper>.Instance;

        // The distance is measured in screen widths, so 0.5 means half the screen.
        var dist = Vector2.Distance(start, dest) / screen.WidthUnits;

        speedEffective = speed;
        // With FactorDistance, shorter trips advance faster, which keeps world speed roughly
        // constant. For example, speed 1 over 0.5 screens gives 2.
        if (FactorDistance) speedEffective /= dist;
        speedEffective *= Random.Range(0.9f, 1.1f);

        destPoint = dest;
        destHandle = destPoint;
        var dir = Random.insideUnitSphere.WithZ(0) * srcRandomRadius * dist * 1.2f;
        // x is forced to zero or below, so the curve bulges to the left of the start. The
        // destination handle equals the destination, so the curve bends only near the source.
        if (dir.x > 0) dir.x = -dir.x;
        srcPoint = start;
        srcHandle = srcPoint + dir;
        timer = 0f;
        timerLerped = 0f;

        enabled = true;

        // This choice is fixed here, so handle overrides made after this call change the path only
        // when the curved path was picked.
        simple = destPoint == destHandle && srcPoint == srcHandle;
    }

    public void OverrideSrcHandle(Vector3 pos)
    {
        srcHandle = pos;
    }
    public void OverrideDstHandle(Vector3 pos)
    {
        destHandle = pos;
    }

    public void End()
    {
        enabled = false;

        if (OnEnded != null) OnEnded();
    }

    public void TargetChanged(Vector2 pos)
    {
        destPoint = pos;
    }

    public void OverrideSpeed(float multiplier)
    {
        // Moves the curve sample far past its usual time range. Later steps therefore use the
        // curve's value there, times the new speed.
        timer = 999;

        speedEffective *= multiplier;
    }

    void FixedUpdate()
    {
        timer += Time.deltaTime;
        timerLerped += Time.deltaTime * speedEffective * CurveRef.Evaluate(timer);
        var arrived = false;
        // Progress is capped at 0.99 and the move ends there, so the object stops just short of
        // progress 1.
        if (timerLerped >= 0.99f)
        {
            arrived = true;
            timerLerped = 0.99f;
        }

        var from = transform.position;

        Vector3 to;
        if (simple)
        {
            to = Vector3.Lerp(srcPoint, destPoint, timerLerped);
        }
        else
        {
            // The points are passed destination-first and the parameter is 1 minus progress, which
            // reverses the direction relative to the argument order.
            to = Bezier.CalculateCubicBezierPoint(1 - timerLerped, destPoint, destHandle, srcHandle, srcPoint).WithZ(0);
        }

        
        displacement = to - from;
        if (OnCollide != null)
        {
            // The ray covers exactly this step's movement, and only the first hit is reported.
            var hCount = Physics2D.RaycastNonAlloc(from, displacement, hits, displacement.magnitude, OnCollideMask);
            if (hCount > 0)
            {
                OnCollide(hits[0].collider.bounds.center, hits[0].point);
            }
        }
        bodyRef.MovePosition(to);

        if (arrived) End();
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(transform.position, transform.position + displacement);
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(srcPoint, destPoint);
        Gizmos.DrawLine(srcPoint, srcHandle);
        Gizmos.DrawLine(destPoint, destHandle);
    }
}
