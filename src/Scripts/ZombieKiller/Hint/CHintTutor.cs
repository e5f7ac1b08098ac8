/*
 * Slides this UI element horizontally from tutorStart's x to tutorEnd's x, keeping its current y.
 * When the slide completes, the bubble scales from 0 to 1 over half a second.
 */
using SolvoTix;
using UnityEngine;

namespace ZombieKiller {
	[RequireComponent(typeof(RectTransform))]
	public class CHintTutor : MonoBehaviour {
		RectTransform tutor;

		[Tooltip("Odkaď tutor přijede.")]
		[SerializeField]
		RectTransform tutorStart;

		[SerializeField]
		[Tooltip("Kam tutor dojede.")]
		RectTransform tutorEnd;

		[SerializeField]
		RectTransform bubble;

		void Awake() {
			tutor = GetComponent<RectTransform>();
			CAssert.AutoCheck(this);
		}

		public void ShowTutor() {
			bubble.localScale = Vector3.zero;
			gameObject.SetActive(true);
			float start = tutorStart.anchoredPosition.x;
			float tutorY = tutor.anchoredPosition.y;
			float tutorEndX = tutorEnd.anchoredPosition.x;
			// The slide moves at 100 units per second, capped at 0.5 s. For example, a 30-unit
			// slide takes 0.3 s and a 400-unit slide takes 0.5 s.
			float time = Mathf.Abs(tutorEndX - start) / 100;
			time = Mathf.Clamp(time, 0f, 0.5f); ;
			LeanTween.value(gameObject, start, tutorEndX, time).
				setOnUpdate((float val) => {
			                	tutor.anchoredPosition = new Vector2(val, tutorY);
			                }).setOnComplete(ShowBubble);
		}

		void ShowBubble() {
			float time = 0.5f;
			LeanTween.value(gameObject, 0f, 1f, time).
				setOnUpdate((float val) => {
					bubble.localScale = new Vector3(val,val,val);
				});
		}
	}
}
