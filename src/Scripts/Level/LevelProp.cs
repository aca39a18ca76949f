/*
 * Empty MonoBehaviour base class. Cobweb and LevelPropCurtain derive from it.
 */
using UnityEngine;

public class LevelProp : MonoBehaviour {

}
