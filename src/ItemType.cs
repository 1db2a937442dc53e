/// <summary>
/// Pickup kinds: health, power, gold, individual guns, the saw, and random drops.
/// </summary>
public enum ItemType
{
    Hp,
    Power,
    Gold,
    AssaultGun,
    ShotGun,
    RocketLauncer,
    LaserGun,
    Sniper,
    MachineGun,
    Saw,
    Random,
    RandomBullets,
}
