/*
 * Keeps the gun select screen's day label current and shifts five UI blocks up to make room for a
 * banner. Awake records each block's original bottom and top Y offsets. Every MovePanels call
 * moves the blocks from those baselines by the banner height scaled to an 810-unit reference, so
 * GetOriginalOffsets must run before any banner callback, and repeated calls don't add up. The
 * label is rebuilt on each language change.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
	public class CGunSelectController : CExtendedMonoBehaviour
	{

		#region Parameters

		[Tooltip("Povinne. Reference na text o poctu dnu."), SerializeField]
		private Text dayText;


		[Tooltip("Povinne. Reference na gun select menu manager."), SerializeField]
		public CGunSelectMenuManager gunSelectMenuManager;

        [Tooltip(""), SerializeField]
        public CLevelController levelController;

        [SerializeField]
        public CCoinsController coinsController;

        [Space(10)]
        [Tooltip("Povinne. Reference to panel below Rect Transform."), SerializeField]
        public RectTransform panelBelowRectTransform;
		/// <summary>
		/// Original Y offsets captured once in Awake; each block's pair is the baseline for every
		/// move.
		/// </summary>
		private float panelBelowOrigOffsetMinY;
		private float panelBelowOrigOffsetMaxY;

		[Tooltip("Povinne. Reference to locked block Rect Transform."), SerializeField]
		public RectTransform lockedBlockRectTransform;
		private float lockedBlockOrigOffsetMinY;
		private float lockedBlockOrigOffsetMaxY;

		[Tooltip("Povinne. Reference to guns block Rect Transform."), SerializeField]
		public RectTransform gunsBlockRectTransform;
		private float gunsBlockOrigOffsetMinY;
		private float gunsBlockOrigOffsetMaxY;

		[Tooltip("Povinne. Reference to guns GoLeft button."), SerializeField]
		public RectTransform gunsLeftRectTransform;
		private float gunsLeftOrigOffsetMinY;
		private float gunsLeftOrigOffsetMaxY;

		[Tooltip("Povinne. Reference to guns GoRight button."), SerializeField]
		public RectTransform gunsRightRectTransform;
		private float gunsRightOrigOffsetMinY;
		private float gunsRightOrigOffsetMaxY;
		#endregion Parameters

		#region Unity callbacks

		private void Awake()
		{
            // Replaces the inspector reference with the component on this GameObject.
            coinsController = GetComponent<CCoinsController>();
            CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;
			Refresh();

			GetOriginalOffsets();
		}

		private void OnDestroy()
		{
            // The translation singleton may already be gone during teardown, so the handler is
            // removed only if it still exists.
            if (!CSingleton<CTranslation>.IsNull)
            {
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= OnLanguageChanged;
            }

        }
		#endregion Unity callbacks


		public void Refresh()
		{
			CPlayerData data = CSingleton<CZombieKiller>.Instance.GetPlayerData();
			// Label is the translated "GunSelected.Day" word, a space, and the current day number.
			dayText.text = CSingleton<CTranslation>.Instance.GetText("GunSelected.Day") + " " + data.GetDay();
		}

		public void OnBannerLoaded(Vector2 pBannerSize)
		{
            // Snaps with zero duration when the fast flag is set, otherwise tweens over half a
            // second.
            if (CSingleton<CZombieKiller>.Instance.movePanelsOnBannerFast)
            {
                MovePanels(pBannerSize, 0f);
            }
            else
            {
                MovePanels(pBannerSize, 0.5f);
            }
			
		}

		public void MovePanels(Vector2 pBannerSize,float time)
		{
			// Converts the banner's pixel height to units of an 810-high reference: a 100 px
			// banner on a 1620 px screen gives 50.
			float referenceHeight = pBannerSize.y / Screen.height * 810;
			TweenPanel(panelBelowRectTransform, panelBelowOrigOffsetMinY, panelBelowOrigOffsetMaxY, referenceHeight, time);
			TweenPanel(lockedBlockRectTransform, lockedBlockOrigOffsetMinY, lockedBlockOrigOffsetMaxY, referenceHeight,time);
			TweenPanel(gunsBlockRectTransform, gunsBlockOrigOffsetMinY, gunsBlockOrigOffsetMaxY, referenceHeight,time);
			// The arrow buttons move by half that height in the opposite direction, -25 for a
			// height of 50.
			TweenPanel(gunsLeftRectTransform, gunsLeftOrigOffsetMinY, gunsLeftOrigOffsetMaxY, -(referenceHeight/2), time);
			TweenPanel(gunsRightRectTransform, gunsRightOrigOffsetMinY, gunsRightOrigOffsetMaxY, -(referenceHeight / 2), time);
		}


		private void OnLanguageChanged(CTranslation pTranslationText)
		{
			Refresh();
		}

		private void TweenPanel(RectTransform rect, float origMinOffsetY, float origMaxOffsetY, float referenceHeight, float time)
		{
			// Near-zero durations skip tweening and set the final offsets directly.
			if (time <= 0.01f)
			{
				MoveRectTransformMinYOffset(rect, origMinOffsetY + referenceHeight);
				MoveRectTransformMaxYOffset(rect, origMaxOffsetY + referenceHeight);
			}
			else
			{
				// Both tweens start from the stored original, not the current offset, and shift
				// the bottom and top by the same amount, so the block keeps its height.
				LeanTween.value(rect.gameObject, x => { MoveRectTransformMinYOffset(rect, x); }, origMinOffsetY, origMinOffsetY + referenceHeight, time);
				LeanTween.value(rect.gameObject, x => { MoveRectTransformMaxYOffset(rect, x); }, origMaxOffsetY, origMaxOffsetY + referenceHeight, time);
			}
		}

		private void MoveRectTransformMinYOffset(RectTransform rect, float value)
		{
			// Only Y changes; X is kept.
			rect.offsetMin = new Vector2(rect.offsetMin.x, value);
		}

		private void MoveRectTransformMaxYOffset(RectTransform rect, float value)
		{
			rect.offsetMax = new Vector2(rect.offsetMax.x, value);
		}

		private void GetOriginalOffsets()
		{
			RectTransform rect;

			rect = panelBelowRectTransform;
			panelBelowOrigOffsetMinY = rect.offsetMin.y;
			panelBelowOrigOffsetMaxY = rect.offsetMax.y;

			rect = lockedBlockRectTransform;
			lockedBlockOrigOffsetMinY = rect.offsetMin.y;
			lockedBlockOrigOffsetMaxY = rect.offsetMax.y;

			rect = gunsBlockRectTransform;
			gunsBlockOrigOffsetMinY = rect.offsetMin.y;
			gunsBlockOrigOffsetMaxY = rect.offsetMax.y;

			rect = gunsLeftRectTransform;
			gunsLeftOrigOffsetMinY = rect.offsetMin.y;
			gunsLeftOrigOffsetMaxY = rect.offsetMax.y;

			rect = gunsRightRectTransform;
			gunsRightOrigOffsetMinY = rect.offsetMin.y;
			gunsRightOrigOffsetMaxY = rect.offsetMax.y;
		}
	}
}
