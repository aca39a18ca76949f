using UnityEngine;

public class MoveToEdge : MonoBehaviour
{
    public enum EEdgeHorizontal
    {
        None,
        Left,
        Right,
    }

    public EEdgeHorizontal EdgeHorizontal;
    public float Offset;

    private void Start()
    {
        var screen = GlobalBehaviour<ScreenHelper>.Instance;
        if (EdgeHorizontal == EEdgeHorizontal.Left)
        {
            transform.position = transform.position.WithX(screen.EdgeLeft + Offset);
        }
        else if (EdgeHorizontal == EEdgeHorizontal.Right)
        {
            transform.position = transform.position.WithX(screen.EdgeRight - Offset);
        }
    }
}
