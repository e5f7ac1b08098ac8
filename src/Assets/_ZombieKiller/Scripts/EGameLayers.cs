/*
 * Game layer numbers by name; Ragdoll is 13.
 */
namespace ZombieKiller
{
    public enum EGameLayers
    {
        Ragdoll = 13
    }
}
