/*
 * Base class for things that can be targeted. Marking passes the target to the player attack,
 * CanBeMarked is false while the object is dead, and IsMarked always reads false.
 */
using UnityEngine;

public abstract class Targetable : MonoBehaviour {
	public bool IsMarked {
		get {
			return false;
	    }
    }

	public bool CanBeMarked {
		get {
			return !IsDead;
	    }
    }

    public bool IsDead;

    public Vector3 Offset = Vector3.zero;

    /// <summary>
    /// Clearing IsDead makes CanBeMarked true again.
    /// </summary>
    public void ResetState() {
		IsDead = false;
	}

	public virtual void Mark() {
		GlobalBehaviour<PlayerAttack>.Instance.Attack(this);
	}

	public virtual void Unmark() {
		// do nothing
	}
}
