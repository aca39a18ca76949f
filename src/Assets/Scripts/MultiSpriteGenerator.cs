using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tiles randomly picked sprites side by side as child renderers until the strip is as wide as the
/// screen. It can then shift itself so the strip is centred. Disable and Enable tint every child
/// grey or white.
/// </summary>
public class MultiSpriteGenerator : MonoBehaviour
{
    public bool Enabled = true;

    public Sprite[] Sprites;
    public SpriteRenderer Prefab;
    public bool Center;
    public bool AllowDoubled;
    [SortingLayersPopup]
    public int SpritesLayer;
    public int SpritesOrder;

    private float widthSum;
    private int lastIndex = -1;
    private List<SpriteRenderer> spriteChilds = new List<SpriteRenderer>();

    private void Start()
    {
        Regen();
    }

    public void Regen()
    {
        // The screen width is divided by the world x scale to get local units. For example, a
        // width of 20 at scale 2 needs 10 local units. widthSum persists between calls, so a
        // repeat call adds sprites only when the strip is still too narrow.
        while (widthSum < GlobalBehaviour<ScreenHelper>.Instance.WidthUnits / transform.lossyScale.x)
        {
            var go = Instantiate(Prefab.gameObject);
            go.transform.SetParent(transform, false);

            var sprtRend = go.GetComponent<SpriteRenderer>();
            sprtRend.sortingLayerID = SpritesLayer;
            sprtRend.sortingOrder = SpritesOrder;

            var ind = NextIndex();
            // An empty or missing Sprites array gives -1, which logs an error and stops
            // generation.
            if (ind < 0)
            {
                Debug.LogError("NextIndex is incorrect: " + ind, this);
                return;
            }
            var spr = Sprites[ind];

            sprtRend.sprite = spr;
            go.transform.localPosition = new Vector3(widthSum, 0, 0);
            // The next child starts where this sprite's width ends, so the children sit edge to
            // edge.
            widthSum += spr.bounds.size.x;

            spriteChilds.Add(sprtRend);
        }

        if (Center)
        {
            // The strip is shifted left by half its world width. This runs on every Regen call
            // while Center is set.
            transform.Translate(widthSum / -2 * transform.lossyScale.x, 0, 0);
        }
    }

    public void Disable()
    {
        // The early return makes repeated calls do nothing, and Enable mirrors this.
        if (!Enabled) return;

        var disabledColor = new Color(0.75f, 0.75f, 0.75f);
        for (int i = 0; i < spriteChilds.Count; i++)
        {
            spriteChilds[i].color = disabledColor;
        }

        Enabled = false;
    }
    public void Enable()
    {
        if (Enabled) return;

        for (int i = 0; i < spriteChilds.Count; i++)
        {
            spriteChilds[i].color = Color.white;
        }

        Enabled = true;
    }

    int NextIndex()
    {
        if (Sprites == null || Sprites.Length == 0) return -1;
        if (Sprites.Length == 1) return 0;
        // Only the no-repeat branch below updates lastIndex.
        if (AllowDoubled) return Random.Range(0, Sprites.Length);

        var result = 0;
        do
        {
            result = Random.Range(0, Sprites.Length);
        }
        while (result == lastIndex);

        lastIndex = result;
        return result;
    }
}
