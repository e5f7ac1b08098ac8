/*
 * Plays a delayed hit sound chosen by the inspector-set material. Only Metal produces a sound,
 * 0.08 seconds after the call, through an audio handle bound to this object.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
	public class CHitMaterialSound : MonoBehaviour
	{
		[SerializeField]
		private TargetMaterial targetMaterial = TargetMaterial.None;

		private CAudioHandle audioHandle;

		void Awake ()
		{
			// None is the default, so a field left unset is reported at startup.
			if (this.targetMaterial == TargetMaterial.None)
			{
				Debug.LogError ("You did not assigned target material ... HitMaterialSound script -> Awake initialization check");
			}
			
			this.audioHandle = new CAudioHandle(this.gameObject);
		}

		public void PlayHitSound()
		{
			switch (this.targetMaterial)
			{
				case TargetMaterial.Metal:
					this.Timer(delegate(){ CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound3D (EGameEnemyAdditionalSounds.MutantShieldHit, audioHandle);}, 0.08f);
					break;
				default:
					break;
			}
		}

		enum TargetMaterial
		{
			None, Metal
		}
	}
}
