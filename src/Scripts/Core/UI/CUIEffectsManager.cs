/*
 * Central place for menu UI coin celebrations: each public method fires one CUIEffects particle
 * effect held in an inspector field and plays a matching 2D menu sound at volume 1. Reward and
 * purchase effects use the coin sound. The four upgrade-button effects and the shared general
 * effect use the smaller coin-burst sound. SetEffectHolderPositionToLast reorders the holder so it
 * draws above other UI under the same parent.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using SolvoTix;

namespace ZombieKiller 
{
    public class CUIEffectsManager : MonoBehaviour 
    {
        #region standard Unity methods
        void Awake () 
        {
            // assert section
            CAssert.IsAssigned(hourBonusEffect);
            CAssert.IsAssigned(bonusForVideoEffect);
            CAssert.IsAssigned(damageCurrencyEffect);
            CAssert.IsAssigned(ammoCurrencyEffect);
            CAssert.IsAssigned(spreadCurrencyEffect);
            CAssert.IsAssigned(reloadingCurrencyEffect);
            CAssert.IsAssigned(buyWeaponEffect);
            CAssert.IsAssigned(smallPack);
            CAssert.IsAssigned(normalPack);
            CAssert.IsAssigned(monsterPack);
            CAssert.IsAssigned(effectsHolder);
            CAssert.IsAssigned(menuRateUsHeroShooting);
		}
		#endregion

        public void SetEffectHolderPositionToLast()
        {
            // Unity UI draws later siblings on top, so moving the holder to the end of its
            // parent's children puts the effects over its siblings. Call this again if more UI is
            // added under the same parent later.
            effectsHolder.transform.SetAsLastSibling();
        }

        #region effects methods
        /// <summary>
        /// Called from menu.
        /// </summary>
        public void HourBonusEffect()
        {
            // Every effect method takes the same two steps, firing the particle effect and then
            // the sound, and none checks whether an effect is already running.
            hourBonusEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }

        public void InstallRewardEffect()
        {
            installRewardEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }

        public void BonusForVideoEffect()
        {
            bonusForVideoEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }

        /// <summary>
        /// Called from menu buttons.
        /// </summary>
        /// <param name="pParticleSystem">Particle system reference parameter.</param>
        public void GeneralCurrencyEffect(ParticleSystem pParticleSystem)
        {
            // The shared effect is pointed at the caller's particle system before firing and keeps
            // that binding until the next call replaces it.
            generalCurrencyEffect.SetParticleSystem(pParticleSystem);
            generalCurrencyEffect.CallParticleEffect();
            // The general effect uses the small burst sound, like the upgrade buttons.
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinSmallExplosionEffect, 1f);
        }

        public void DamageButtonCurrencyEffect()
        {
            // Each upgrade button has its own CUIEffects field, unlike the general effect above,
            // which is rebound on each call.
            damageCurrencyEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinSmallExplosionEffect, 1f);
        }
        public void AmmoButtonCurrencyEffect()
        {
            ammoCurrencyEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinSmallExplosionEffect, 1f);
        }
        public void SpreadButtonCurrencyEffect()
        {
            spreadCurrencyEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinSmallExplosionEffect, 1f);
        }
        public void ReloadingButtonCurrencyEffect()
        {
            reloadingCurrencyEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinSmallExplosionEffect , 1f);
        }

        /// <summary>
        /// Called from iap buttons.
        /// </summary>
        public void BuyWeaponEffect()
        {
            // Purchase effects use the full coin sound, not the small burst used by upgrade
            // buttons.
            buyWeaponEffect.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }
        public void BuySmallPackEffect()
        {
            // Small, normal and monster packs each map to their own effect field, so the caller
            // picks the method that matches the pack bought.
            smallPack.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }
        public void BuyNormalPackEffect()
        {
            normalPack.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }
        public void BuyMonsterPackEffect()
        {
            monsterPack.CallParticleEffect();
            CSingleton<CZombieKiller>.Instance.soundManager.PlayMenuSound2D(EMenuSound.CoinEffect, 1f);
        }
        #endregion

        #region variables declaration
        /// <summary>
        /// Each field below is one effect instance in the scene; the methods above only trigger
        /// them and never create or destroy them.
        /// </summary>
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects hourBonusEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects installRewardEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects bonusForVideoEffect;
        [Tooltip("Povinné! Efekt mincí, na který se může napojit particle system odkudkoliv.")]
        [SerializeField]
        private CUIEffects generalCurrencyEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects damageCurrencyEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects ammoCurrencyEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects spreadCurrencyEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects reloadingCurrencyEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects buyWeaponEffect;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects smallPack;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects normalPack;
        [Tooltip("Povinné!")]
        [SerializeField]
        private CUIEffects monsterPack;
        [Tooltip("Povinné! Reference to effect holder")]
        [SerializeField]
        private GameObject effectsHolder;

        public CAnimateAndPlaySound menuRateUsHeroShooting; // 2D cutscene asking the player to rate the game.
        #endregion
    }
}
