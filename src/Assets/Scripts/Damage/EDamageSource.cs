public enum EDamageSource {
    Bullet,
    Spell,
    Explosion,
    UnitAttack,
    Heal
}
