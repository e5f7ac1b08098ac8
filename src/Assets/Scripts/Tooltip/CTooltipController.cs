//-----------------------------------------------------------------------------
// Name:    CTooltipController
// Desc:    Spravuje zobrazovani napovedy
//-----------------------------------------------------------------------------
namespace SolvoTix
{
    using UnityEngine;
    using UnityEngine.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Struktura pro ulozeni parametru napovedy.
    /// </summary>
    public struct STooltipData
    {
        public string text; //text napovedy
        public float time;  //doba zobrazeni v sekundach

        /// <summary>
        /// Konstruktor pro struct.
        /// </summary>
        /// <param name="pText">Text napovedy.</param>
        /// <param name="pTime">Doba zobrazeni.</param>
        public STooltipData(string pText, float pTime)
        {
            text = pText;
            time = pTime;
        }
    }

    /// <summary>
    /// Spravuje zobrazovani napovedy.
    /// </summary>
    public class CTooltipController : MonoBehaviour
    {
        //---SERIALIZED VARIABLES---
        [Tooltip("Povinne. Objekt zobrazujici tooltipText napovedy.")]
        [SerializeField]private Text tooltipText;      //textova navsetvka objektu
        [Tooltip("Povinne. Pozadi napovedy.")]
        [SerializeField]private Image tooltipBg;       //pozadi napovedy
        [SerializeField][Tooltip("Velikost okraje ramecku napovedy")]
        private Vector2 borderSize = new Vector2(30, 5);

        [SerializeField][Tooltip("Pruhlednost zobrazeneho textu")]
        private float alphaText = 1;    //pruhlednost textu
        [SerializeField][Tooltip("Pruhlednost zobrazeneho pozadi")]
        private float alphaBg = 0.5f;   //pruhlednost pozadi
        [Tooltip("Doba prechodu zobrazeni/skryti napovedy")]
        [SerializeField]private float fadeTime = 0.25f; //doba prechodu zobrazeni/skryti napovedy

        //---PRIVATE VARIABLES---
        private Queue<STooltipData> waitingList;    //fronta napovedy, ktere se maji zobrazit
        /// <summary>
        /// Stays true from dequeue until the hide fade completes, so tooltips never overlap.
        /// </summary>
        private bool isShowing = false;             //udava, zda se nektery tool tip prave zobrazuje
        private Vector2 tooltipSize;    //velikost jiz zobrazovane napovedy, aby se nemusela jeste jednou vypocitavat
        /// <summary>
        /// Registrator akce, která se zavolá, když se napověda zobrazí. Používá se, když cestoma potřebujeme namodifikovat
        /// nějaké parametry natováhlé napovědy (velikost, barvu textu apod.).
        /// </summary>
        public Action OnTooltipShowAction { get; set; }
        /// <summary>
        /// Velikost fronty obsahující napovedy, ktere se maji zobrazit
        /// </summary>
        public int QueueSize
        {
            get
            {
                if (isShowing)
                {
                    // The tooltip on screen has already left the queue, so it is counted here.
                    return waitingList.Count + 1;
                }
                else
                {
                    return waitingList.Count;
                }
            }
        }

        //---MONO FUNCTIONS---
        private void Awake()
        {
            CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);

            //bude skryte okamzite
            Color txtColor = tooltipText.color;
            // Both start fully transparent so nothing shows before the first tooltip fades in.
            txtColor.a = 0;
            tooltipText.color = txtColor;

            txtColor = tooltipBg.color;
            txtColor.a = 0;
            tooltipBg.color = txtColor;

            isShowing = false;
            // Created only here, so AddTooltip must not be called before Awake.
            waitingList = new Queue<STooltipData>();
        }

        private void Update()
        {
            //existuji informace k dalsimu vykresleni a zaroven predchozi napoveda je jiz zobrazena?
            if (waitingList.Count > 0 && !isShowing)
            {
                // Set before starting the coroutine so the next frame does not dequeue a second
                // tooltip.
                isShowing = true;
                STooltipData data = waitingList.Dequeue();  //ulozim informace o tooltipu

                StartCoroutine(ShowTooltip(data));  //zobraz tooltip
            }
        }

