/*
 * Draws one level node on the level-select map and forwards clicks on it together with its level.
 * SetLevel moves the node to the level's view position, runs the base linking, then rebuilds every
 * image from the main menu controller's level-select map manager: tag, finished marker, photo,
 * region, region arrow and map item. OnPrevLevelViewSet draws a path image from this node toward
 * the previous one, or hides the path when there is none. Sprite world bounds are turned into UI
 * sizes by multiplying by pixelCountPerUnit. Random choices for the path sprite, the normal tag,
 * the item rotation and the tilt are made again on every rebuild.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CLevelView : CLinkedLevelView<CLevel>
    {
        [Header("Level View")]
        [SerializeField]
        private Button button;
        [SerializeField]
        private Text text;
        [SerializeField]
        private RectTransform rectTransform;
        [SerializeField]
        [Header("Level view Images")]
        private Image image;
        [SerializeField]
        private Image finishedImage;
        [SerializeField]
        private Image photoImage;
        [SerializeField]
        private Image pathImage;
        [SerializeField]
        private Image regionImage;
        [SerializeField]
        private Image onMapItemImage;
        /// <summary>
        /// SetInitialRegionArrow hides every entry, but SetArrowForRegion only ever uses index 0,
        /// so that element must exist whenever a region is shown.
        /// </summary>
        [SerializeField]
        private Image[] regionArrowsImages;

        /// <summary>
        /// Callback stored by Init; OnButtonClick calls it with this view's Level.
        /// </summary>
        private UnityAction<CLevel> OnButtonClickAction;
        /// <summary>
        /// Scale from sprite units to UI size. For example, a sprite 1.28 units wide becomes 128
        /// wide.
        /// </summary>
        private float pixelCountPerUnit = 100f;

        private bool levelIsFinished;

        /// <summary>
        /// Bounds of the tag sprite chosen by CheckLevelType, used to size image. An unmatched
        /// level type leaves the previous value in place.
        /// </summary>
        private Vector2 spriteSize;

        /// <summary>
        /// Checks the serialized references used by Init and SetInitialSpriteForLevelView.
        /// regionArrowsImages is not among them.
        /// </summary>
        private void Awake()
        {
            CAssert.IsAssigned(button);
            CAssert.IsAssigned(text);
            CAssert.IsAssigned(rectTransform);

            CAssert.IsAssigned(image);
            CAssert.IsAssigned(finishedImage);
            CAssert.IsAssigned(photoImage);
            CAssert.IsAssigned(pathImage);
            CAssert.IsAssigned(regionImage);
            CAssert.IsAssigned(onMapItemImage);
        }
        /// <summary>
        /// Releases the button, text, transform and callback references so the destroyed view no
        /// longer holds the click target.
        /// </summary>
        private void OnDestroy()
        {
            button = null;
            text = null;
            rectTransform = null;
            OnButtonClickAction = null;
        }

        /// <summary>
        /// A null callback returns early and leaves any earlier listener in place. Otherwise all
        /// listeners are removed before adding one, so calling Init again never stacks click
        /// handlers.
        /// </summary>
        public void Init(UnityAction<CLevel> OnButtonClickAction)
        {
            if (OnButtonClickAction == null)
            {
                return;
            }
            this.OnButtonClickAction = OnButtonClickAction;

            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            if (OnButtonClickAction != null)
            {
                OnButtonClickAction(Level);
            }
        }

        public override void SetLevel(CLevel level, CLinkedLevelView<CLevel> prevLevelView, CLinkedLevelView<CLevel> nextLevelView)
        {
            // ViewPosition is applied in the parent's local space before the base linking and the
            // visual rebuild run.
            rectTransform.localPosition = level.ViewPosition;

            base.SetLevel(level, prevLevelView, nextLevelView);

            // Every call resets and refills all images, so a reused view keeps no sprites from its
            // previous level.
            SetInitialSpriteForLevelView(level);
        }

        /// <summary>
        /// The first node, which has no previous view, gets no path. Every other node gets a path
        /// image stretched and rotated toward its predecessor.
        /// </summary>
        protected override void OnPrevLevelViewSet(CLinkedLevelView<CLevel> prevLevelView)
        {
            base.OnPrevLevelViewSet(prevLevelView);

            if (prevLevelView == null)
            {
                pathImage.enabled = false;
            }
            else
            {
                pathImage.enabled = true;

                // A new random path sprite is taken each time this runs.
                Sprite randSprite = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.pathSprites.RandomValue();
                pathImage.sprite = randSprite;

                //SET ROTATION
                Vector3 rotationBetweenLevels = (prevLevelView.transform.position - transform.position);
                // The angle in degrees of the vector toward the previous node. For example, a
                // previous node straight above gives (0, 1) and 90°.
                float rot = Mathf.Atan2(rotationBetweenLevels.y, rotationBetweenLevels.x) * Mathf.Rad2Deg;
                pathImage.transform.localRotation = Quaternion.AngleAxis(rot, Vector3.forward);

                //SET MIRROR

                if (rotationBetweenLevels.x > 0)
                {
                    // When the previous node is not to the right, the angle is beyond ±90° and the
                    // sprite would appear upside down, so y scale is made negative to flip it
                    // back. Mathf.Abs makes the sign depend only on direction, so repeated calls
                    // never toggle it.
                    pathImage.transform.localScale = new Vector3(pathImage.transform.localScale.x, Mathf.Abs(pathImage.transform.localScale.y) * 1, pathImage.transform.localScale.z);
                }
                else
                {
                    pathImage.transform.localScale = new Vector3(pathImage.transform.localScale.x, Mathf.Abs(pathImage.transform.localScale.y) * -1, pathImage.transform.localScale.z);
                }

                //SET WIDTH

                Vector2 actualPos = transform.position;
                Vector2 prevViewPos = prevLevelView.transform.position;

                // The width is the world distance divided by lossyScale.x, which gives this view's
                // local units. For example, 3 world units at scale 0.01 give 300. The height is
                // the path sprite's own height in pixels.
                pathImage.rectTransform.sizeDelta = new Vector2(Vector2.Distance(actualPos, prevViewPos) / rectTransform.lossyScale.x, randSprite.bounds.size.y * pixelCountPerUnit);
            }
        }

        /// <summary>
        /// The order matters. The reset clears region, arrow and item images first. CheckLevelType
        /// then sets the tag sprite and spriteSize, and may overwrite the number text. The region
        /// must be set before the arrow, because SetArrowForRegion reads regionImage.sprite. Sizes
        /// are computed only after the sprites are chosen.
        /// </summary>
        public void SetInitialSpriteForLevelView(CLevel pLevel)
        {
            SetInitialButtonValues();

            // Level numbers are zero-based, so Number 0 shows "1". Bonus and Boss levels later
            // replace this text.
            text.text = (pLevel.Number + 1).ToString();

            levelIsFinished = pLevel.LevelFinished;

            CheckLevelType(pLevel);



            SetOnMapItem(pLevel);
            SetMapRegionForLevel(pLevel);
            SetArrowForRegion(pLevel);
            text.enabled = true;

            image.rectTransform.sizeDelta = spriteSize * pixelCountPerUnit;
            // The finished marker is sized even when hidden, so its serialized sprite must always
            // be set.
            finishedImage.rectTransform.sizeDelta = finishedImage.sprite.bounds.size * pixelCountPerUnit;

            // The photo sprite is null for normal levels and for bosses without a matching entry,
            // so sizing is skipped then.
            if (photoImage.sprite != null)
                photoImage.rectTransform.sizeDelta = photoImage.sprite.bounds.size * pixelCountPerUnit;

            SetColorAndPositionOfTexts(pLevel.LevelType);
            SetTagAndPhotoRotation(pLevel);

            // Only finished levels and the player's level can be clicked.
            if (pLevel.LevelFinished || pLevel.IsPlayer)
            {
                button.interactable = true;
            }
            else
            {
                button.interactable = false;
            }
        }

        /// <summary>
        /// Returns region, arrow and map item to their hidden, empty state before the level's own
        /// values are applied.
        /// </summary>
        private void SetInitialButtonValues()
        {
            SetInitialMapRegion();

            SetInitialRegionArrow();

            SetInitialOnMapItem();

            image.preserveAspect = true;

            levelIsFinished = false;
        }


        #region LevelItems

        private void SetInitialOnMapItem()
        {
            onMapItemImage.sprite = null;
            onMapItemImage.enabled = false;

            // Clears any random rotation left from a previous level, because SetOnMapItem only
            // sets rotation when an item exists.
            onMapItemImage.rectTransform.localEulerAngles = Vector3.zero;
        }

        private void SetOnMapItem(CLevel pLevel)
        {
            // A null result means this level number has no item, and the image stays hidden from
            // the reset.
            CLevelSelectMapManager.OnMapItems mapItems = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.GetMapItem(pLevel.Number);

            if (mapItems != null)
            {
                onMapItemImage.sprite = mapItems.mapItem;

                onMapItemImage.rectTransform.localPosition = mapItems.itemOffset;

                if (mapItems.useRandomRotation)
                {
                    // Gives a random Z rotation between 0 and 359 degrees on each rebuild.
                    onMapItemImage.rectTransform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 359f));
                }
                else
                {
                    onMapItemImage.rectTransform.localEulerAngles = mapItems.staticRotation;
                }

                onMapItemImage.enabled = true;
                onMapItemImage.rectTransform.sizeDelta = onMapItemImage.sprite.bounds.size * pixelCountPerUnit;
            }
        }

        #endregion LevelItems


        #region Region

        private void SetInitialMapRegion()
        {
            regionImage.sprite = null;
            regionImage.enabled = false;
        }

        private void SetMapRegionForLevel(CLevel pLevel)
        {
            // With no region for this level number, the region image stays hidden, and so does the
            // arrow.
            CLevelSelectMapManager.MapRegion mapRegionTemp = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.GetMapRegion(pLevel.Number);

            if (mapRegionTemp != null)
            {
                regionImage.sprite = mapRegionTemp.mapRegionSprite;

                regionImage.rectTransform.localPosition = mapRegionTemp.mapOffset;
                regionImage.enabled = true;

                regionImage.rectTransform.sizeDelta = regionImage.sprite.bounds.size * pixelCountPerUnit;
            }
        }

        private void SetInitialRegionArrow()
        {
            for (int i = 0; i < regionArrowsImages.Length; i++)
            {
                regionArrowsImages[i].sprite = null;
                regionArrowsImages[i].enabled = false;
            }
        }

        private void SetArrowForRegion(CLevel pLevel)
        {
            // The arrow only appears when SetMapRegionForLevel has assigned a region sprite.
            if (regionImage.sprite != null)
            {
                Image arrowImage = regionArrowsImages[0];

                // The arrow starts at the region's position and is then shifted by the region's
                // arrowOffset.
                arrowImage.rectTransform.localPosition = regionImage.rectTransform.localPosition;
                arrowImage.sprite = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.regionArrowSprite;

                CLevelSelectMapManager.MapRegion mapRegionTemp = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.GetMapRegion(pLevel.Number);

                if (mapRegionTemp != null)
                {
                    arrowImage.rectTransform.localPosition += new Vector3(mapRegionTemp.arrowOffset.x, mapRegionTemp.arrowOffset.y, 0);
                }

                arrowImage.enabled = true;
                arrowImage.rectTransform.sizeDelta = arrowImage.sprite.bounds.size * pixelCountPerUnit;
            }
        }

        #endregion Region

        #region LevelType

        /// <summary>
        /// Chooses the tag sprite, spriteSize, the finished marker's position and the photo for
        /// each level type. An unlisted type keeps the previous values.
        /// </summary>
        private void CheckLevelType(CLevel pLevel)
        {
            switch (pLevel.LevelType)
            {
                case ELevelType.Normal:
                    // Normal levels draw a random tag sprite each rebuild and show no photo.
                    Sprite hookSprite = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.normalRoundSprites.RandomValue();
                    image.sprite = hookSprite;
                    spriteSize = hookSprite.bounds.size;

                    if (pLevel.LevelFinished)
                    {
                        finishedImage.enabled = true;
                        // The finished marker sits at the centre for normal tags, at (61, 6) for
                        // bonus tags and at (54, 6) for boss tags.
                        finishedImage.rectTransform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        finishedImage.enabled = false;
                    }

                    photoImage.enabled = false;
                    photoImage.sprite = null;
                    break;

                case ELevelType.Bonus:
                    Sprite bonusHook = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bonusRoundTagSprite;

                    image.sprite = bonusHook;
                    spriteSize = bonusHook.bounds.size;
                    // Replaces the level number written earlier.
                    text.text = "ARENA";

                    if (pLevel.LevelFinished)
                    {
                        finishedImage.enabled = true;
                        finishedImage.rectTransform.localPosition = new Vector3(61f, 6f, 0f);
                    }
                    else
                    {
                        finishedImage.enabled = false;
                    }

                    photoImage.enabled = true;
                    photoImage.sprite = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bonusRoundSprite;
                    break;

                case ELevelType.Boss:
                    Sprite bossHook = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bossRoundTagSprite;

                    image.sprite = bossHook;
                    spriteSize = bossHook.bounds.size;
                    text.text = "BOSS";

                    if (pLevel.LevelFinished)
                    {
                        finishedImage.enabled = true;
                        finishedImage.rectTransform.localPosition = new Vector3(54f, 6f, 0f);
                    }
                    else
                    {
                        finishedImage.enabled = false;
                    }

                    photoImage.enabled = true;

                    Sprite bossSprite = null;

                    // The loop does not stop at a match, so when several entries share an enemy
                    // type the last one wins. With no match, the photo is left empty.
                    for (int i = 0; i < CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bossSprites.Length; i++)
                    {
                        if (pLevel.BossType == CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bossSprites[i].enemyType)
                        {
                            bossSprite = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bossSprites[i].bossSprite;
                        }
                    }

                    if (bossSprite != null)
                    {
                        photoImage.sprite = bossSprite;
                    }
                    else
                    {
                        photoImage.sprite = null;
                    }

                    break;

                default:
                    break;
            }
        }

        #endregion LevelType

        #region TagAndPhotoEffect

        private void SetTagAndPhotoRotation(CLevel pLevel)
        {
            // Random.Range(0, 2) returns 0 or 1, so about half of the nodes stay straight, and the
            // player's node always does. Other nodes tilt the tag and the photo independently
            // around Z.
            if (Random.Range(0, 2) == 1 || pLevel.IsPlayer)
            {
                // X and Y are copied from the node's own rotation, and only Z varies.
                image.rectTransform.localEulerAngles = new Vector3(rectTransform.localEulerAngles.x, rectTransform.localEulerAngles.y, 0);

                photoImage.rectTransform.localEulerAngles = new Vector3(rectTransform.localEulerAngles.x, rectTransform.localEulerAngles.y, 0);
            }
            else
            {
                image.rectTransform.localEulerAngles = new Vector3(rectTransform.localEulerAngles.x, rectTransform.localEulerAngles.y, Random.Range(-15f, 15f));

                photoImage.rectTransform.localEulerAngles = new Vector3(rectTransform.localEulerAngles.x, rectTransform.localEulerAngles.y, Random.Range(12f, -12f));
            }
        }

        #endregion TagAndPhotoEffect

        #region TagAndTextStyle

        /// <summary>
        /// Sets the text offset and colour for each level type. An unlisted type leaves the text as
        /// it was.
        /// </summary>
        private void SetColorAndPositionOfTexts(ELevelType pLevelType)
        {
            switch (pLevelType)
            {
                case ELevelType.Normal:
                    text.rectTransform.localPosition = new Vector3(0f, 0f, 0f);
                    text.color = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.normalTextColor;
                    break;
                case ELevelType.Bonus:
                    text.rectTransform.localPosition = new Vector3(1f, 1f, 0f);
                    text.color = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bonusTextColor;
                    break;
                case ELevelType.Boss:
                    text.rectTransform.localPosition = new Vector3(1f, 1f, 0f);
                    text.color = CSingleton<CMainMenuController>.Instance.levelSelectMapManager.bossTextColor;
                    break;
                default:
                    break;
            }
        }

        #endregion TagAndTextStyle
    }
}
