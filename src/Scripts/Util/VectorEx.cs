using UnityEngine;

public static class VectorEx
{
    public static Vector3 ToVec3(this Vector2 v)
    {
        return new Vector3(v.x, v.y, 0f);
    }

    public static Vector2 WithX(this Vector2 v, float x)
    {
        v.x = x; return v;
    }

    public static Vector3 WithX(this Vector3 v, float x)
    {
        v.x = x; return v;
    }

    public static Vector3 WithY(this Vector3 v, float y)
    {
        v.y = y; return v;
    }

    public static Vector3 WithZ(this Vector3 v, float z)
    {
        v.z = z; return v;
    }
}
