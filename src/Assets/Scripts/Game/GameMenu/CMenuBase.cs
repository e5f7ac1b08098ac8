/*
 * Drives one menu's show/hide cycle and reports each finished transition to its CMenuManager.
 * EnableMenu and DisableMenu set the transitional state, toggle visibility and start the Open or
 * Close coroutine, stopping any transition still running. That coroutine optionally waits for an
 * Animator state to finish, then sets the final state and calls OnOpen or OnClose, which notify
 * the manager. currentCoroutine is the shared marker of a running transition, and when it is
 * non-null at the start of a close, that close counts as interrupted. Init must run first, since
 * it binds the manager and the animator.
 */
using System.Collections;
using SolvoTix;
using UnityEngine;

namespace SolvoTix
{
	/// <summary>
	/// Base class for every menu.
	/// </summary>
	public abstract class CMenuBase : CExtendedMonoBehaviour
	{
		#region Inspector variables
		/// <summary>
		/// When false, hiding only disables the inherited canvas, so the GameObject and its scripts
		/// stay active.
		/// </summary>
		[Tooltip("Zda se má při vypínání provolat SetActive nebo deaktivovat canvas")]
		[SerializeField] private bool useSetActive = true;

		[SerializeField]
		[Tooltip("Zda-li se ma menu nastavit jako posledni v canvasu.")]
		private bool setLastSibling = true;
		[SerializeField]
		[Tooltip("Zda je menu defaultně zapnuté")]
		private bool enabledByDefault;
		[SerializeField]
		[Tooltip("Zda je menu možné vypnout pomocí CloseCurrentMenu")]
		private bool allowCloseCurrentMenu = true;
		[SerializeField]
		[Tooltip("Nepovinné. Animace.")]
		private AnimatorOverrideController overrideController;
		#endregion

		#region Variables

		protected CMenuManager manager; //Reference na menu manager
		private Animator animatorComponent; //Komponenta  animatoru na tomhle prefabu menu

		/// <summary>
		/// Non-null only while Open or Close is running, and cleared before OnOpen/OnClose run.
		/// </summary>
		protected IEnumerator currentCoroutine; //Momentalni coroutina

		/// <summary>
		/// Hashes of the Animator states that TryPlayMechanimAnim plays or watches; reaching Empty
		/// ends its wait.
		/// </summary>
		private readonly int openStateHash = Animator.StringToHash("Open");
		private readonly int closeStateHash = Animator.StringToHash("Close");
		private readonly int emptyStateHash = Animator.StringToHash("Empty");

		public bool isEscapable;
		#endregion

		#region Events

		public event System.Action OnMenuOpen;
		public event System.Action OnBeforeMenuOpen;
		public event System.Action OnBeforeMenuClose;

		public event System.Action OnMenuClose;
		#endregion

		#region Nested

		public enum EMenuState
		{
			Opened,
			Closed,
			Opening,
			Closing
		}

		#endregion

		#region Properties

		/// <summary>
		/// Menu State like opened,closed.
		/// </summary>
		public EMenuState MenuState { get; protected set; }

		/// <summary>
		/// Also true during Opening, so a menu still animating in already counts as active.
		/// </summary>
		public bool IsActive { get { return MenuState == EMenuState.Opened || MenuState == EMenuState.Opening; } }

		public bool AllowCloseCurrentMenu { get { return allowCloseCurrentMenu; } }

		#endregion

		#region Methods

		/// <summary>
		/// Init base menu.
		/// </summary>
		/// <param name="pManager"></param>
		/// <returns></returns>
		public virtual CMenuBase Init(CMenuManager pManager)
		{
			// The animator runs in unscaled time so menu animations still play when Time.timeScale
			// is zero, and it stays disabled until an animation is actually played.
			if (overrideController)
			{
				animatorComponent = GetComponent<Animator>();
				if (!animatorComponent)
				{
					animatorComponent = gameObject.AddComponent<Animator>();
				}

				animatorComponent.runtimeAnimatorController = overrideController;
				animatorComponent.updateMode = AnimatorUpdateMode.UnscaledTime;
				animatorComponent.enabled = false;
			}

			manager = pManager;
			// Returns null for menus hidden at start, which are hidden without raising close
			// events; AddMenu treats a non-null result as an already opened menu.
			if (!enabledByDefault)
			{
				MenuState = EMenuState.Closed;
				SetMenuActive(false, false);
				return null;
			}

			return this;
		}

		/// <summary>
		/// Escape klávesa pro tablet a wp;
		/// </summary>
		public virtual void OnEscape()
		{
			manager.CloseCurrentMenu();
		}

		/// <summary>
		/// Adds to the existing handlers rather than replacing them, so registering the same
		/// delegate twice makes it fire twice.
		/// </summary>
		public virtual void SetCallbacks(System.Action pOnMenuOpen = null, System.Action pOnBeforeMenuOpen = null, System.Action pOnMenuClose = null, System.Action pOnBeforeMenuClose = null)
		{
            OnBeforeMenuClose+= pOnBeforeMenuClose;
            OnMenuOpen += pOnMenuOpen;
            OnBeforeMenuOpen += pOnBeforeMenuOpen;
            OnMenuClose += pOnMenuClose;
        }

