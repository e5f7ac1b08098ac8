using SolvoTix;
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace ZombieKiller
{
	/// <summary>
	/// Scrolls a holder of three backgrounds that leapfrog each other to form an endless parallax
	/// strip. Each background also gets random burn, tear, coffee and blood decals.
	/// </summary>
	public class CLevelSelectMapManager : MonoBehaviour
	{
		[SerializeField] private CLevelSelect levelSelect = null;
		// holder for backgrounds used for moving the level select view
		[SerializeField] private GameObject mapBackgroundsHolder = null;
		/// <summary>
		/// Indices 0 to 2 are used directly and wrapping moves by 3 widths, so three entries are
		/// expected. Each decal image array is indexed the same way and needs one entry per
		/// background.
		/// </summary>
		[SerializeField] private RectTransform[] rectMapBackgrounds = null;
		// Images used for random rendering to map on each background
		[Header("Map Manager Images")]
		[SerializeField] private Image[] burnImages = null;
		[SerializeField] private Image[] tearImages = null;
		[SerializeField] private Image[] bloodImages = null;
		[SerializeField] private Image[] coffeeImages = null;
		// Sprites that need to be assigned to level views
		[Header("Sprites for LevelViews")]
		[Space(8)]
		public Sprite[] normalRoundSprites = null;
		public Sprite[] pathSprites = null;
		[Space(8)]
		public Sprite bossRoundTagSprite = null;
		public Sprite bonusRoundTagSprite = null;
		public Sprite bonusRoundSprite = null;
		public Sprite regionArrowSprite = null;
		public BossSprite[] bossSprites = null;
		public MapRegion[] mapRegions = null;
		public OnMapItems[] mapItems = null;
		// additional colors for level views 
		[Header("Colors for LevelViews")]
		public Color normalTextColor = new Color();
		public Color bonusTextColor = new Color();
		public Color bossTextColor = new Color();
		// the scaled screen width padding, how much from back_1 need to move before swapping
		private const int backgroundWidth = 1680;
		/// <summary>
		/// Set only in InitializeMapManager, which must run before scrolling. Example: at a screen
		/// height of 1080 it is 1080 / 810 × 1680 × 1.7 = 3808; at 810 it is 2856.
		/// </summary>
		private float borderValue;
		// how much the on map effects can chance each background move and scale them up and down only but not swap them if count is 3
		private int chanceToShowEffect = 75;
		private int chanceToShowBottomBurnEffect = 50;
		private int chanceToShowBottomTatteredEffect = 50;
		private int chanceToShowCoffeeEffect = 30;
		private int chanceToShowBloodEffect = 40;

		private void Awake()
		{
			CAssert.IsAssigned(bossRoundTagSprite);
			CAssert.IsAssigned(bonusRoundTagSprite);
			CAssert.IsAssigned(bonusRoundSprite);
			CAssert.IsAssigned(regionArrowSprite);

			if (bossSprites.Length == 0)
			{
				Debug.LogError("CLevelSelectMapManager bossSprites not assigned");
			}

			if (mapRegions.Length == 0)
			{
				Debug.LogError("CLevelSelectMapManager mapRegions not assigned");
			}

			if (mapItems.Length != 0)
			{
				for (int i = 0; i < mapItems.Length; i++)
                {
					if (mapItems[i] == null)
                    {
						Debug.LogError("CLevelSelectMapManager mapItem with index " + i + " is not assigned");
					}
                }
			}
		}

		/// <summary>
		/// Passed to Setup as the level views' click action; it does nothing with the level.
		/// </summary>
		private void OnLevelViewClick(CLevel level)
		{
		}

		// init the background info and pass it to set as wave displays
		public void InitializeMapManager()
		{
			borderValue = Screen.height / 810f * backgroundWidth * 1.7f;
			// generates levels based of config
			var levels = new System.Collections.Generic.List<CLevel>();

			// Level ids run from 0 to count - 1, one per level in the level controller.
			for (int i = 0; i < CSingleton<CMainMenuController>.Instance.gunSelectController.levelController.GetLevelsCount(); i++)
			{
				levels.Add(new CLevel(i));
			}

			// start menu scroll view
			levelSelect.Setup(levels, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetLevel(), OnLevelViewClick);

		}


		// this should be used in manager if you need to move game level manager and pass the scroll value
		public void MoveBackgroundsByValue(float pDelta)
		{
			// The holder must carry a RectTransform, or the cast throws.
			RectTransform rt = (RectTransform)mapBackgroundsHolder.transform;
			rt.localPosition += new Vector3(pDelta, 0, 0);

			// A zero delta counts as forward.
			CheckBackgroundPosition(pDelta >= 0);
		}

		// set the initial position of the background objects pivoten in the middle
		public void InitialMoveBackgroundsByValue(float pDelta)
		{
			RectTransform rt = (RectTransform)mapBackgroundsHolder.transform;
			// Assigned rather than added, so this resets the holder before the backgrounds are
			// placed.
			rt.localPosition = new Vector3(pDelta, 0, 0);
			// map backgrounds[0] should be on left [1] in the middle oriented to the map holder position and [2] on right seen from outside table
			rectMapBackgrounds[0].position = new Vector3(transform.position.x - backgroundWidth, rectMapBackgrounds[0].position.y, rectMapBackgrounds[0].position.z);
			CheckMapStateImagesBackground(0);
			rectMapBackgrounds[1].position = new Vector3(transform.position.x, rectMapBackgrounds[1].position.y, rectMapBackgrounds[1].position.z);
			CheckMapStateImagesBackground(1);
			rectMapBackgrounds[2].position = new Vector3(transform.position.x + backgroundWidth, rectMapBackgrounds[2].position.y, rectMapBackgrounds[2].position.z);
			CheckMapStateImagesBackground(2);
		}

		// get map region values
		public MapRegion GetMapRegion(int pValue)
		{
			// Returns the first region whose startingLevel equals pValue exactly, or null if none
			// does.
			for (int i = 0; i < mapRegions.Length; i++)
			{
				if (mapRegions[i].startingLevel == pValue)
				{
					return mapRegions[i];
				}
			}

			return null;
		}

		// get map item by certain level
		public OnMapItems GetMapItem(int pValue)
		{
			// Exact match on startingLevel, null if none. A null entry, which Awake only logs,
			// throws here.
			for (int i = 0; i < mapItems.Length; i++)
			{
				if (mapItems[i].startingLevel == pValue)
				{
					return mapItems[i];
				}
			}

			return null;
		}

		// Moving background when level select is scrolling
		private void CheckBackgroundPosition(bool pForward)
		{
			for (int i = 0; i < rectMapBackgrounds.Length; i++)
			{
				CheckElementPosition(rectMapBackgrounds[i], i, pForward);
			}
		}

		private void CheckElementPosition(RectTransform pPosition, int pMapBackgroundsIndex, bool pForward)
		{
			// is right of the center by more than the border value
			if (pForward && pPosition.position.x > transform.position.x + borderValue)
			{
				rectMapBackgrounds[pMapBackgroundsIndex].transform.localPosition += new Vector3(-backgroundWidth * 3, 0, 0);
				// Rerolls the decals so a recycled background does not look the same as before.
				CheckMapStateImagesBackground(pMapBackgroundsIndex);
			}
			// is left of the center by more than the border value
			else if (!pForward && pPosition.position.x < transform.position.x - borderValue)
			{
				rectMapBackgrounds[pMapBackgroundsIndex].transform.localPosition += new Vector3(backgroundWidth * 3, 0, 0);
				CheckMapStateImagesBackground(pMapBackgroundsIndex);
			}
		}

		// Check and show different map states for the current background to show
		// increase the hit chance by testing if it should be shown once some effect is added as increasing the chanceToShowEffect will display more random things
		private void CheckMapStateImagesBackground(int pIndex)
		{
			// init seed so that the changes always will be different
			UnityEngine.Random.InitState(System.Environment.TickCount + UnityEngine.Time.frameCount);
			// show random effect
			if (UnityEngine.Random.Range(0, 100) < chanceToShowEffect)
			{
				// Images whose roll fails in ShowOnMapEffect keep their previous enabled state,
				// position and scale.
				ShowOnMapEffect(pIndex);
			}
			// disable all on map effects as none were selected 
			else
			{
				burnImages[pIndex].enabled = false;
				tearImages[pIndex].enabled = false;
				bloodImages[pIndex].enabled = false;
				coffeeImages[pIndex].enabled = false;
			}
		}

		// setup the on map images and vary between randomly selected paramters
		private void ShowOnMapEffect(int pIndex)
		{
			// show burn effekt
			if (UnityEngine.Random.Range(0, 100) < chanceToShowBottomBurnEffect)
			{
				ShowBottomBurnMapEffect(pIndex);
				tearImages[pIndex].enabled = false;
			}

			// show tatter effect
			if (UnityEngine.Random.Range(0, 100) < chanceToShowBottomTatteredEffect)
			{
				ShowBottomTatteredMapEffect(pIndex);
				// If both rolls pass, this hides the burn just shown. Overall, burn shows 25 % of
				// the time, tear 50 % and neither 25 %.
				burnImages[pIndex].enabled = false;
			}

			// show coffee effect
			if (UnityEngine.Random.Range(0, 100) < chanceToShowCoffeeEffect)
			{
				ShowCoffeeMapEffect(pIndex);
			}

			// show blood effect
			if (UnityEngine.Random.Range(0, 100) < chanceToShowBloodEffect)
			{
				ShowBloodMapEffect(pIndex);
			}
		}

		private void ShowBottomBurnMapEffect(int pIndex)
		{
			// allow to mirror the image
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				burnImages[pIndex].rectTransform.localScale = new Vector3(1, 1, 1);
			}
			else
			{
				burnImages[pIndex].rectTransform.localScale = new Vector3(-1, 1, 1);
			}

			// set random position
			burnImages[pIndex].rectTransform.localPosition = new Vector3(UnityEngine.Random.Range(-400f, 400f), UnityEngine.Random.Range(0f, 40f), 0);
			burnImages[pIndex].enabled = true;
		}

		private void ShowBottomTatteredMapEffect(int pIndex)
		{
			// allow to mirror the image
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				tearImages[pIndex].rectTransform.localScale = new Vector3(1, 1, 1);
			}
			else
			{
				tearImages[pIndex].rectTransform.localScale = new Vector3(-1, 1, 1);
			}

			// set random position
			tearImages[pIndex].rectTransform.localPosition = new Vector3(UnityEngine.Random.Range(-450f, 450f), UnityEngine.Random.Range(0f, 30f), 0);
			tearImages[pIndex].enabled = true;
		}

		private void ShowCoffeeMapEffect(int pIndex)
		{
			// set random position and rotation
			coffeeImages[pIndex].rectTransform.localPosition = new Vector3(UnityEngine.Random.Range(-600f, 600f), UnityEngine.Random.Range(-450, 450), 0);
			coffeeImages[pIndex].rectTransform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
			coffeeImages[pIndex].enabled = true;
		}

		private void ShowBloodMapEffect(int pIndex)
		{
			// allow to mirror the image and preselve the size
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				// Each axis is drawn separately, so the splat is stretched as well as scaled
				// between 0.5 and 1.
				bloodImages[pIndex].rectTransform.localScale = new Vector3(UnityEngine.Random.Range(0.5f, 1.0f), UnityEngine.Random.Range(0.5f, 1.0f), UnityEngine.Random.Range(0.5f, 1.0f));
			}
			else
			{
				bloodImages[pIndex].rectTransform.localScale = new Vector3(-UnityEngine.Random.Range(0.5f, 1.0f), UnityEngine.Random.Range(0.5f, 1.0f), UnityEngine.Random.Range(0.5f, 1.0f));
			}

			// set random position
			bloodImages[pIndex].rectTransform.localPosition = new Vector3(UnityEngine.Random.Range(-410f, 410f), UnityEngine.Random.Range(-250, 250), 0);
			bloodImages[pIndex].rectTransform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
			bloodImages[pIndex].enabled = true;
		}

		// map elements on boss rounds
		[Serializable]
		public class BossSprite
		{
			public EEnemyType enemyType;
			// bacgkround boss image for this certain level
			public Sprite bossSprite = null;
		}

		// add map regions (usually every 100 level)
		[Serializable]
		public class MapRegion
		{
			// what level should it be shown
			public int startingLevel;
			public Sprite mapRegionSprite = null;
			// offset position
			public Vector2 mapOffset = new Vector2();
			// arrows offset position
			public Vector2 arrowOffset = new Vector2();
		}

		// map item can further customize what is shown on map
		[Serializable]
		public class OnMapItems
		{
			// what round should map item be shown
			public int startingLevel;
			public Sprite mapItem = null;
			// offset position
			public Vector2 itemOffset = new Vector2();
			// allow to randomize between static rotation and random rotation
			public bool useRandomRotation = false;
			public Vector3 staticRotation = new Vector3();
		}
	}
}
