/*
 * Drives the level progress bar. It copies spawner progress into the bar and places one separator
 * marker per wave boundary when a level loads. It lights markers as waves advance and plays an end
 * glow once the bar finishes its last smooth fill. Every input arrives through events subscribed
 * in Start from the player state, level manager and spawner. lastSep and the separator arrays are
 * per-level state, reset in LevelChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{
    [SerializeField]
    EnergyBar TweenerRef;

    [SerializeField]
    EnergyBarBase BarRef;

    [SerializeField]
    RectTransform SeparatorParent;

    [SerializeField]
    GameObject SeparatorPrefab;

    [SerializeField]
    Sprite SeparatorOnRef;

    [SerializeField]
    RectTransform separatorEnd;

    /// <summary>
    /// Per-level parallel arrays with one entry per wave boundary, rebuilt together in
    /// LevelChanged.
    /// </summary>
    float[] separators;
    RectTransform[] separatorRefs;
    Image[] separatorSprites;

	FxMgr fxPool;

	/// <summary>
	/// Index of the highest separator already lit, or -1 when none is lit, so a marker never glows
	/// twice within a level.
	/// </summary>
	int lastSep = -1;

    void Start()
    {
        GlobalBehaviour<PlayerState>.Instance.EndlessChanged += EndlessChanged;
        GlobalBehaviour<LevelMgr>.Instance.OnLevelChanged += LevelChanged;
        GlobalBehaviour<LevelMgr>.Instance.OnWaveChanged += WaveChanged;
        GlobalBehaviour<SequenceSpawner>.Instance.OnProgress += Progress;
        GlobalBehaviour<SequenceSpawner>.Instance.OnWaitingForEnd += OnWaitingForEnd;
    }

    void EndlessChanged(bool endless)
    {
        TweenerRef.gameObject.SetActive(!endless);
    }

    void LevelChanged(int level)
	{
		TweenerRef.ValueF = 0f;
		lastSep = -1;
		// Child 0 is for background mesh
		for (int i = SeparatorParent.childCount - 1; i >= 1; --i)
		{
			DestroyImmediate(SeparatorParent.GetChild(i).gameObject);
		}
		
		separators = GlobalBehaviour<LevelMgr>.Instance.WaveSeparators;
		separatorRefs = new RectTransform[separators.Length];
		separatorSprites = new Image[separators.Length];
		for (int i = 0; i < separators.Length; ++i)
		{
			var go = Instantiate(SeparatorPrefab);
			var rect = go.GetComponent<RectTransform>();
			rect.SetParent(SeparatorParent, worldPositionStays:false);
			// Separators are fractions of the bar, e.g. 0.25, so both horizontal anchors are set
			// to that fraction and the marker sits at that point of the parent's width.
			rect.anchorMin = new Vector2(separators[i], rect.anchorMin.y);
			rect.anchorMax = new Vector2(separators[i], rect.anchorMax.y);
			separatorRefs[i] = rect;
			separatorSprites[i] = go.GetComponent<Image>();
		}
	}
	
    void WaveChanged(int wave)
    {
        // Reaching wave w lights the separator that ends wave w - 1, so wave 1 lights index 0;
        // wave 0 and waves past the last separator are ignored.
        int index = wave - 1;
        if (index < 0) return;
        if (index >= separatorRefs.Length) return;

        if (index > lastSep)
        {
            if (fxPool == null)
                fxPool = GlobalBehaviour<FxGuiMetaMgr>.Instance.GetAndAddPool<FxGuiProgressGlow>();
            fxPool.Spawn(separatorRefs[index].position + new Vector3(0f, -0.2f, 0f));
            separatorSprites[index].sprite = SeparatorOnRef;
            lastSep = index;
        }
    }

    void OnWaitingForEnd()
    {
        // One-shot: the handler removes itself after it fires.
        BarRef.OnSmoothChangeFinished += BarRef_OnSmoothChangeFinished;
    }

    void BarRef_OnSmoothChangeFinished()
    {
        // The pool is fetched lazily and shared with WaveChanged.
        if (fxPool == null)
            fxPool = GlobalBehaviour<FxGuiMetaMgr>.Instance.GetAndAddPool<FxGuiProgressGlow>();
        fxPool.Spawn(separatorEnd.position);
        fxPool.Spawn(separatorEnd.position);
        BarRef.OnSmoothChangeFinished -= BarRef_OnSmoothChangeFinished;
    }
	
	public void Progress(float val)
	{
        TweenerRef.ValueF = val;
	}
}
