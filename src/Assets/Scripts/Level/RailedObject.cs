/*
 * Holds a serialized rail index. Assigning Rail calls an empty change hook, and OnValidate
 * reassigns the field so that edits made in the editor pass through the setter.
 */
using UnityEngine;

public class RailedObject : MonoBehaviour {
	[SerializeField]
	private int rail;

	public int Rail {
		get {
			return this.rail;
		} set {
            this.rail = value;
            OnRailChanged();
        }
	}

    private void OnValidate() {
        this.Rail = this.rail;
    }

    private void OnRailChanged() {
        
    }
}
