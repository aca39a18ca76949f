/*
 * Drives a decaying shear wobble on a set of materials. StartEffect sets the amplitudes, Update
 * writes a sine shear to each material while they decay, and StopEffect zeroes both the amplitudes
 * and the shader values.
 */
using UnityEngine;

public class AnimateWobbleMaterial : MonoBehaviour {
	[SerializeField]
    private Material[] matRef;

	private float scaleX;
	private float scaleY;
	private int hashH = -1;
    private int hashV = -1;

    /// <summary>
    /// Update and StopEffect use these property IDs, which stay -1 until Start runs.
    /// </summary>
    private void Start() {
		hashH = Shader.PropertyToID("_HorizontalShear");
		hashV = Shader.PropertyToID("_VerticalShear");
    }

    [ContextMenu("Start Effect")]
    public void StartEffect() {
		this.scaleX = 1.5f;
		this.scaleY = 0.5f;
    }

    public void StopEffect() {
		this.scaleX = 0f;
		this.scaleY = 0f;
		for (int i = 0; i < this.matRef.Length; i++) {
            this.matRef[i].SetFloat(this.hashH, 0);
        }
		for (int i = 0; i < this.matRef.Length; i++) {
            this.matRef[i].SetFloat(this.hashV, 0);
        }
    }

    void OnDisable() {
        this.StopEffect();
    }

    private void Update ()
	{
		if (scaleX > 0f) {
			// The amplitude falls by 0.75 per second, so 1.5 lasts 2 s and 0.5 lasts about 0.67 s.
			// The horizontal shear peaks at 1.5/10 = 0.15 and the vertical at 0.5/19 ≈ 0.026, both
			// oscillating at 11 rad/s.
			scaleX -= Time.deltaTime * 0.75f;
			float scale = Mathf.Sin(Time.time * 11f) / 10f * scaleX;
			for (int i = 0; i < matRef.Length; i++) {
	            matRef[i].SetFloat(hashH, scale);
	        }
		}

		if (scaleY > 0f) {
			scaleY -= Time.deltaTime * 0.75f;
			float scale = Mathf.Sin(Time.time * 11f) / 19f * scaleY;
			for (int i = 0; i < matRef.Length; i++) {
	            matRef[i].SetFloat(hashV, scale);
	        }
		}
	}
}
