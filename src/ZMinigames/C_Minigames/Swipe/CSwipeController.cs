/*
 * Detects swipes from the first touch (or from the mouse when editor is true) around a circular UI
 * area and shows their feedback. RegisterSwipe is called every frame and keeps the cursor history,
 * accumulated path length and swipe start point between calls. It returns true once the path since
 * the swipe started exceeds the circle radius plus 5. On a swipe it spawns pooled blood effects,
 * and the caller then calls DisplaySwipeTrack to draw an indicator along the last start-to-end
 * direction. The start, end and track markers show only when debugSwipe is on.
 */
using SolvoTix;
using UnityEngine;


namespace ZombieKiller
{
public class CSwipeController
{
	private Vector2 lastCursorPos;
	private Vector2 preLastCursorPos;
	private float swipeLength;
	private float maxSwipeDistanceFromCenter;

	private Vector2 swipeStartPosition;
	private Vector2 swipeEndPosition;

	private RectTransform swipeStart;
	private RectTransform swipeEnd;
	private RectTransform track;
	private RectTransform swipeIndicator;
	private CProgressBar progressBar;

	private float swipeIconAngleOffset = -40f;
	
	private RectTransform circle;

	private bool lastSwipeEnded = false;

	private bool debugSwipe  = false;
	private Vector2 mousePos;

	public CSwipeController(float pMaxSwipeDistanceFromCenter, RectTransform pSwipeIndicator, CProgressBar pProgressBar, RectTransform pCircle, RectTransform pSwipeStart = null, RectTransform pSwipeEnd = null, RectTransform pTrack = null)
	{
		this.swipeIndicator = pSwipeIndicator;
		this.swipeStart = pSwipeStart;
		this.swipeEnd = pSwipeEnd;
		this.track = pTrack;
		this.progressBar = pProgressBar;

		this.circle = pCircle;
		this.swipeIndicator = pSwipeIndicator;
		this.maxSwipeDistanceFromCenter = pMaxSwipeDistanceFromCenter;
		this.swipeStart.gameObject.SetActive(this.debugSwipe);
		this.swipeEnd.gameObject.SetActive(this.debugSwipe);
		this.track.gameObject.SetActive(this.debugSwipe);
	}

	public bool RegisterSwipe(bool editor)
	{
		// With no touch there is nothing to read. In editor mode a default Touch is used and the
		// mouse takes its place.
		if (!editor && Input.touches.Length == 0) return false;
		
		Touch touch = new Touch();
		if (!editor)
		{
			touch = Input.GetTouch(0);
		}

		if (editor && Input.GetMouseButton(0) || !editor && touch.phase == TouchPhase.Moved)
		{
			mousePos = GetCursorPosition(editor, touch);
			
			if (this.debugSwipe)
			{
				this.track.position = this.mousePos;
			}
		}

		// Outside the circle a swipe can still finish, but only one that started inside and has
		// not yet ended. The length grows by the distance from the last in-circle point.
		if (!this.IsInSwipableArea(GetCursorPosition(editor, touch)))
		{
			if (editor && Input.GetMouseButton(0) || !editor && touch.phase == TouchPhase.Moved)
			{
				if (!this.lastSwipeEnded && this.IsInSwipableArea(this.swipeStartPosition))
				{
					Vector2 a = this.mousePos - this.lastCursorPos;
					this.swipeLength += a.magnitude;
					if (this.swipeLength > this.GetMinimalSwipeLength())
					{
						this.swipeLength = 0f;
						this.swipeEndPosition = this.mousePos;
						if (this.debugSwipe)
						{
							this.swipeEnd.position = this.mousePos;
						}
						this.lastSwipeEnded = true;
						this.DoSwipeffect(editor, touch);
						CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.MiniGameSwipeHit, false);
						return true;
					}
				}
			}
			return false;
		}
		if (editor && Input.GetMouseButton(0) || !editor && touch.phase == TouchPhase.Moved)
		{
			Vector2 a = this.lastCursorPos - this.preLastCursorPos;
			Vector2 a2 = this.mousePos - this.lastCursorPos;
			// Measures the turn between the previous step and this one. A turn over 90 degrees
			// restarts the swipe from here, so a back-and-forth scrub counts as separate strokes.
			// A zero previous step counts as no turn.
			float num = Vector2.Angle(a, a2);
			if (a == Vector2.zero)
			{
				num = 0f;
			}
			this.swipeLength += a2.magnitude;
			// After a finished swipe, the history is reset to the current point so the next stroke
			// does not include a jump from the old one.
			if (this.lastSwipeEnded)
			{
				this.lastCursorPos = this.mousePos;
				this.preLastCursorPos = this.mousePos;
			}
			if (this.lastSwipeEnded || num > 90f)
			{
				this.swipeLength = 0f;
				this.swipeStartPosition = this.mousePos;
				if (this.debugSwipe)
				{
					this.swipeStart.position = this.mousePos;
				}
				this.preLastCursorPos = this.mousePos;
				this.lastCursorPos = this.mousePos;
				this.lastSwipeEnded = false;
			}
			else
			{
				this.preLastCursorPos = this.lastCursorPos;
				this.lastCursorPos = this.mousePos;
				this.lastSwipeEnded = false;
			}
			// The threshold is radius + 5, so a radius of 100 needs more than 105 units of path.
			if (this.swipeLength > this.GetMinimalSwipeLength())
			{
				this.swipeLength = 0f;
				this.swipeEndPosition = this.mousePos;
				if (this.debugSwipe)
				{
					this.swipeEnd.position = this.mousePos;
				}
				this.lastSwipeEnded = true;
				this.DoSwipeffect(editor, touch);
				CSingleton<CZombieKiller>.Instance.soundManager.PlayEnemyAdditionalSound2D(EGameEnemyAdditionalSounds.MiniGameSwipeHit, false);
				return true;
			}
		}
		else
		{
			// Any frame without movement (touch not moved, or mouse not held) ends the stroke, so
			// the next move starts a new swipe.
			this.swipeLength = 0f;
			this.lastSwipeEnded = true;
		}
		return false;
	}

