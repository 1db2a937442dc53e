/*
 * Gun stats: damage, frequency, accuracy, reload and charger, numbered from 0.
 */
namespace Zombie3D
{
    public enum GunAttributeType
    {
        Damage = 0,
        Frequency,
        Accuracy,
        Reload,
        Charger,
    }
}
