/*
 * Shows escalating killing-spree announcements: AddKill counts kills and extends a countdown, and
 * Update drains the countdown and resets the spree when it runs out. Once the count reaches a tier
 * threshold, Update starts one coroutine that plays the matching sound and tweens the matching
 * image. Each announcement fades and scales an image in and back out at a random tilt. All six
 * images share one random position, picked at the first kill of a spree. Nothing is counted until
 * Init has run and the announcer is enabled; until then every frame resets the spree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace ZombieKiller
{
	public class CGameAnnouncer : CExtendedMonoBehaviour {

		enum EAnnouncerEffect { None, Alpha, Scale, BloodDistortion, BloodTurnToLiquid }

		[Header("TIME LEFT .. JUST FOR SHOW")]
		[SerializeField]
		private float timeLeft = 0f;	// JUST FOR SHOW
		private bool announcerInitialized = false;
        private bool announcerEnabled = false;
		private int killCounter = 0;
		/// <summary>
		/// Highest kill count already handled by the coroutine; Update starts a new announcement
		/// only when killCounter exceeds it, so the same count never plays twice.
		/// </summary>
		private int announcedKillingSpreeNum = 0;
		/// <summary>
		/// Keeps at most one EvaluateKillsCoroutine running; Update sets it before starting the
		/// coroutine, and the coroutine clears it at its end.
		/// </summary>
		private bool announcerCoroutineInUse = false;

		[Header("Killing spree images")]
		[Tooltip("Reference to triple kill image.")]
		[SerializeField]
		private Image tripleKillImage;
		[Tooltip("Reference to multi image.")]
		[SerializeField]
		private Image multiKillImage;
		[Tooltip("Reference to mega image.")]
		[SerializeField]
		private Image megaKillImage;
		[Tooltip("Reference to ultra image.")]
		[SerializeField]
		private Image ultraKillImage;
		[Tooltip("Reference to monster image.")]
		[SerializeField]
		private Image monsterKillImage;
		[Tooltip("Reference to ultra monster image.")]
		[SerializeField]
		private Image ultraMonsterKillImage;

		[Space(10)]
		[Tooltip("Reference top border of killing spree appearance.")]
		[SerializeField]
		private Transform topBorder;
		[Tooltip("Reference bottom border of killing spree appearance.")]
		[SerializeField]
		private Transform bottomBorder;
		[Tooltip("Reference left border of killing spree appearance.")]
		[SerializeField]
		private Transform leftBorder;
		[Tooltip("Reference right border of killing spree appearance.")]
		[SerializeField]
		private Transform rightBorder;

		[Tooltip("Delay between kills.")]
		[SerializeField]
		private float baseTimeSinceFirstKill = 5f;
		[Tooltip("Additional time per kill.")]
		[SerializeField]
		private float additionalTimePerKill = 0.5f;

		/// <summary>
		/// The five lower tiers match an exact kill count, while numForUltraMonsterKill matches
		/// that count and every higher one.
		/// </summary>
		[Header("KILLS")]
		[Tooltip("Number of kills necessary for triple.")]
		public int numForTripleKill = 3;
		[Tooltip("Number of kills necessary for multi.")]
		public int numForMultiKill = 4;
		[Tooltip("Number of kills necessary for mega.")]
		public int numForMegaKill = 5;
		[Tooltip("Number of kills necessary for ultra.")]
		public int numForUltraKill = 6;
		[Tooltip("Number of kills necessary for monster.")]
		public int numForMonsterKill = 7;
		[Tooltip("Number of kills necessary for ultra monster.")]
		public int numForUltraMonsterKill = 8;

		void Awake() {
			CAssert.IsAssigned(tripleKillImage);
			CAssert.IsAssigned(multiKillImage);
			CAssert.IsAssigned(megaKillImage);
			CAssert.IsAssigned(ultraKillImage);
			CAssert.IsAssigned(monsterKillImage);
			CAssert.IsAssigned(ultraMonsterKillImage);
			CAssert.IsAssigned(topBorder);
			CAssert.IsAssigned(bottomBorder);
			CAssert.IsAssigned(leftBorder);
			CAssert.IsAssigned(rightBorder);

			SetDefaultValues();
			// Hides all six images at start by zeroing alpha while keeping their RGB colour.
			SetImagesDefaultAlpha();
		}

		void Update() {
			if (!announcerInitialized) {//Pozri sa najprv ci bol inicializovany, ak nie tak nastav hodnoty na vychozie a vrat sa.
				SetDefaultValues();
				return;
			}
			if (!announcerEnabled) {//Latwer ci je zapnuty announcer, ak su vypnuty natav hodnoty na vychozie bez inicializacie.
				SetDefaultValues();
				return;
			}
			// A spree ends when its time runs out; the reset also runs every frame while no spree
			// is active, which changes nothing because the counters are already zero.
			if (timeLeft > 0f)
				timeLeft -= Time.deltaTime;
			else
				SetDefaultValues();		// reset values to default if time is negative.

			if (!announcerCoroutineInUse && killCounter >= numForTripleKill && killCounter > announcedKillingSpreeNum) {		// number (3) of kills is necessary for an announcement to start animating.
				// Flagged before starting so later frames do not start a second coroutine while
				// this one is still waiting.
				announcerCoroutineInUse = true;
				StartCoroutine(EvaluateKillsCoroutine());
			}
		}

        /// <summary>
        /// Initialize announcer variables.
        /// </summary>
        public void Init() {
			EnableAnnouncer(true);
			announcerInitialized = true;
		}
        /// <summary>
        /// Enables announcer.
        /// </summary>
        public void EnableAnnouncer(bool pValue) {
            announcerEnabled = pValue;
        }
		/// <summary>
		/// Adds kill to kill counter.
		/// </summary>
		public void AddKill() {
			// Kills made before Init or while disabled are counted here but wiped by Update's
			// reset on the next frame.
			killCounter++;

			if (killCounter == 1) {		// if it's first kill.
				timeLeft = baseTimeSinceFirstKill;		// refresh time.
				ChangeAnnouncerImagePosition();			// change position of killing spree images.
			}
			else
				timeLeft += additionalTimePerKill;
		}

		/// <summary>
		/// Evaluates kills.
		/// </summary>
		IEnumerator EvaluateKillsCoroutine() {
			// The count is read only after this wait, so kills landing in the meantime are
			// included; if the count skips past a lower tier during the wait, that tier's
			// announcement is not shown.
			yield return new WaitForFixedUpdate();
			yield return new WaitForSeconds(0.15f);

			if (killCounter == numForTripleKill)
				EvaluateKills(ref tripleKillImage, 0.5f, 1.3f, 0.5f, EGameEvaluationSounds.TripleKill);
			if (killCounter == numForMultiKill)
				EvaluateKills(ref multiKillImage, 0.55f, 1.33f, 0.55f, EGameEvaluationSounds.MultiKill);
			if (killCounter == numForMegaKill)
				EvaluateKills(ref megaKillImage, 0.6f, 1.36f, 0.6f, EGameEvaluationSounds.MegaKill);
			if (killCounter == numForUltraKill)
				EvaluateKills(ref ultraKillImage, 0.65f, 1.39f, 0.65f, EGameEvaluationSounds.UltraKill);
			if (killCounter == numForMonsterKill)
				EvaluateKills(ref monsterKillImage, 0.7f, 1.42f, 0.7f, EGameEvaluationSounds.MonsterKill);
			// Uses >= so every further kill past this tier replays the ultra monster announcement,
			// e.g. on kills 8, 9 and 10 with the defaults.
			if (killCounter >= numForUltraMonsterKill)
				EvaluateKills(ref ultraMonsterKillImage, 0.7f, 1.45f, 0.7f, EGameEvaluationSounds.UltraMonsterKill);

			announcedKillingSpreeNum = killCounter;		// to ensure that announcement is not animated multiple times (for same kill number)

			announcerCoroutineInUse = false;
		}

		void EvaluateKills(ref Image pImage, float pAlphaTime, float pMaxScale, float pScaleTime, EGameEvaluationSounds pSoundType) {
			CZombieKiller.Instance.soundManager.PlayEvaluationSound2D(pSoundType);
			// Cancelling running tweens on this image lets a repeated announcement restart from
			// the beginning instead of overlapping the old tween.
			LeanTween.cancel (pImage.gameObject);

			Image img = pImage;
			// Ping-pong with one loop runs from the start value to the end value and back, so the
			// image fades in over pAlphaTime and out again, ending hidden; the scale likewise
			// grows from 1.2 to pMaxScale and returns.
			PlayTweenEffectOnImage(EAnnouncerEffect.Alpha, img, 0f, 1f, pAlphaTime, 1);	// make image visible
			PlayTweenEffectOnImage(EAnnouncerEffect.Scale, img, 1.2f, pMaxScale, pScaleTime, 1);	// make image bigger
			// Tilts the image to a random angle between -30 and 10 degrees about Z.
			SetZAxisRotationForImage(img, -30f, 10f);
		}

		void PlayTweenEffectOnImage(EAnnouncerEffect effectType, Image img, float from, float to, float time, int numLoops = 1) {
			// Only Alpha and Scale start a tween; the other effect values fall through and do
			// nothing.
			switch (effectType) {
				case EAnnouncerEffect.Alpha:
					LeanTween.value(img.gameObject, x => SetImageAlpha(img, x), from, to, time).setLoopPingPong(numLoops);
					break;
				case EAnnouncerEffect.Scale:
					LeanTween.value(img.gameObject, x => SetImageScale(img, x), from, to, time).setLoopPingPong(numLoops);
					break;
			}
		}

		void SetDefaultValues() {
			// Checked before the counter is zeroed, so the achievement increments once per spree
			// that reached the ultra monster tier, whether the spree ended by timeout or by the
			// announcer being disabled.
			if (killCounter >= numForUltraMonsterKill) {
				// Increment achievement 'It WAS on fire'
				CZombieKiller.Instance.googlePlayServices.IncrementAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 1);
			}

			timeLeft = 0;
			killCounter = 0;
			announcedKillingSpreeNum = 0;

		}
		void SetImagesDefaultAlpha()
		{
			SetImageAlpha(tripleKillImage, 0);
			SetImageAlpha(multiKillImage, 0);
			SetImageAlpha(megaKillImage, 0);
			SetImageAlpha(ultraKillImage, 0);
			SetImageAlpha(monsterKillImage, 0);
			SetImageAlpha(ultraMonsterKillImage, 0);
		}
		void SetImageAlpha(Image img, float imgAlpha)
		{
			img.color = new Color(img.color.r, img.color.g, img.color.b, imgAlpha);
		}
		void SetImageScale(Image img, float imgScale)
		{
			img.transform.localScale = new Vector3(imgScale, imgScale, imgScale);
		}
		void SetZAxisRotationForImage(Image img, float eulerZMin, float eulerZMax)
		{
			img.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, UnityEngine.Random.Range(eulerZMin, eulerZMax)));
		}

		void ChangeAnnouncerImagePosition()
		{
			// Picked once per spree on the first kill, so every tier of that spree appears at the
			// same random point inside the four borders.
			float tempX = UnityEngine.Random.Range(leftBorder.position.x, rightBorder.position.x);
			float tempY = UnityEngine.Random.Range(bottomBorder.position.y, topBorder.position.y);
			float tempZ = UnityEngine.Random.Range(0f, 0f);

			SetImagePosition(tripleKillImage, tempX, tempY, tempZ);
			SetImagePosition(multiKillImage, tempX, tempY, tempZ);
			SetImagePosition(megaKillImage, tempX, tempY, tempZ);
			SetImagePosition(ultraKillImage, tempX, tempY, tempZ);
			SetImagePosition(monsterKillImage, tempX, tempY, tempZ);
			SetImagePosition(ultraMonsterKillImage, tempX, tempY, tempZ);
		}
		void SetImagePosition(Image img, float xPos, float yPos, float zPos)
		{
			img.gameObject.transform.position = new Vector3(xPos, yPos, zPos);
		}
	}
}
