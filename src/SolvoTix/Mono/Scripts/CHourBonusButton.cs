/*
 * Drives a button that becomes clickable when an inherited event countdown runs out. OnEnable
 * locks the button, loads the translated finished text, and either finishes at once or starts the
 * timer with OnCountdownFinished as its callback. A once-per-second coroutine and the
 * language-change event keep the label current. OnCountdownFinished unlocks the button and starts
 * the pulse, ResetClickAction locks it again and restarts the countdown, and resuming the app
 * rechecks whether the time ran out in the meantime.
 */
namespace SolvoTix
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Počítá pomocí evenType v CEventController ale jen odpočet, tlačítko se nemění bere ho z Inspectoru - v CEventController se nastaví TimeBetweenEvent.
    /// Přidá animaci cvaknutí předem daného časového intervalu.
    /// Animace: "CCurrencyHUD -> scripty -> CScaleAnimationComponent -> scripty".
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class CHourBonusButton : CEventController
    {
    //---SERIALIZED VARIABLE---
        /// <summary>
        /// Button, na kterém je tato komponenta.
        /// </summary>
        [SerializeField][Tooltip("Povinné! Button, na kterém tato komponenta je")]
        private Button thisButton;
        /// <summary>
        /// Text, kde se zobrazí zbývající čas.
        /// </summary>
        [SerializeField][Tooltip("Povinné! Text, kde se zobrazí zbývající čas")]
        private Text timeText;
        /// <summary>
        /// Id textu, který se zobrazí po skončení odpočtu.
        /// </summary>
        [SerializeField][Tooltip("Povinné! Id textu (v CTextTranslation), který se zobrazí po skončení odpočtu")]
        private string finalTextId;
        /// <summary>
        /// Optional. When left empty, OnEnable looks for one on the same object, and every
        /// animation call is skipped if none is found.
        /// </summary>
        [SerializeField][Tooltip("Nepovinné. Animátor tlačítka")]
        private CScaleAnimationComponent scaleAnimation;

        /// <summary>
        /// Translated text shown once the countdown is over, reloaded whenever the language
        /// changes.
        /// </summary>
        private string finalText;

        /// <summary>
        /// Zobrazení části času.
        /// Kombinace showHours=true, showMinutes=false showSeconds=true nedává smysl a nezobrazí se správně.
        /// </summary>
        [SerializeField]
        [Tooltip( "Zobrazení části času. Kombinace showHours=true, showMinutes=false showSeconds=true nedává smysl a nezobrazí se správně." )]
        private bool showHours = true;
        /// <summary>
        /// Zobrazení části času. Kombinace showHours=true, showMinutes=false showSeconds=true nedává smysl a nezobrazí se správně..
        /// </summary>
        [SerializeField]
        private bool showMinutes = true;
        /// <summary>
        /// Zobrazení části času.Kombinace showHours=true, showMinutes=false showSeconds=true nedává smysl a nezobrazí se správně..
        /// </summary>
        [SerializeField]
        private bool showSeconds = true;

    //---MONO FUNCTIONS---
        protected void OnEnable()
        {
            if( scaleAnimation == null )
            {
                scaleAnimation = GetComponent< CScaleAnimationComponent >();
            }

            // On every enable the button starts locked and not pulsing, until the remaining time
            // is known to be used up.
            StopAnimation();
            thisButton.interactable = false;

            finalText = CSingleton<CTranslation>.Instance.GetText( finalTextId );
            CSingleton<CTranslation>.Instance.OnLanguageChanged += OnLanguageChanged;

            // An empty event key falls back to "hourButton".
            if( eventTimeData.Length == 0 )
            {
                eventTimeData = "hourButton";
            }

            // Remaining time that is already negative finishes at once without starting the timer.
            // Zero still goes through StartEventTimer.
            if( GetRemainingTime < 0 )
            {
                OnCountdownFinished();
            }
            else
            {
                StartEventTimer( OnCountdownFinished, false, false, false );
            }

            StartCoroutine( UpdateTextEverySecond() );
        }

        protected void OnDisable()
        {
            // Unsubscribes only when a translation instance still exists.
            if( CSingleton<CTranslation>.IsNull == false )
            {
                CSingleton<CTranslation>.Instance.OnLanguageChanged -= OnLanguageChanged;
            }
        }

        /// <summary>
        /// Hides the inherited handler, so the base logic runs only because it is forwarded here.
        /// On resume, a countdown that ran out during the pause finishes at once.
        /// </summary>
        private new void OnApplicationPause( bool pauseStatus )
        {
            base.OnApplicationPause( pauseStatus );

            if( !pauseStatus && GetRemainingTime < 0 )
            {
                OnCountdownFinished();
            }
        }

        private void Start()
        {
            UpdateText();
        }

    //---VIRTUAL FUNCTIONS---
        protected virtual void OnCountdownFinished()
        {
            StartAnimation();
            thisButton.interactable = true;
            UpdateText();
        }

    //---PUBLIC FUNCTIONS---
        public void ResetClickAction( long pTimeBetweenEvents )
        {
            // A negative interval is set to 0, with a warning, before the countdown restarts.
            if( pTimeBetweenEvents >= 0 )
            {
                timeBetweenEvent = pTimeBetweenEvents;
            }
            else
            {
                timeBetweenEvent = 0;
                CDebug.LogWarning( "Opravdu chces nastavit zaporny cas?" );
            }
            ResetClickAction();
        }

        public void ResetClickAction()
        {
            StopAnimation();
            thisButton.interactable = false;
            StartEventTimer( OnCountdownFinished, true, true, false );
            UpdateText();
        }
	
	//---COUROUTINE---
        private System.Collections.IEnumerator UpdateTextEverySecond()
        {
            // Runs for as long as the coroutine lives and refreshes the countdown label every
            // scaled second.
            while(true)
            {
                UpdateText();
                yield return new WaitForSeconds( 1 );
            }
        }

    //---PUBLIC FUNCTIONS---
        public void UpdateText()
        {
            // The remaining time is treated as seconds. With all parts shown, 3725 gives
            // "01:02:05". TimeSpan.Hours is only the hours part, from 0 to 23, so whole days are
            // not shown.
            System.TimeSpan timeLeft = System.TimeSpan.FromSeconds( GetRemainingTime );
            string textTime = finalText;
            // At zero or below, the label shows the finished text instead.
            if( timeLeft.TotalSeconds > 0 )
            {
                textTime = string.Empty;
                if( showHours )
                {
                    textTime += string.Format( "{0:D2}", timeLeft.Hours );
                }

                // A colon goes only between two adjacent parts that are both shown.
                if( showHours && showMinutes )
                {
                    textTime += ":";
                }

                if( showMinutes )
                {
                    textTime += string.Format( "{0:D2}", timeLeft.Minutes );
                }

                if( showMinutes && showSeconds )
                {
                    textTime += ":";
                }

                if( showSeconds )
                {
                    textTime += string.Format( "{0:D2}", timeLeft.Seconds );
                }
            }
            timeText.text = textTime;
        }

        private void OnLanguageChanged( CTranslation t )
        {
            finalText = CSingleton<CTranslation>.Instance.GetText( finalTextId );
            UpdateText();
        }

        private void StartAnimation()
        {
            if( scaleAnimation == null )
            {
                return;
            }
            scaleAnimation.StartPulse();
        }

        private void StopAnimation()
        {
            if( scaleAnimation == null )
            {
                return;
            }
            scaleAnimation.StopPulse( false );
        }
    }
}
