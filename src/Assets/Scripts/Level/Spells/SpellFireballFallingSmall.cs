// One of the smaller fireballs following the first; its size, speed and radius are the prefab's.
public class SpellFireballFallingSmall : SpellFireballFalling {
}
