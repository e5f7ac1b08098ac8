/*
 * Popup menu with a priority; its close notifies the manager's popup queue instead of the menu
 * stack, and its open reports nothing.
 */
namespace SolvoTix
{
	using UnityEngine;

	public abstract class CMenuPopup : CMenuBase
	{
		[SerializeField]
		private int priority;


		public int Priority => priority;

		protected override void OnOpen()
		{
		}

		protected override void OnClose(bool pCloseInterupted)
		{
			manager.OnPopupClose(this);
		}
	}

}
