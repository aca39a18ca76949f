/*
 * Theme asset holding a level's unit stats, background, obstacle and dynamite sprites, shadow,
 * friendly icon and props prefab. LevelMgr loads it by the first wave's theme name.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Theme", menuName = "ValraFen/Theme")]
public class LevelTheme : ScriptableObject
{
	public UnitStats StatsCatcher;
    public UnitStats StatsBoss;

	public UnitStats[] StatsFriendly = new UnitStats[2];
	public UnitStats[] StatsEnemy = new UnitStats[4];

	public Sprite Background;
    public Sprite[] ObstaclesNormal;
    public Sprite[] ObstaclesDestroyed;
    public Sprite[] DynamiteNormal;
    public Sprite[] DynamiteDestroyed;

	public int NumProps = 2;
	public Sprite Shadow;
    public Sprite FriendlyIcon;
    public LevelProp PrefabProps;
}
