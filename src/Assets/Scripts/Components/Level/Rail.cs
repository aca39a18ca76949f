/*
 * Marks a rail whose height is cached once in Awake as the object's y plus UnitPos and read
 * through Position.
 */
using UnityEngine;

public class Rail:MonoBehaviour
{
    [SortingLayersPopup]
    public int SortingLayer = -1;

    public float UnitPos = .2f;

    float position;
    public float Position { get { return position; } }

    void Awake()
    {
        position = base.transform.position.y + UnitPos;
    }

	void Start()
	{
	}
}
