/*
 * Drives a usable shop item; the only effect shown is healing from a first-aid kit. When the
 * weapon controller reports Attacking and attackRate seconds have passed, Update starts the
 * "Attack" animation, but only if the item is a first-aid kit and the player can be healed.
 * Animation events then call animation_OnUse, which heals and spends one item, and
 * animation_AfterUse, which hides the hands and item once stock runs out. InitWeaponConfig has to
 * run first.
 */
using UnityEngine;
using SolvoTix;

namespace ZombieKiller
{
	[RequireComponent(typeof(Animator))]

	public class CFPSWeaponUsable : CFPSWeaponBase
	{
		
		#region Instance variables and constants

		private CConfigPlayerWeaponUsable configWeapon;

		//Animations
		[SerializeField]
		private bool useUseItemAnim;
		[Tooltip("Povinne! Reference to useItem animation clip")]
		[SerializeField()]
		AnimationClip useAnimationClip;

		[SerializeField]
		private bool useDrawItemAnim;
		[Tooltip("Povinne! Reference to draw Item animation clip")]
		[SerializeField()]
		AnimationClip drawAnimationClip;

		[Tooltip("Povinne! Refference to usable Weapon object")]
		[SerializeField()]
		GameObject usableWeaponReference;

		[Tooltip("Povinne! Refference to skinned mesh renderer of player hands")]
		[SerializeField()]
		SkinnedMeshRenderer meshRendererHands;

		/// <summary>
		/// Read-only shortcut to the config's effect amount, which Use applies as healing.
		/// </summary>
		private int effectNumber {
			get {
				return configWeapon.effectNumber;
			}
		}
		#endregion Instance variables and constants

		#region Unity methods
		/// <summary>
		/// nextAttack advances even when the item cannot be used, and the return to Idle happens
		/// either way unless repeatOnHold is set.
		/// </summary>
		void Update()
		{
			if (!weaponInitialized || !weaponSwitchedOn)
				return;
			
			if ((WeaponController.State == EWeaponState.Attacking) && (Time.time > nextAttack)){
				SetAnimatorToDefault();
				nextAttack = Time.time + configWeapon.attackRate;

				if(CanUseItem())
					UseItem();

				ActionAfterUse();
			}
		}

		#endregion Unity methods

		#region Public methods
		public override void ActivateWeapon(bool pActivated)
		{
			if (pActivated)
			{
				gameObject.SetActive(true);
				SetInitialCrosshair();
			}else{
				gameObject.SetActive(false);

			}
		}

		/// <summary>
		/// Animation event: the healing is applied before the stock is spent, so the count read
		/// afterwards already reflects this use.
		/// </summary>
		public void animation_OnUse(){
			Use();
			DecreaseNumberOfItems();

			if (!configWeapon.repeatOnHold) SetIdle();
		}

		/// <summary>
		/// When no items are left, hides the hands and the item object and tells the quick bar to
		/// act on EShopItemID.None.
		/// </summary>
		public void animation_AfterUse(){
			if (weaponIsShopItem) {
				int numberOfRemainingObjects = CSingleton<CZombieKiller>.Instance.ShopItemDataManager.GetPlayerShopItemData(configWeapon.shopItemID).count;

				if (numberOfRemainingObjects == 0) {
					meshRendererHands.enabled = false;
					usableWeaponReference.SetActive (false);
					CSingleton<CGameController>.Instance.hud.gameQuickBar.TryPlayActionOfButtonWithID(EShopItemID.None);
				}
			}
		}

		/// <summary>
		/// Any other config type only logs an error; weaponInitialized stays false and Update does
		/// nothing.
		/// </summary>
		public override void InitWeaponConfig(CConfigPlayerWeaponBase weaponConfig)
		{
			if (weaponConfig is CConfigPlayerWeaponUsable)
			{
				configWeapon = (CConfigPlayerWeaponUsable)weaponConfig;
				InitialCheck();

			    weaponIsShopItem = configWeapon.isShopItem;
				weaponSwitchedOn = true;
				weaponInitialized = true;
			}else{
				CDebug.LogError("CFPSWeaponUsable -> InitWeaponConfig failed-> config is not CConfigPlayerWeaponUsable");
			}
		}


		public override void OnIdleActions()
		{
			// not used
		}

		public override bool CanReload()
		{
			return false;
		}

		public override void StartReload()
		{
			// not used
		}

