using UnityEngine;

namespace ZombieKiller
{
    public class CConfigShopItemBase : ScriptableObject
    {
		[Space(10)]
		[Header("<<<GENERAL REGION>>>")]
		[Tooltip("Shop item ID.")]
		[Space(10)]
		public EShopItemID ShopItemID;

		[Tooltip("Shop item TYPE.")]
		public EShopItemType ShopItemType;

        [Tooltip("Id nadpisu v translation souboru.")]
        public string headerTextTranslationId;

		[Space(3)]
		public Sprite quickBarButtonSprite;
		public Sprite shopIconSprite;

		[Space(7)]
		[Tooltip("Price of shop item.")]
		public int price;
		[Tooltip("Item available from Day X - Both in Shop to buy and for player to use")]
		public int availableFromDay;

		/// <summary>
		/// Check if item is available in dependence on player actual day
		/// </summary>
		/// <returns>Signalize if item is available</returns>
		public bool IsAvailable()
		{
			return CZombieKiller.Instance.GetPlayerData().GetDay() >= this.availableFromDay;
		}
    }
}
