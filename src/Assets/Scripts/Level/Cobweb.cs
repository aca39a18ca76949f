/*
 * Randomizes a cobweb prop when it wakes: it picks a sprite and a scale, and takes its edge side
 * and flip from a static counter shared by every Cobweb. One frame later a coroutine shifts it
 * sideways. The shift is mirrored by flipX, and its size depends on whether the first sprite was
 * chosen. OnDestroy resets the counter.
 */
using System.Collections;
using UnityEngine;

public class Cobweb : LevelProp
{
    [SerializeField]
    private MoveToEdge Move;
    [SerializeField]
    private Sprite[]   Sprites;
    [SerializeField]
    private SpriteRenderer SpriteRef;

    /// <summary>
    /// Shared by all Cobweb instances. Only the values 0 and 1 assign a side, so a third cobweb
    /// keeps the serialized edge and flip of its MoveToEdge.
    /// </summary>
    static int num = 0;

    private void Awake()
    {
        SpriteRef.sprite = Sprites[Random.Range(0, Sprites.Length)];

        if (num == 0)
        {
            Move.EdgeHorizontal = MoveToEdge.EEdgeHorizontal.Left;
            SpriteRef.flipX = false;
        }
        if (num == 1)
        {
            Move.EdgeHorizontal = MoveToEdge.EEdgeHorizontal.Right;
            SpriteRef.flipX = true;
        }

        var scale = Random.Range(0.75f, 1.2f);
        transform.localScale = new Vector3(scale, scale, 1);

        num++;

        StartCoroutine(WaitFrame());
    }

    IEnumerator WaitFrame()
    {
        // The offset below is applied one frame after Awake, not during it.
        yield return null;

        // Any sprite except Sprites[0] gets a random shift of -1.5 to 5 units, mirrored by flipX.
        // For example, posX 2 moves a flipped web 2 left and an unflipped web 2 right. Sprites[0]
        // gets a fixed shift instead: 0.2 right when flipped, 0.2 left when not.
        if (SpriteRef.sprite != Sprites[0])
        {
            float posX = Random.Range(-1.5f, 5f);

            if (SpriteRef.flipX)
            {
                transform.position -= new Vector3(posX, 0f);
            }
            else
            {
                transform.position += new Vector3(posX, 0f);

            }
        }
        else
        {
            if (SpriteRef.flipX)
            {
                transform.position -= new Vector3(-0.2f, 0f);
            }
            else
            {
                transform.position += new Vector3(-0.2f, 0f);
            }
        }
    }

    private void OnDestroy()
    {
        num = 0;
    }
}
