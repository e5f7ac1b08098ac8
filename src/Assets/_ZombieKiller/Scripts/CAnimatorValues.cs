/*
 * Holds the shared names and numbers used to drive Unity Animator controllers: parameter and
 * trigger names, layer indexes and default cross-fade timing.
 */
using UnityEngine;


namespace ZombieKiller
{
	public static class CAnimatorValues {

		
		// General Params.
		public const string PARAM_ALIVE				= "Alive";
		public const string PARAM_STATE				= "State";
		public const string PARAM_HIT_X				= "Hit_x";
		public const string PARAM_HIT_Y				= "Hit_y";
		public const string PARAM_ATTACK_TYPE		= "Attack_type";
        public const string PARAM_ATTACK_SPECIAL	= "Attack_special";

        // General Actions.
        public const string ACTION_GETUP			= "Getup";
		public const string ACTION_FALL				= "Fall";
		public const string ACTION_ATTACK			= "Attack";
		public const string ACTION_FORCE_END_ATTACK	= "ForceEndAttack";
		public const string ACTION_HIT				= "Hit";
		public const string ACTION_DEAD				= "Dead";

        public const string ACTION_INTRO             = "Intro";

        // Layers Indexes
        public const int LAYER_STATE = 1;
		public const int LAYER_MOVEMENT = 2;
		public const int LAYER_ATTACK = 3;
		public const int LAYER_HIT = 4;

        // Cross Fade Time
        public const float DEFAULT_ANIM_TIME = 0.5f;
        public const float DEFAULT_ANIM_DELAY = 0.1f;
	}
}
