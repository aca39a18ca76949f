using UnityEngine;

/// <summary>
/// Holds the spell book.
/// </summary>
public class SpellLoader : GlobalBehaviour<SpellLoader>, IGlobal
{
    /// <summary>
    /// The spell book asset.
    /// </summary>
    /// <remarks>Setup via Editor, else loaded from Resources.</remarks>
    [SerializeField]
    private SpellBook spellBook = null;

    public bool Inited { get; set; }

    public SpellBook SpellBookRef
    {
        get
        {
            if (this.spellBook == null)
            {
                this.spellBook = Resources.Load<SpellBook>("SpellBook");
            }

            return this.spellBook;
        }
    }

    private void Awake()
    {
        this.InitInstance();
    }
}
