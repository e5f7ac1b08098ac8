using SolvoTix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZombieKiller
{
	/// <summary>
	/// Helps display all of the levels.
	/// </summary>
	public class CLevelSelect : CScrollLevelSelect<CLevel, CLevelView>
	{
		[Space(10)]
		[Header("Level Select")]
		public CLevelSelectMapManager levelSelectMapManager;
		// player cannon image on the map
		[SerializeField] private Image playerImage = null;

		/// <summary>
		/// Kept so views created later by InstantiateLevelView get the same click action. It is
		/// null until Setup assigns it.
		/// </summary>
		private UnityAction<CLevel> OnClickAction;

		private void Awake()
		{
			CAssert.IsAssigned(levelSelectMapManager);
			CAssert.IsAssigned(playerImage);
		}

		public void Setup(List<CLevel> pLevels, int pStartingLevelIndex, UnityAction<CLevel> OnClickAction)
		{
			base.Setup(pLevels, pStartingLevelIndex);

			this.OnClickAction = OnClickAction;

			levelSelectMapManager.InitialMoveBackgroundsByValue(scrollViewContent.localPosition.x);

			// Any view created during base.Setup got the action held before this call, because it
			// is assigned only afterwards. So every view is initialised again here.
			for (int i = 0; i < levelViews.Count; i++)
			{
				levelViews[i].Init(this.OnClickAction);
			}

			// set the player postion on the map
			for (int i = 0; i < levels.Count; i++)
			{
				// Only the first level flagged IsPlayer places the marker. With none flagged, the
				// image is not enabled here.
				if (levels[i].IsPlayer)
				{
					playerImage.rectTransform.localPosition = levels[i].ViewPosition + new Vector2(0, 80);
					playerImage.enabled = true;
					break;
				}
			}
		}

		protected override CLevelView InstantiateLevelView()
		{
			CLevelView newLevelView = base.InstantiateLevelView();

			if (newLevelView != null)
			{
				newLevelView.Init(OnClickAction);
			}

			return newLevelView;
		}

		protected override float ViewportPadding
		{
			get { return 400; }
		}

		protected override float ScrollViewContentWidth
		{
			// The level ratio uses float division and the cycle term uses integer division, so map
			// points must exist. Example: 350 levels over 175 points gives 20000.16 × 2 + 400 + 2
			// × 175 ≈ 40750.3.
			get { return CSingleton<CMainMenuController>.Instance.levelSelectMapConfig.GetDistanceFirstLast() * ((float)levels.Count / (float)CSingleton<CMainMenuController>.Instance.levelSelectMapConfig.GetLevelsCount()) + ViewportPadding + CSingleton<CMainMenuController>.Instance.levelSelectMapConfig.GetBetweenCyclesDistance(levels.Count); }
		}

		// pass the scroll difference to moving parralax backgrounds
		protected override void OnScroll(Vector3 scrollDelta)
		{
			// The backgrounds move by exactly the content's x delta.
			levelSelectMapManager.MoveBackgroundsByValue(scrollDelta.x);
			// set the player image as last sibling to be displayed over the map
			playerImage.rectTransform.SetAsLastSibling();
		}
	}
}
