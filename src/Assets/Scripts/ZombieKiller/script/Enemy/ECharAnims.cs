/*
 * Local aliases of CAnimatorValues constants: animator names in ECharAnims and the int layer
 * constants in EAnimationLayers.
 */
namespace ZombieKiller
{
    public static class ECharAnims
    {
        public const string Attack_type = CAnimatorValues.PARAM_ATTACK_TYPE, Attack_special = CAnimatorValues.PARAM_ATTACK_SPECIAL, Intro = CAnimatorValues.ACTION_INTRO;
    }

    public static class EAnimationLayers
    {
        public const int Attack = CAnimatorValues.LAYER_ATTACK, hitLayerLY = CAnimatorValues.LAYER_HIT;
    }
}