	private void DoSwipeffect(bool pEditor, Touch t)
	{
		GameObject gameObject = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get(CBloodPoolId.Pool0, true).gameObject;
		gameObject.transform.SetParent(CSingleton<CGameController>.Instance.miniGamesManager.miniGamesCanvasHolder);
		gameObject.transform.position = GetCursorPosition(pEditor, t);
		
		CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Blood,
			gameObject, 1.2f);
		// Gives the signed angle of the swipe from the positive x axis: up-right is positive and
		// down-right negative, e.g. (0,10) gives 90.
		float num = Vector3.Angle(Vector3.right, this.swipeEndPosition - this.swipeStartPosition);
		float num2 = Vector3.Dot(Vector3.up, this.swipeEndPosition - this.swipeStartPosition);
		num *= ((num2 >= 0f) ? 1 : -1);
		gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, num));
		
		gameObject.SetActive(true);
		gameObject = CSingleton<CZombieKiller>.Instance.poolManager.Blood.Get(CBloodPoolId.Pool0, true).gameObject;
		gameObject.transform.SetParent(CSingleton<CGameController>.Instance.miniGamesManager.miniGamesCanvasHolder);
		Vector3 vector = new Vector3(this.progressBar.GetComponent<RectTransform>().rect.width, 0f, 0f) / 2f;
		// Places the second effect along the bar by percentage. With width 400 the offset is 200,
		// so 100% lands at centre +100 and 0% at centre -100. The percentage is the one before
		// this swipe, because RecordSwipe updates the bar afterward.
		gameObject.transform.position = this.progressBar.transform.position - vector / 2f + this.progressBar.percentage / 100f * vector;
		
		CSingleton<CZombieKiller>.Instance.poolManager.ReturnToPoolInTime(CSingleton<CZombieKiller>.Instance.poolManager.Blood,
			gameObject, 1.2f);
		
		gameObject.SetActive(true);
	}

	public void DisplaySwipeTrack()
	{
		Vector2 a = this.swipeEndPosition - this.swipeStartPosition;
		float num = Vector2.Angle(Vector2.right, a);
		// Signs the angle by vertical direction; the fixed -40 degree icon offset is added after
		// that.
		if (this.swipeStartPosition.y > this.swipeEndPosition.y)
		{
			num *= -1f;
		}
		this.swipeIndicator.gameObject.SetActive(true);
		this.swipeIndicator.GetComponent<Animator>().Rebind();
		this.swipeIndicator.rotation = Quaternion.Euler(0f, 0f, num + this.swipeIconAngleOffset);
		Vector2 vector = (this.swipeStartPosition + this.swipeEndPosition) / 2f;
		float num2 = Vector2.Distance(this.circle.position, vector);
		// A midpoint farther than the radius is pulled toward the centre by r/(2d) of the gap.
		// With r 100 and d 300 it moves a sixth of the way, to a distance of 250.
		if (num2 > this.maxSwipeDistanceFromCenter)
		{
			vector += (new Vector2(this.circle.position.x, this.circle.position.y) - vector) * (this.maxSwipeDistanceFromCenter / (2f * num2));
		}
		this.swipeIndicator.position = vector;
	}

	private float GetMinimalSwipeLength()
	{
		return this.maxSwipeDistanceFromCenter + 5f;
	}

	private bool IsInSwipableArea(Vector2 pPosition)
	{
		float num = Vector2.Distance(this.circle.position, pPosition);
		return num < this.maxSwipeDistanceFromCenter;
	}

	private Vector2 GetCursorPosition(bool editor, Touch t)
	{
		if (editor)
		{
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
		return new Vector2(t.position.x, t.position.y);
	}
}
}