		private void SetCanvasActive(bool pState)
		{
			canvas.enabled = pState;
		}

		/// <summary>
		/// Method to open menu.
		/// </summary>
		public void EnableMenu(bool pPlayAnim = true)
		{
			if (OnBeforeMenuOpen != null)
				OnBeforeMenuOpen();
			
			MenuState = EMenuState.Opening;
			if (setLastSibling)
				trans.SetAsLastSibling();
			
			// Activation comes before StartCoroutine because Unity cannot start a coroutine on an
			// inactive GameObject; it also raises OnMenuOpen here, before the animation plays.
			SetMenuActive(true);
		
			if (currentCoroutine != null)
			{
				StopCoroutine(currentCoroutine);
			}

			currentCoroutine = Open(pPlayAnim);
			StartCoroutine(currentCoroutine);
		}

		/// <summary>
		/// Method to close menu.
		/// </summary>
		public void DisableMenu(bool pPlayAnim = true)
		{
			if (OnBeforeMenuClose != null)
				OnBeforeMenuClose();
			
			MenuState = EMenuState.Closing;
		
			// A non-null currentCoroutine means an open or close was still running; stopping it
			// skips that transition's OnOpen/OnClose, and the flag is passed on to OnClose
			// instead.
			bool closeInterupted = currentCoroutine != null;
			if (closeInterupted)
			{
				StopCoroutine(currentCoroutine);
			}

			currentCoroutine = Close(closeInterupted, pPlayAnim);
			StartCoroutine(currentCoroutine);
		}

		public virtual IEnumerator Open(bool pPlayAnim)
		{
			if (pPlayAnim)
			{
				yield return TryPlayMechanimAnim(true);
			}
			else if (animatorComponent)
			{
				// Skipping the animation jumps straight to the end (normalized time 1) of the Open
				// state.
				animatorComponent.Play(openStateHash, 0, 1);
			}

			// Cleared before OnOpen, because the manager may start the next queued transition from
			// that callback and must not see this one as still running.
			currentCoroutine = null;
			MenuState = EMenuState.Opened;

			OnOpen();
		}

		public virtual IEnumerator Close(bool pCloseInterupted, bool pPlayAnim)
		{
			if (pPlayAnim)
			{
				yield return TryPlayMechanimAnim(false);
			}
			else if (animatorComponent)
			{
				animatorComponent.Play(closeStateHash, 0, 1);
			}

			// Hides the menu and raises OnMenuClose first, then marks it Closed and notifies the
			// manager.
			SetMenuActive(false);

			currentCoroutine = null;
			MenuState = EMenuState.Closed;

			OnClose(pCloseInterupted);
		}

		protected virtual void OnClose(bool pCloseInterupted)
		{
			manager.OnMenuClose(this, pCloseInterupted);
		}

		protected virtual void OnOpen()
		{
			manager.OnMenuOpen(this);
		}

		/// <summary>
		/// Sets menu active state.
		/// </summary>
		/// <param name="pState"></param>
		protected void SetMenuActive(bool pState, bool pSendEvents = true)
		{
			// pSendEvents false lets Init hide a menu silently.
			if (pSendEvents)
			{
				if (pState)
				{
					if (OnMenuOpen != null)
						OnMenuOpen();
				}
				else
				{
					if (OnMenuClose != null)
						OnMenuClose();
				}
			}
			

			if (useSetActive)
			{
				gObject.SetActive(pState);
			}
			else
				SetCanvasActive(pState);
		}

		#endregion

		public abstract int GetMenuId();
		public abstract string GetMenuString();

		public virtual bool OnBeforeActivate()
		{
			return true;
		}

		public virtual bool OnBeforeDeactivate()
		{
			return true;
		}

		/// <summary>
		/// True only during Opening or Closing.
		/// </summary>
		public virtual bool IsLiveMenu()
		{
			if (MenuState != EMenuState.Opened && MenuState != EMenuState.Closed)
			{
				return true;
			}

			return false;
		}

		protected void CloseThisMenu()
		{
			manager.CloseMenu(GetMenuId());
		}

		protected IEnumerator TryPlayMechanimAnim(bool pOpen)
		{
			if (overrideController)
			{
				animatorComponent.enabled = true;
				AnimatorStateInfo info = animatorComponent.GetCurrentAnimatorStateInfo(0);
				float offset = 0;

				// Reversing mid-transition starts the new state at the mirrored point: an open
				// stopped at normalized time 0.3 makes the close start at 0.7.
				if (info.shortNameHash == openStateHash || info.shortNameHash == closeStateHash)
				{
					offset = 1 - info.normalizedTime;
				}

				animatorComponent.Play(pOpen ? openStateHash : closeStateHash, 0, offset);
				// Waiting one frame lets GetCurrentAnimatorStateInfo report the newly played
				// state.
				yield return null;

				while (true)
				{
					AnimatorStateInfo actualInfo = animatorComponent.GetCurrentAnimatorStateInfo(0);
					// Keeps waiting until the state passes normalized time 1, the animator
					// switches to Empty, or the animator is disabled.
					if (actualInfo.normalizedTime <= 1 && actualInfo.shortNameHash != emptyStateHash && animatorComponent.enabled)
					{
						yield return null;
					}
					else
					{
						break;
					}
				}
			}
		}
	}
}
