/*
 * Registers menus and popups by their ids and shows them through two separate channels. Menu
 * requests become CMenuAction entries on a stack, and only one runs at a time, held in
 * currentProcessingMenu; each menu's OnMenuOpen or OnMenuClose callback clears it and starts the
 * next action. Popups wait in a list sorted by priority and are shown one at a time, with
 * OnPopupClose starting the next. openedMenus records menus in the order they finished opening,
 * and the first-opened and all-closed events are raised from the queue processing. Init must be
 * called before any lookup.
 */
using System;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// All Menus.
	/// </summary>
	public abstract class CMenuManager : CExtendedMonoBehaviour
	{
	
		#region Inspector variables

		/// <summary>
		/// Order matters: menus enabled by default join openedMenus in this order, after any from
		/// menusPrefabs.
		/// </summary>
		[Tooltip("Pole všech menu, které se mají načíst - Záleží na pořadí - pokud je nejake menu defaultně zapnuté, tak jeho order bude zavysli na orderu v tomhle poli.")]
		[SerializeField]
		private CMenuBase[] menus;
		[Tooltip("Pole všech menu, které se mají načíst z prefabu.")]
		[SerializeField]
		private CMenuBase[] menusPrefabs;
		
		[Tooltip("Pole všech popup menu, která jsou ve scéně.")]
		[SerializeField]
		private CMenuPopup[] popups;
		[Tooltip("Pole všech popup menu, které se mají načíst z prefabu.")]
		[SerializeField]
		private CMenuPopup[] popupPrefabs;

		#endregion

		#region Variables

		/// <summary>
		/// Keyed by GetMenuId; Dictionary.Add throws when two menus share an id.
		/// </summary>
		protected Dictionary<int, CMenuBase> menusDb = new Dictionary<int, CMenuBase>(new IntDictionaryComparer());
		private Dictionary<int, CMenuPopup> popupsDb = new Dictionary<int, CMenuPopup>(new IntDictionaryComparer());

		protected List<CMenuBase> openedMenus = new List<CMenuBase>();

		/// <summary>
		/// A stack, so the most recently pushed pending action runs next.
		/// </summary>
		private Stack<CMenuAction> queuedActions = new Stack<CMenuAction>();
		private List<CMenuPopup> queuedPopups = new List<CMenuPopup>();
		/// <summary>
		/// The action whose transition is running, or null when the menu channel is idle.
		/// </summary>
		protected CMenuAction currentProcessingMenu;
		private CMenuPopup currentProcessingPopup;
		protected bool isInited;
		/// <summary>
		/// Set once OnFirstMenuOpend has fired and cleared when OnAllMenusClosed fires, so the
		/// first event is raised once per cycle from first open to all closed.
		/// </summary>
		protected bool isPaused;

		#endregion

		#region Action event

		private System.Action<string> screenGoogleAnalyticsMenuAction;

		#endregion

		#region Properties

		public bool IsActive
		{
			get
			{
				return openedMenus.Count > 0 || currentProcessingMenu != null;
			}
		}

		public bool IsPopupsActive
		{
			get
			{
				return queuedPopups.Count > 0 || currentProcessingPopup != null;
			}
		}

		public event System.Action OnAllMenusClosed;
		public event System.Action OnFirstMenuOpend;
		public event System.Action OnAllPopupsClosed;
		public event System.Action OnFirstPopupsOpen;
		#endregion

		#region Public

		/// <summary>
		/// Menu manager init method.
		/// </summary>
		public virtual void Init()
		{
			// Runs only once. Prefab entries are instantiated under this transform, and empty
			// entries are logged and skipped. The final ProcessQueuedPopups call raises
			// OnAllPopupsClosed when nothing is queued.
			if (isInited)
			{
				return;
			}

			isInited = true;
			for (int i = 0; i < menusPrefabs.Length; i++)
			{
				if (menusPrefabs[i] == null)
					CDebug.LogError($"Polozka {i} v prefabs menumanageru není vyplněná !");
				else
					AddMenu(menusPrefabs[i], true);
			
			}

			for (int i = 0; i < menus.Length; i++)
			{
				if (menus[i] == null)
					CDebug.LogError($"Polozka {i} v menumanageru není vyplněná !");
				else
					AddMenu(menus[i], false);
			
			}

			for (int i = 0; i < popupPrefabs.Length; i++)
			{
				if (popupPrefabs[i] == null)
					CDebug.LogError($"Polozka {i} v popups menumanageru není vyplněná !");
				else
					AddPopup(popupPrefabs[i], true);
			}

			for (int i = 0; i < popups.Length; i++)
			{
				if (popups[i] == null)
					CDebug.LogError($"Polozka popups {i} v menumanageru není vyplněná !");
				else
					AddPopup(popups[i], false);
			
			}

			ProcessQueuedPopups(true);
		}

		/// <summary>
		/// Add menu to database.
		/// </summary>
		/// <param name="pMenu"></param>
		/// <param name="pDoInstantiate"></param>
		public void AddMenu(CMenuBase pMenu, bool pDoInstantiate)
		{
			CMenuBase menu;
			// The instance keeps the prefab's anchored position.
			if (pDoInstantiate)
			{
				menu = Instantiate(pMenu, trans, false);
				menu.GetComponent<RectTransform>().anchoredPosition = pMenu.GetComponent<RectTransform>().anchoredPosition;
			}
			else
			{
				menu = pMenu;
			}

			menusDb.Add(menu.GetMenuId(), menu);
			// Init returns the menu only when it is enabled by default, so only those menus start
			// as opened.
			if (menu.Init(this))
			{
				openedMenus.Add(menu);
			}
		
		}

		/// <summary>
		/// Add popup menu to database.
		/// </summary>
		/// <param name="pPopup"></param>
		/// <param name="pDoInstantiate"></param>
		public void AddPopup(CMenuPopup pPopup, bool pDoInstantiate)
		{
			CMenuPopup menu;
			if (pDoInstantiate)
			{
				menu = Instantiate(pPopup, trans, false);
				menu.GetComponent<RectTransform>().anchoredPosition = menu.GetComponent<RectTransform>().anchoredPosition;
			}
			else
			{
				menu = pPopup;
			}

			popupsDb.Add(menu.GetMenuId(), menu);
			menu.Init(this);
		}

		public virtual CMenuBase OpenMenu(int pId, bool pCloseCurrent = true, bool pPlayAnim = true)
		{
			CMenuBase menu = GetMenu(pId);
			// Closing the current menu pushes a close action first; if another action is already
			// running, the open pushed next sits above that close and runs first.
			if (pCloseCurrent)
			{
				CloseCurrentMenu();
			}

			// A menu already opening or opened is returned without being queued, and the
			// screen-tracking callback is skipped too.
			if (!CanOpenMenu(menu))
				return menu;

			Push(new CMenuAction(true, pPlayAnim, menu));

			SetScreenGoogleAnalytics(menu.GetMenuString());
			
			return menu;
		}

		public bool IsMenuActive(int pId)
		{
			CMenuBase menu = GetMenu(pId);
			return menu.IsActive;
		}

		public abstract int GetBaseMenuId();

		public CMenuBase CloseMenu(int pId, bool pPlayAnim = true)
		{
			CMenuBase menu;
			// Falls back to the popup table, so a popup closed by id goes through the menu action
			// stack.
			if (!menusDb.TryGetValue(pId, out menu))
			{
				CMenuPopup popup;
				if (!popupsDb.TryGetValue(pId, out popup))
				{
					Debug.LogError(string.Format("Menu s id {0} nebylo nalezeno v databázi", pId));
					return null;
				}
			
				menu = popup;
			}

			if (!CanCloseMenu(menu))
				return menu;

			Push(new CMenuAction(false, pPlayAnim, menu));
			return menu;
		}

		public void CloseAll(bool pPlayAnim = true)
		{
			// Drops pending actions, then queues a close for each open menu not already closing,
			// leaving a running transition to finish. With open menus A, B and C and nothing
			// running, A's close starts at once and C's sits on top, so the closing order is A, C,
			// B.
			queuedActions.Clear();

			for (int i = 0; i < openedMenus.Count; i++)
			{
				if (openedMenus[i].MenuState != CMenuBase.EMenuState.Closing)
					Push(new CMenuAction(false, pPlayAnim, openedMenus[i]));
			}
		}

		/// <summary>
		/// On menu close callback.
		/// </summary>
		/// <param name="pMenu"></param>
		/// <param name="pOpeningInterupted"></param>
		public virtual void OnMenuClose(CMenuBase pMenu, bool pOpeningInterupted)
		{
			// Clearing currentProcessingMenu before processing lets the next queued action start.
			openedMenus.Remove(pMenu);
			currentProcessingMenu = null;
			ProcessQueuedActions();
			
		}

		public void OnPopupClose(CMenuBase pMenu)
		{
			currentProcessingPopup = null;
			ProcessQueuedPopups();
		}

		/// <summary>
		/// On menu open callback.
		/// </summary>
		/// <param name="pMenu"></param>
		public virtual void OnMenuOpen(CMenuBase pMenu)
		{
			openedMenus.Add(pMenu);

			currentProcessingMenu = null;
			ProcessQueuedActions();
		}

		public virtual void CloseCurrentMenu()
		{
			// Order of precedence: a showing popup, then a menu mid-transition, then the most
			// recently opened menu; each is skipped when its AllowCloseCurrentMenu is false.
			if (currentProcessingPopup != null && currentProcessingPopup.AllowCloseCurrentMenu)
			{
				// The popup is disabled directly rather than through the action stack; its close
				// later calls OnPopupClose, which shows the next queued popup.
				currentProcessingPopup.OnBeforeDeactivate();
				currentProcessingPopup.DisableMenu();
				currentProcessingPopup = null;
			}
			else if (currentProcessingMenu != null && currentProcessingMenu.Menu.AllowCloseCurrentMenu)
			{
			
				CMenuBase menu = currentProcessingMenu.Menu;
				CloseMenu(menu.GetMenuId());
			
			}
			else if (openedMenus.Count > 0)
			{
			
				CMenuBase actMenu = openedMenus[openedMenus.Count - 1];
				if (actMenu.AllowCloseCurrentMenu)
				{
		
					CloseMenu(actMenu.GetMenuId());
				}
			}
		}

		public virtual void CloseCurrentPopup()
		{
			if (currentProcessingPopup != null)
			{
				currentProcessingPopup.OnBeforeDeactivate();
				currentProcessingPopup.DisableMenu();
				currentProcessingPopup = null;
			}
		}

		/// <summary>
		/// Popup opening.
		/// </summary>
		/// <param name="pPopupId"></param>
		/// <param name="pRepeatPopup">Pokud je již dané menu ve stacku, tak znovu se nepřidá, krom tohoto povolení.</param>
		/// <returns></returns>
		public CMenuPopup OpenPopup(int pPopupId, bool pRepeatPopup = false, bool pPlayAnim = true)
		{
            

			CMenuPopup menu;
			if (!popupsDb.TryGetValue(pPopupId, out menu))
			{
				Debug.LogError(string.Format("Popup s id {0} nebyl nalezen v databázi", pPopupId));
				return null;
			}

			// Unless pRepeatPopup is true, a popup already queued or showing is not added again,
			// and null is returned.
			if (!pRepeatPopup)
			{
				if (queuedPopups.Contains(menu) || currentProcessingPopup == menu)
					return null;
			} 
		
			// Shown at once if no popup is showing; otherwise it waits in the queue.
			queuedPopups.Add(menu);
			ProcessQueuedPopups(pPlayAnim);
		
			return menu;
		}

		public void SetMenuCallbacks(int pId, System.Action pOnMenuOpen = null, System.Action pOnBeforeMenuOpen = null, System.Action pOnMenuClose = null, System.Action pOnBeforeMenuClose = null)
		{
			CMenuBase menu = GetMenu(pId);
			if (menu != null)
				menu.SetCallbacks(pOnMenuOpen, pOnBeforeMenuOpen, pOnMenuClose, pOnBeforeMenuClose);
			
		}

		public void SetPopupCallbacks(int pId = -1, System.Action pOnMenuOpen = null, System.Action pOnBeforeMenuOpen = null, System.Action pOnMenuClose = null, System.Action pOnBeforeMenuClose = null)
		{
			CMenuPopup menu = GetPopup(pId);
			if (menu != null)
				menu.SetCallbacks(pOnMenuOpen, pOnBeforeMenuOpen, pOnMenuClose, pOnBeforeMenuClose);
			
		}

		#endregion
		#region Static

		public void SetGoogleAnalytics(Action<string> pAction)
		{
			screenGoogleAnalyticsMenuAction = pAction;
		}


		#endregion

	
		#region Get Set

		public CMenuBase GetActualMenu()
		{
			// The last entry is the menu that most recently finished opening.
			if (openedMenus.Count < 1)
			{
				return null;
			}

			return openedMenus[openedMenus.Count - 1];
		}


		public CMenuBase GetActualPopUp()
		{
			if (currentProcessingPopup == null)
			{
				return  null;
			}

			return currentProcessingPopup;
		}

		#endregion

		#region Private

		protected CMenuBase GetMenu(int pId)
		{
			CMenuBase menu;
			// Logs and returns null when the id is missing; an empty table also hints that Init
			// was not called.
			if (!menusDb.TryGetValue(pId, out menu))
			{
				Debug.LogError(string.Format("Menu s id {0} nebylo nalezeno v databázi", pId));
				if (menusDb.Count == 0)
				{
					Debug.LogError($"Zaroven menuDB je prazdne. Bud na menumamangeru nejsou zadne reference na menu a nebo jsi zapomnel provolat Init() u menumanageru.");
				}
			}
			return menu;
		}

		private CMenuPopup GetPopup(int pId)
		{
			CMenuPopup menu;
			if (!popupsDb.TryGetValue(pId, out menu))
			{
				Debug.LogError(string.Format("Popup s id {0} nebyl nalezeno v databázi", pId));
				if (popupsDb.Count == 0)
				{
					Debug.LogError($"Zaroven popupDb je prazdne. Bud na menumamangeru nejsou zadne reference na menu a nebo jsi zapomnel provolat Init() u menumanageru.");
				}
			}
			return menu;
		}

		private bool CanCloseMenu(CMenuBase pMenu)
		{
			// Closing is allowed only from Opening or Opened, and opening below only from Closing
			// or Closed, so an open can be queued behind a running close.
			return pMenu.MenuState == CMenuBase.EMenuState.Opening || pMenu.MenuState == CMenuBase.EMenuState.Opened;
		}

		private bool CanOpenMenu(CMenuBase pMenu)
		{
			return pMenu.MenuState == CMenuBase.EMenuState.Closing || pMenu.MenuState == CMenuBase.EMenuState.Closed;
		}

		#region Google Analytics

		private void SetScreenGoogleAnalytics(string pMenu)
		{
			if (screenGoogleAnalyticsMenuAction != null)
			{
				screenGoogleAnalyticsMenuAction(pMenu);
			}
		}

		#endregion

		private void Push(CMenuAction pMenu)
		{
			// OnBeforeActivate/OnBeforeDeactivate can veto the action by returning false; the
			// queue is processed either way.
			bool add = pMenu.DoOpen ? pMenu.Menu.OnBeforeActivate() : pMenu.Menu.OnBeforeDeactivate();

			if (add)
				queuedActions.Push(pMenu);

			ProcessQueuedActions();
		}

		private void ProcessQueuedActions()
		{
		
			// Discards stale actions from the top, such as an open for a menu already opened, and
			// stops at the first one that still applies.
			while (queuedActions.Count > 0)
			{
				CMenuAction queuedAction = queuedActions.Peek();
				if (queuedAction.DoOpen)
				{
					if (CanOpenMenu(queuedAction.Menu))
					{
						break;
					}

					queuedActions.Pop();
				}
				else
				{
					if (CanCloseMenu(queuedAction.Menu))
					{
						break;
					}

					queuedActions.Pop();
				}
			}
		
			// Nothing starts while another transition is running; its completion callback calls
			// this method again.
			if (queuedActions.Count > 0 && currentProcessingMenu == null)
			{
				currentProcessingMenu = queuedActions.Pop();
				// Raised when the popped action empties the stack, whether that action opens or
				// closes a menu.
				if (queuedActions.Count == 0 && OnFirstMenuOpend != null && !isPaused)
				{
					OnFirstMenuOpend();
					isPaused = true;
				}
		
				ExecuteAction(currentProcessingMenu);
			}
			else if (queuedActions.Count == 0 && currentProcessingMenu == null && openedMenus.Count == 0 && OnAllMenusClosed != null)
			{
				isPaused = false;
				OnAllMenusClosed();
			}
		}

		private void ProcessQueuedPopups(bool pPlayAnim = true)
		{
			// currentProcessingPopup is tested with Unity's object truthiness; OnFirstPopupsOpen
			// fires when exactly one popup is waiting.
			if (queuedPopups.Count > 0 && !currentProcessingPopup)
			{
				if (queuedPopups.Count == 1 && OnFirstPopupsOpen != null)
				{
					OnFirstPopupsOpen();
				}

				// Highest priority comes first: priorities 1, 5 and 3 sort to 5, 3, 1, so the
				// priority-5 popup is shown and removed from the queue.
				queuedPopups.Sort(new PriorityComparer());
				currentProcessingPopup = queuedPopups[0];
				currentProcessingPopup.OnBeforeActivate();
				currentProcessingPopup.EnableMenu(pPlayAnim);
				queuedPopups.RemoveAt(0);
			}
			else if (queuedPopups.Count == 0 && OnAllPopupsClosed != null)
			{
				OnAllPopupsClosed();
			}
		}

		#endregion

		private void ExecuteAction(CMenuAction pMenuAction)
		{
			if (pMenuAction.DoOpen)
			{
				pMenuAction.Menu.EnableMenu(pMenuAction.PlayAnim);
		
			}
			else
			{
				pMenuAction.Menu.DisableMenu(pMenuAction.PlayAnim);
			}
		}

		#region Nested

		/// <summary>
		/// One queued request to open or close a menu, with or without animation.
		/// </summary>
		public class CMenuAction
		{
			public bool DoOpen, PlayAnim;
			public CMenuBase Menu;

			public CMenuAction(bool pDoOpen, bool pPlayAnim, CMenuBase pMenu)
			{
				DoOpen = pDoOpen;
				PlayAnim = pPlayAnim;
				Menu = pMenu;
			}
		}

		public class PriorityComparer : IComparer<CMenuPopup>
		{
			public int Compare(CMenuPopup pX, CMenuPopup pY)
			{
				// Returns -1 when pX has the higher priority, placing it earlier, and 1 otherwise.
				if (pX.Priority > pY.Priority)
				{
					return -1;
				}

				return 1;
			}
		}

		#endregion
	}
}
