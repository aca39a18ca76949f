/*
 * Stretches the local scale to the playfield width, height or both, once on start and again
 * whenever WhichSize is assigned. After the first application, it clears its own enabled flag.
 */
using UnityEngine;

public class ScaleToSize : MonoBehaviour
{
    public enum SizeType { Width, Height, Both };

    [SerializeField]
    private SizeType whichSize;
    public SizeType WhichSize
    {
        get { return whichSize; }
        set
        {
            whichSize = value;
            OnWhichSizeChanged();
        }
    }

    private void Start()
    {
        // The serialized value skips the setter, so it is assigned through the property here to
        // apply it once.
        WhichSize = whichSize;
        enabled = false;
    }

    private void OnWhichSizeChanged()
    {
        var screen = GlobalBehaviour<ScreenHelper>.Instance;
        switch (whichSize)
        {
            case SizeType.Width:
                transform.localScale = transform.localScale.WithX(screen.PlayfieldWidth);
                break;
            case SizeType.Height:
                transform.localScale = transform.localScale.WithY(screen.PlayfieldHeight);
                break;
            case SizeType.Both:
                // With Both, only z keeps its previous scale.
                transform.localScale = new Vector3(screen.PlayfieldWidth, screen.PlayfieldHeight, transform.localScale.z);
                break;
        }
    }
}
