/*
 * A MonoBehaviour that moves its GameObject each frame. The movement is a serialized direction
 * vector times the frame time and a speed factor, applied in a chosen Space. When ignoreTimescale
 * is set, the frame time is measured from Time.realtimeSinceStartup instead of Time.deltaTime.
 * Start must run first so the stored real time has a starting value.
 */
using UnityEngine;
using System;

public class EnemyController : MonoBehaviour
{
	[SerializeField]
	private int life;

	[SerializeField]
	private int damage;

	[SerializeField]
	private float attackRate;

	[SerializeField]
	private Vector3andSpace moveUnitsPerSecond;   

    [SerializeField]
    private float movingSpeed;

	[SerializeField]
	private bool ignoreTimescale;

	[Serializable]
	public class Vector3andSpace
	{
		public Vector3 value;
		/// <summary>
		/// Defaults to Space.Self, so the movement follows the object's own rotation unless
		/// changed.
		/// </summary>
		public Space space = Space.Self;
	}

	/// <summary>
	/// Real time at the previous Update, or at Start before the first Update. Used only when
	/// ignoreTimescale is true.
	/// </summary>
	private float m_LastRealTime;

	#region Start is called before the first frame update

	private void Start()
	{
		// Seeding here makes the first unscaled delta measure from Start rather than from
		// application launch.
		m_LastRealTime = Time.realtimeSinceStartup;
		
	}
	#endregion

	#region Update is called once per frame

	private void Update()
	{
		float deltaTime = Time.deltaTime;

		if (ignoreTimescale)
		{
			// Wall-clock time since the last frame, so Time.timeScale (for example 0 while paused)
			// does not slow or stop the movement.
			deltaTime = (Time.realtimeSinceStartup - m_LastRealTime);
			m_LastRealTime = Time.realtimeSinceStartup;
		}

		// Distance per frame is value × deltaTime × movingSpeed. For example, value (1,0,0),
		// movingSpeed 2 and deltaTime 0.5 move the object 1 unit along x.
		transform.Translate(moveUnitsPerSecond.value * deltaTime*movingSpeed, moveUnitsPerSecond.space);
	}
    #endregion
}