        //---PUBLIC FUNCTIONS---
        /// <summary>
        /// Nastaveni parametru pro napovedu.
        /// </summary>
        /// <param name="pAlphaText">Pruhlednost textu.</param>              
        /// <param name="pAlphaBg">Pruhlednost pozadi.</param>
        /// <param name="pTweenTime">Trvani animace zobrazeni.</param>
        public void SetParams(float pAlphaText, float pAlphaBg, float pTweenTime)
        {
            // A non-positive time rejects the whole call; the alphas are not changed either.
            if (pTweenTime <= 0)    //neplatny cas?
            {
                CDebug.Log("Tooltip ma nulovy cas");
                return;
            }

            //vse je OK, muzeme nastavit
            alphaText = pAlphaText;
            alphaBg = pAlphaBg;
            fadeTime = pTweenTime;

            //hlidani toho, aby pruhlednost byla na intervalu <0;1>
            if (pAlphaText > 1)
            {
                alphaText = 1;
            }
            else if (pAlphaText < 0)
            {
                alphaText = 0;
            }

            if (pAlphaBg > 1)
            {
                alphaBg = 1;
            }
            else if (pAlphaBg < 0)
            {
                alphaBg = 0;
            }
        }

        /// <summary>
        /// Pridani nove napovedy, ktera se zobrazi.
        /// </summary>
        /// <param name="pText">Text napovedy.</param>
        /// <param name="pTime">Doba zobrazeni.</param>
        public void AddTooltip(string pText, float pTime = 4)
        {
            
            waitingList.Enqueue(new STooltipData(pText, pTime));
        }

        /// <summary>
        /// Pridani nove napovedy, ktera se zobrazi.
        /// </summary>
        /// <param name="pTooltipData">Informace o napovede.</param>
        public void AddTooltip(STooltipData pTooltipData)
        {
            waitingList.Enqueue(pTooltipData);
        }

        //---COROUTINES---
        /// <summary>
        /// Zobrazi se tooltip.
        /// </summary>
        /// <param name="pTooltipData">Informace o napovede.</param>
        /// <returns>Coroutine.</returns>
        private IEnumerator ShowTooltip(STooltipData pTooltipData)
        {
            //zobrazeni textu napovedy
            tooltipText.text = pTooltipData.text;

            // Unity potřebuje 1 frame na Layout Groups update. Mezitím se do Action vloží kód, který tooltip upraví.
            yield return null;

            // Runs after the layout frame and before measuring, so changes it makes to the text
            // are included in the size.
            if (OnTooltipShowAction != null)
            {
                OnTooltipShowAction();
            }
            
            //mereni rozmeru napovedy
            tooltipSize.x = tooltipText.preferredWidth;
            // The sizeDelta set below is the preferred size plus borderSize once in total, e.g.
            // 200x40 and 30x5 give 230x45.
            tooltipSize.y = tooltipText.preferredHeight;
            
            //nastaveni velikost okraje ramecku napovedy
            transform.GetComponent<RectTransform>().sizeDelta = tooltipSize + borderSize;

            //postupne zobrazeni textu a pozadi napovedy
            LeanTween.textAlpha(tooltipText.rectTransform, alphaText, fadeTime);
            LeanTween.alpha(tooltipBg.rectTransform, alphaBg, fadeTime);
            //doba zobrazeni napovedy je ukoncena coroutinou na skryti textu a pozadi napovedy
            this.Timer(HideTooltip, pTooltipData.time, true);
        }

        //---CALLBACK FUNCTIONS---
        /// <summary>
        /// Skryje se tooltip.
        /// </summary>
        private void HideTooltip()
        {
            // Both fades use the current fadeTime, which SetParams may have changed since the
            // tooltip appeared.
            LeanTween.textAlpha(tooltipText.rectTransform, 0, fadeTime);
            //skryvam i pozadi a ukoncim akci napovedy
            LeanTween.alpha(tooltipBg.rectTransform, 0, fadeTime).setOnComplete(
                ()=>
                {
                    // Cleared only when the background fade ends, so the next tooltip waits until
                    // the fade-out has finished.
                    isShowing = false;  //rozpracovana napoveda je už dokončene skryta
                });
        }

    }
}
