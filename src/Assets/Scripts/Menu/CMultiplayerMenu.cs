/*
 * Fills in the multiplayer screen's message before it activates: the generic unavailable text,
 * replaced by a next-update text with the configured date when that setting is not empty.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller {
	public class CMultiplayerMenu : CMenuBaseZK {
		[SerializeField]
		private Text unavailableMessage;

		public override bool OnBeforeActivate() {
			string nextUpdateDate = CSingleton<CZombieKiller>.Instance.settings.nextUpdateDate;

			unavailableMessage.text = CSingleton<CTranslation>.Instance.GetText("MainMenu.Multiplayer.Unavailable");

			if (nextUpdateDate.Length > 0) {
				unavailableMessage.text = CSingleton<CTranslation>.Instance.GetText("MainMenu.Multiplayer.NextUpdate", nextUpdateDate);
			}

			return base.OnBeforeActivate();
		}
	}
}
