// Stand-in for Energy Bar Toolkit (Unity asset): a bar value 0..1 whose shown value follows it smoothly, with the smooth-change event.
using System;
using UnityEngine;

public class EnergyBarBase : MonoBehaviour
{
    public event Action OnSmoothChangeFinished;

    protected void RaiseSmoothChangeFinished()
    {
        if (this.OnSmoothChangeFinished != null)
        {
            this.OnSmoothChangeFinished();
        }
    }
}

public class EnergyBar : EnergyBarBase
{
    // Shown-value change per second.
    public float effectSmoothChangeSpeed = 0.5f;

    float valueF;
    float shown;

    public float ValueF
    {
        get { return this.valueF; }
        set { this.valueF = Mathf.Clamp01(value); }
    }

    // The value the bar shows now, moving toward ValueF.
    void Update()
    {
        if (this.shown == this.valueF)
        {
            return;
        }
        this.shown = Mathf.MoveTowards(this.shown, this.valueF, this.effectSmoothChangeSpeed * Time.deltaTime);
        if (this.shown == this.valueF)
        {
            this.RaiseSmoothChangeFinished();
        }
    }
}

namespace EnergyBarToolkit
{
    // Draws a bar as a row of repeated icons (one per unit of hp).
    public class RepeatedRendererUGUI : MonoBehaviour
    {
        public int repeatCount = 10;
    }
}
