/*
 * Sends screen views and events to a GoogleAnalyticsV4 component on the same object, and reports
 * Unity log errors and warnings to it as exceptions. While the object is enabled, HandleLog
 * receives every log message, builds a key from the active scene, the message and the stack trace,
 * and queues each key it has not seen yet. Init starts a coroutine that calls SendLogs every 3
 * seconds, and SendLogs also runs on quit. Every send path first checks IsAnalyticsAllowed, which
 * subclasses can override. googleAnalytics is assigned only in Init.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZombieKiller
{
	public abstract class CGoogleAnalytics<T> : SolvoTix.CSingleton<T> where T : CGoogleAnalytics<T>
	{
		// GoogleAnalytics
		protected GoogleAnalyticsV4 googleAnalytics;

		/// <summary>
		/// When the duplicate filters grow past this many keys they are emptied entirely, so after
		/// the 101st distinct message any earlier message is queued again the next time it occurs.
		/// </summary>
		private const int C_MAX_STACK       = 100;
		/// <summary>
		/// Seconds RefreshSendLogs waits between calls to SendLogs.
		/// </summary>
		private const float C_SEND_PERIOD   = 3f;
		
		/// <summary>
		/// These record which keys were already queued. Only whether a key is present is checked,
		/// and the stored value is always 1.
		/// </summary>
		private Dictionary<string, int> errorsStack 		= new Dictionary<string, int>();
		private Dictionary<string, int> warningsStack 		= new Dictionary<string, int>();

		/// <summary>
		/// These are the pending reports that SendLogs drains and clears.
		/// </summary>
		private List<string> errorsToSend 					= new List<string>();
		private List<string> warningsToSend 				= new List<string>();

		/// <summary>
		/// SendLogs sets these to false while it loops, so any log raised inside LogException is
		/// not appended to the list being enumerated, which would throw.
		/// </summary>
		private bool enableWriteToErrorsStack 				= true;
		private bool enableWriteToWarningsStack 			= true;
		
		#region INIT
        protected CGoogleAnalytics() { }

		private void OnEnable()
		{
			// The handler is added here and removed in OnDisable, so a disabled object stops
			// collecting logs.
			Application.logMessageReceived += HandleLog;
		}

		private void OnDisable()
		{
			Application.logMessageReceived -= HandleLog;
		}

		private void OnApplicationQuit()
		{
			// Flushes whatever is still queued, since the periodic coroutine may not get another
			// turn before quitting.
			SendLogs();
		}

		protected override void Init ()
		{
			// The component must be on the same GameObject. If it is missing, only an error is
			// logged and the field stays null.
			googleAnalytics = GetComponent<GoogleAnalyticsV4>();
			if (googleAnalytics == null)
			{
				SolvoTix.CDebug.LogError("Na objektu neni componenta IGoogleAnalytics");
			}

			// Starts the periodic flush of queued error and warning reports.
			StartCoroutine(RefreshSendLogs());
		}
		#endregion
		
		#region PUBLIC METHODS
		
		public void SendScreenHit(string pScreenName)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogScreen(pScreenName); 
		}
		
		public void SetGameDimension(string pDimensionname)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			// The name goes into custom dimension 1, carried by an event in category Helpers with
			// action Dimension.
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Helpers")
																.SetEventAction("Dimension")
																.SetCustomDimension(1, pDimensionname));
		}

		public void SetGameStartDateDimension(string pStartDate)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			// The same Helpers/Dimension event as SetGameDimension, but the value goes into custom
			// dimension 2.
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Helpers")
																.SetEventAction("Dimension")
																.SetCustomDimension(2, pStartDate));
		}
		
		public void SendLogEvent(EventHitBuilder pEvent)
		{
			if(IsAnalyticsAllowed() == false)
				return;
			
			googleAnalytics.LogEvent(pEvent);
		}

		/// <summary>
		/// The base class allows everything. Subclasses override this to mute all sends, including
		/// log reports.
		/// </summary>
		public virtual bool IsAnalyticsAllowed()
		{
			return true;
		}

		#endregion

		#region ERROR/WARNING LOGS
		private void HandleLog(string pLogString, string pStackTrace, LogType pType)
		{
			// Example: scene "Menu", message "x" and trace "y" give the key "Menu || x || y", so
			// the same message from two scenes is reported twice.
			StringBuilder _stringBuilder = new StringBuilder();
			_stringBuilder.Append(SceneManager.GetActiveScene().name).Append(" || ").Append(pLogString).Append(" || ").Append(pStackTrace);
			string _value = _stringBuilder.ToString();
			
			// Exceptions count as errors. Assert and plain Log messages are ignored.
			if(pType == LogType.Error || pType == LogType.Exception)
			{
				int _dummy;

				// The out value is discarded; the lookup only tests whether the key is already
				// known.
				if(enableWriteToErrorsStack && !errorsStack.TryGetValue(_value, out _dummy))
				{
					errorsStack.Add(_value, 1);
					errorsToSend.Add(_value);

					// The whole dictionary is cleared rather than the oldest entry, which forgets
					// every earlier key at once.
					if(errorsStack.Count > C_MAX_STACK)
						errorsStack.Clear();
				}
			}
			else if(pType == LogType.Warning)
			{
				int _dummy;

				if(enableWriteToWarningsStack && !warningsStack.TryGetValue(_value, out _dummy))
				{
					warningsStack.Add(_value, 1);
					warningsToSend.Add(_value);

					if(warningsStack.Count > C_MAX_STACK)
						warningsStack.Clear();
				}
			}
		}

		private void SendLogs()
		{
			if(IsAnalyticsAllowed() == false)
				return;

			if(errorsToSend.Count > 0)
			{
				enableWriteToErrorsStack = false;
	            foreach (var error in errorsToSend)
	            {
	               // Errors pass true and warnings pass false as the second argument of
	               // LogException.
	               googleAnalytics.LogException(error, true);
	            }

	            errorsToSend.Clear();
				enableWriteToErrorsStack = true;
			}

			if(warningsToSend.Count > 0)
			{
				enableWriteToWarningsStack = false;
	            foreach (var warning in warningsToSend)
	            {
	               googleAnalytics.LogException(warning, false);
	            }

	            warningsToSend.Clear();
				enableWriteToWarningsStack = true;
			}
		}
		#endregion

		#region PRIVATE METHODS

		/// <summary>
		/// The first send happens immediately, and then one send follows every C_SEND_PERIOD
		/// seconds for as long as the coroutine runs.
		/// </summary>
		private IEnumerator RefreshSendLogs()
		{
			while(true)
			{
				SendLogs();
				yield return new WaitForSeconds(C_SEND_PERIOD);
			}
		}
		#endregion
	}
}
