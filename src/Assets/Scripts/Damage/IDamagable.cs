public interface IDamagable {
    void ApplyDamage(float dmg, EDamageSource source, bool overTime = false);
}
