using System.Text;
using UnityEngine;
using UnityEngine.UI;

// Shows the generated waves of the level being played (debug).
public class DebugLevelInfo : GlobalBehaviour<DebugLevelInfo>, IGlobal {

    [SerializeField]
    Text LabelRef;

    public bool Inited { get; set; }

    void Awake() {
        InitInstance();
    }

    public void Set(int level, WaveDataGenerated[] waves) {
        var sb = new StringBuilder();
        sb.AppendFormat("Level {0}, waves {1}\n", level, waves.Length);
        for (int i = 0; i < waves.Length; i++) {
            WaveDataGenerated w = waves[i];
            sb.AppendFormat("{0}: units {1}, friendly {2}, hp {3:0.#}\n", i, w.Units.Count, w.FriendlyNum, w.HealthSum);
        }

        if (LabelRef != null) {
            LabelRef.text = sb.ToString();
        } else {
            Debug.Log(sb.ToString());
        }
    }
}
