/*
 * Consumable shop item asset that adds a gift-pack quantity and a purchasable quantity to the
 * CConfigShopItemBase fields.
 */
using UnityEngine;

namespace ZombieKiller
{
    [CreateAssetMenu(menuName = "Configs/Consumable Shop Item")]
	public class CConfigConsumableShopItem : CConfigShopItemBase
	{
		[Header("<<<CONSUMABLE REGION>>>")]
		[Space(10)]
		[Tooltip("Number of items in gift pack.")]
		[Space(10)]
		public int numberInGiftPack;
		[Tooltip("Number of available items for purchase.")]
		public int numberToBuy;
	}
}
