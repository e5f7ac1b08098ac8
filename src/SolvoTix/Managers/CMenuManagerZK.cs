/*
 * Wraps the shared menu manager so that opening or closing a menu is refused while the shown menu
 * is still opening or closing, or while another menu is being processed. It also adds a lookup of
 * opened menus by game menu id. OpenMenu and CloseCurrentMenu share the same guard, which reads
 * the actual menu's state and IsProcessingMenu before handing the call to the base class.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller
{
    public class CMenuManagerZK : CMenuManager
    {
        [SerializeField]
        private EGameMenuId baseMenuId;

        /// <summary>
        /// Matches each opened menu's object name against the enum member's name. A menu is found
        /// only if its object is named exactly like the id, e.g. "MainMenu_GunSelect" for
        /// EGameMenuId.MainMenu_GunSelect.
        /// </summary>
        public bool IsMenuWithIdOpened(EGameMenuId pId)
        {
            for (int i = 0; i < openedMenus.Count; i++)
            {
                if (openedMenus[i].name.Equals(pId.ToString()))
                    return true;
            }

            return false;
        }

        public override int GetBaseMenuId()
        {
            return (int)baseMenuId;
        }

        public override CMenuBase OpenMenu(int pId, bool pCloseCurrent = true, bool pPlayAnim = true)
        {
            CMenuBase actualMenu = GetActualMenu();

            if (actualMenu != null)
            {
                // Rejects the request instead of queueing it, so callers get null back and their
                // menu is not opened while a transition runs.
                if (actualMenu.MenuState == CMenuBase.EMenuState.Opening || actualMenu.MenuState == CMenuBase.EMenuState.Closing || IsProcessingMenu())
                {
                    return null;
                }
            }
            return base.OpenMenu(pId, pCloseCurrent, pPlayAnim);
        }

        public override void CloseCurrentMenu()
        {
            CMenuBase actualMenu = GetActualMenu();

            if (actualMenu != null)
            {
                if (actualMenu.MenuState == CMenuBase.EMenuState.Opening || actualMenu.MenuState == CMenuBase.EMenuState.Closing || IsProcessingMenu())
                {
                    return;
                }
            }
            base.CloseCurrentMenu();
        }

        /// <summary>
        /// True only when a menu is being processed and its DoOpen or PlayAnim flag is set. With no
        /// processing menu it is false.
        /// </summary>
        public bool IsProcessingMenu()
        {
            if (currentProcessingMenu != null)
            {
                return currentProcessingMenu.DoOpen || currentProcessingMenu.PlayAnim;
            }
            return false;
        }
    }
}