		public override void CheckHudForWeaponType()
		{
			CSingleton<CGameController>.Instance.hud.AdjustHudForWeaponType(configWeapon.WeaponType, weaponIsShopItem);
		}

		public override void DoSwitchOn()
		{
			weaponSwitchedOn = true;

			SetAnimatorToDefault();
			animator.Play("Draw", -1, 0f);  
			CheckHudForWeaponType();
		}

		public override void DoSwitchOff()
		{
			weaponSwitchedOn = false;

			SetAnimatorToDefault();
			animator.Play("SwitchOff", -1, 0f);
		}

		public override void OnGameEnd(bool playerSurvived)
		{
			if (playerSurvived)
			{
				SetAnimatorToDefault();
				animator.Play("Idle", -1, 0f);
			}else{
				weaponSwitchedOn = false;

				SetAnimatorToDefault();
				animator.Play("Death", -1, 0f);
			}
		}

		public override bool SetAiming(bool pState)
		{
			return false;
		}

		#endregion Public methods

		#region Private methods

		protected override void SetInitialCrosshair()
		{ 
			if (configWeapon.crosshair == ECrosshairType.NONE)
			{
				WeaponController.enabledCrosshair = false;
				CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(false);
			}else{
				WeaponController.enabledCrosshair = true;
				CSingleton<CGameController>.Instance.hud.crosshair.SetVisibility(true);
			}
		}

		private void InitialCheck()
		{
			CAssert.IsAssigned(meshRendererHands);
			CAssert.IsAssigned(usableWeaponReference);

			if (useUseItemAnim)
				CAssert.IsAssigned(useAnimationClip);	
			if (useDrawItemAnim)
				CAssert.IsAssigned(drawAnimationClip);	
		}

		private void ActionAfterUse()
		{
			if(! configWeapon.repeatOnHold) SetIdle();
		}

		/// <summary>
		/// True only for a first-aid kit while the player controller reports the player can be
		/// healed. It does not check weaponIsShopItem, whereas Use does.
		/// </summary>
		private bool CanUseItem(){

			if (configWeapon.shopItemID == EShopItemID.FirstAidKid) {
				if (CSingleton<CGameController>.Instance.playerController.CanHealPlayer() ) {
					return true;
				} else

					return false;
			} else
				return false;
		}
			
		/// <summary>
		/// Heals by the config's effectNumber and plays the first-aid sound, only for a shop-item
		/// first-aid kit.
		/// </summary>
		private void Use() {
			if (weaponIsShopItem && configWeapon.shopItemID == EShopItemID.FirstAidKid) {
				CSingleton<CGameController>.Instance.playerController.HealPlayerBy(configWeapon.effectNumber);
				CSingleton<CZombieKiller>.Instance.soundManager.PlayPlayerSound2D(EGamePlayerSounds.UseFirstAid);
			}
		}

		private void SetIdle(){
			CSingleton<CGameController>.Instance.playerController.weaponController.SetState(EWeaponState.Idle);
		}

		private void SetAnimatorToDefault(){
			animator.speed = 1.0f;
		}

		private void UseItem() {
			EffectsOfItemUse();
		}

		/// <summary>
		/// The stored stock is spent only when the debug infinite-ammo flag is off, while the
		/// quick-bar button is refreshed in both cases.
		/// </summary>
		private void DecreaseNumberOfItems() {
			if (weaponIsShopItem && configWeapon.shopItemID != EShopItemID.None) {
				if (!CScriptableSingleton<CConfigDebug>.Instance.infinityAmmo) {
					CSingleton<CZombieKiller>.Instance.ShopItemDataManager.UseShopItem(configWeapon.shopItemID);
				}
				CSingleton<CGameController>.Instance.hud.gameQuickBar.TryRefreshButtonWithID(configWeapon.shopItemID);
			}
		}

		/// <summary>
		/// Scales the draw and use clips to fit slightly within attackRate. For example, 0.6 + 0.9
		/// = 1.5 s with an attackRate of 1.5 s gives speed 1.05. When both clips are missing, the
		/// speed stays at 1.
		/// </summary>
		private void EffectsOfItemUse() {
			animator.SetTrigger("Attack");

			float clipsLength = (drawAnimationClip != null ? drawAnimationClip.length : 0f) + (useAnimationClip != null ? useAnimationClip.length : 0f);
			if (clipsLength > 0f)
				animator.speed = 1.05f * (clipsLength / (configWeapon.attackRate));
		}

		void OnDestroy()
		{
		}

		#endregion Private methods

		 
	}
}
