/*
 * Shows the banner at the start of a level. SetTypeOfLevel stores the day number and level type,
 * fills in the translated texts and switches between the standard and boss groups. Awake
 * subscribes a handler that rebuilds the texts from the stored values whenever the language
 * changes, and OnDestroy removes it. Bonus and tutorial levels also start their welcome animations
 * unless the debug config turns cut-scenes off.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace ZombieKiller
{
    public class CLevelWelcome : CExtendedMonoBehaviour
    {
        [Tooltip("Povinné. Skupina s úvodní informací pro levely: Normal, Bonus, Sniper")]
        [SerializeField]
        private GameObject standartWelcome;
        [SerializeField]
        [Tooltip("Povinné. Skupina s úvodní informací pro levely: Boss.")]
        public GameObject bossWelcome;
        [Tooltip("Day XX.")]
        [SerializeField]
        private Text textDay;
        [Tooltip("Day XX speciálně pro boss round.")]
        [SerializeField]
        private Text textDayBoss;
        [Tooltip("'blank', 'setkání s bossem', 'bonus round'.")]
        [SerializeField]
        private Text textLevelType;

        [SerializeField]
        private RectTransform textBackground;

        private int currentDay;
        private ELevelType levelType;

        //              Unity methods
        private void Awake()
        {
            CAssert.AutoCheck(this);

            CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;
        }

        private void OnDestroy()
        {
            // Skips unsubscribing when the translation singleton no longer exists.
            if(!CSingleton<CTranslation>.IsNull)
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= OnLanguageChanged;
        }


        /// <summary>
        /// The fields must be set before Refresh and ShowWelcomeGraphics read them.
        /// </summary>
        public void SetTypeOfLevel(ELevelType pLevelType, int pDay)
        {
            this.currentDay = pDay;
            this.levelType = pLevelType;

            Refresh();
            ShowWelcomeGraphics();
        }

        /// <summary>
        /// Enables anim when called with no argument; pass false to disable it.
        /// </summary>
        public void SetAnim(bool pValue = true)
        {
            anim.enabled = pValue;
        }

        //              Event methods
        private void OnLanguageChanged(CTranslation pTranslationText)
        {
            Refresh();
        }

        //			    Methods
        private void ShowWelcomeGraphics()
        {
            // Starts from a known state, with the label shown and both groups hidden; each case
            // then turns on what its type needs.
            Refresh();
            textLevelType.gameObject.SetActive(true);
            standartWelcome.SetActive(false);
            bossWelcome.SetActive(false);

            switch(levelType)
            {
                case ELevelType.Bonus:

                    if(!CScriptableSingleton<CConfigDebug>.Instance.dontShowCutScenes)
                    {
                       CSingleton<CGameController>.Instance.specialRoundsManager.bonusRound.PlayWelcomeAnimation();
                    }

                    standartWelcome.SetActive(true);
                    AlignTextBackground();

                    break;

                // Tutorial turns on neither group, and because Refresh has no Tutorial case, the
                // label keeps its previous text.
                case ELevelType.Tutorial:

                    if (!CScriptableSingleton<CConfigDebug>.Instance.dontShowCutScenes)
                    {
                        Debug.Log("Tut cutscene");
                        CSingleton<CGameController>.Instance.specialRoundsManager.tutorialRound.PlayWelcomeAnimation();
                    }
         
                    AlignTextBackground();
                    break;

                case ELevelType.Boss:
                    bossWelcome.SetActive(true);
                    AlignTextBackground();

                    break;

                case ELevelType.Sniper:

                    AlignTextBackground();
                    standartWelcome.SetActive(true);

                    break;

                // Normal and any other unlisted type show the standard group with the label hidden
                // and skip background alignment.
                default:
                    standartWelcome.SetActive(true);
                    textLevelType.gameObject.SetActive(false);
                    break;
            }
        }

        private void Refresh()
        {
            // For example, a translated "Day" and currentDay 7 give "Day 7"; the Boss case also
            // copies this string into textDayBoss.
            string level = CSingleton<CTranslation>.Instance.GetText("MainGame.LevelWelcome.Day") + " " + currentDay;

            textDay.text = level;

            // Types with no case here, such as Normal and Tutorial, leave textLevelType unchanged.
            switch(levelType)
            {
                case ELevelType.Bonus:
                    textLevelType.text = CSingleton<CTranslation>.Instance.GetText("MainGame.LevelWelcome.BonusRound");
                    break;
                case ELevelType.Boss:
                    textDayBoss.text = level;
                    textLevelType.text = CSingleton<CTranslation>.Instance.GetText("MainGame.LevelWelcome.BossRound");
                    break;
                case ELevelType.Sniper:
                    textLevelType.text = CSingleton<CTranslation>.Instance.GetText("MainGame.LevelWelcome.SniperRound");
                    break;
            }
        }

        private void AlignTextBackground()
        {
            float day = textDay.GetComponent<RectTransform>().localPosition.y;
            float type = textLevelType.GetComponent<RectTransform>().localPosition.y;

            // Places the background 10 units above the midpoint of the two texts and keeps its x
            // and z; a day text at y 40 and a type text at y 0 give y 30.
            textBackground.localPosition = new Vector3(textBackground.localPosition.x, ((day + type) / 2) + 10, textBackground.localPosition.z);
        }
    }
}
