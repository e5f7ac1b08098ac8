/*
 * Runs queued callbacks on one background worker thread, with one queue per priority where index 0
 * is scanned first, so a lower index always wins when several queues hold work. Each queue is
 * locked on itself for enqueue, dequeue and count, while the worker sleeps on sleepLock and each
 * Enqueue, stop request or change to the once-event pulses it awake. When a scan finds nothing,
 * the worker fires and clears the once-event handlers, then waits; exceptions from a task go to
 * ErrorEvent and the loop continues.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace SolvoTix
{
	public class CAsyncThread
	{
		private readonly Queue<TaskInfo>[] asyncThreadQueues;

		public ErrorEventHandler ErrorEvent = (sender, args) =>
		                                      {
			                                      var e = args.GetException();

			                                      CDebug.LogError(e.Message + "\n" + e.StackTrace);
		                                      };

		/// <summary>
		/// Lets plain Actions share the WaitCallback queue: the Action itself travels as the
		/// argument and is cast back and called.
		/// </summary>
		private readonly WaitCallback actionInvoker = action => (action as Action)();

		private readonly object sleepLock = new object();

		public CAsyncThread(int pPriorityCount = 1)
		{
			asyncThreadQueues = new Queue<TaskInfo>[pPriorityCount];
			for (int i = 0; i < pPriorityCount; i++)
			{
				asyncThreadQueues[i] = new Queue<TaskInfo>();
			}
		}

		private event Action queueEmptyEventOnce;


		public bool IsRunning { get; private set; }
		public int PriorityCount => asyncThreadQueues.Length;


		/// <summary>
		/// Handlers run once, the next time the worker finds every queue empty; the pulse wakes a
		/// sleeping worker so it notices them without waiting for new work.
		/// </summary>
		public event Action QueueEmptyEventOnce
		{
			add
			{
				queueEmptyEventOnce += value;
				this.Pulse();
			}
			remove
			{
				queueEmptyEventOnce -= value;
				this.Pulse();
			}
		}

		public double AverageTaskTime
		{
			get
			{
				Debug.LogWarning("AverageTaskTime called in release build");
				return -1.0;
			}
		}

		public double MaximumTaskTime
		{
			get
			{
				Debug.LogWarning("MaximumTaskTime called in release build");
				return -1.0;
			}
		}

		

		public int QueueSize
		{
			get
			{
				int numTasks = 0;
				for (int i = 0, length = asyncThreadQueues.Length; i < length; i++)
				{
					numTasks += GetQueueSize(i);
				}

				return numTasks;
			}
		}

		public int[] QueueSizes
		{
			get
			{
				int   length     = asyncThreadQueues.Length;
				int[] queueSizes = new int[length];
				for (int i = 0; i < length; i++)
				{
					queueSizes[i] = GetQueueSize(i);
				}

				return queueSizes;
			}
		}

		 

		
		public void StartAsyncThread()
		{
			IsRunning = true;
			Thread t = new Thread(ThreadUpdate);
			t.Name = "AsyncWorker";
			t.IsBackground = true;
			t.Start();
		}

		public void StopAsyncThread()
		{
			this.IsRunning = false;
			this.Pulse();
		}

		public int GetQueueSize(int pPriority)
		{
			Queue<TaskInfo> queue = asyncThreadQueues[pPriority];
			lock (queue)
			{
				return queue.Count;
			}
		}


		public void Enqueue(Action pAction, int pPriority = 0)
		{
			this.Enqueue(actionInvoker, pAction, pPriority);
		}

		public void Enqueue(WaitCallback pTask, object pArgs = null, int pPriority = 0)
		{
			Queue<TaskInfo> queue = asyncThreadQueues[pPriority];
			lock (queue)
			{
				queue.Enqueue(new TaskInfo(pTask, pArgs));
			}

			this.Pulse();
		}

		private bool TryFindTask(int pPriority, out TaskInfo taskInfo)
		{
			Queue<TaskInfo> queue = asyncThreadQueues[pPriority];
			lock (queue)
			{
				if (queue.Count > 0)
				{
					taskInfo = queue.Dequeue();
					return true;
				}

				taskInfo = TaskInfo.empty;
				return false;
			}
		}

		private void ThreadUpdate()
		{
			TaskInfo taskInfo   = TaskInfo.empty;
			bool     taskFound  = false;
			int      queueCount = this.asyncThreadQueues.Length;
			while (true)
			{
				// Checked once per task, so after StopAsyncThread the current task finishes and
				// any tasks still queued are left unrun.
				if (!IsRunning)
					return;
				taskFound = false;
				for (int i = 0; i < queueCount; i++)
				{
					taskFound = TryFindTask(i, out taskInfo);
					if (taskFound)
						break;
				}

				if (!taskFound)
				{
					if (queueEmptyEventOnce != null)
					{
						// Swapping in null removes all subscribers at once, so handlers added
						// after this point wait for the next empty scan.
						var temp = Interlocked.Exchange(ref queueEmptyEventOnce, null);
						temp?.Invoke();
					}

					lock (sleepLock)
					{
						// Rechecking under the lock keeps a wake-up from being lost: Enqueue adds
						// before it pulses, so work added since the scan shows up in QueueSize,
						// while a pulse sent with no waiter is simply dropped.
						if (IsRunning && QueueSize == 0)
							Monitor.Wait(sleepLock);
					}

					continue;
				}

				try
				{
					taskInfo.Invoke();
				}
				catch (Exception e)
				{
					if (ErrorEvent != null)
					{
						ErrorEvent(this, new ErrorEventArgs((e)));
					}
				}
			}
		}

		private void Pulse()
		{
			lock (sleepLock)
			{
				Monitor.Pulse(sleepLock);
			}
		}

		public void ResetStats()
		{
		}

		private struct TaskInfo
		{
			private readonly WaitCallback callback;
			private readonly object       args;

			public TaskInfo(WaitCallback pTask, object pArgs = null)
			{
				this.callback = pTask;
				this.args       = pArgs;
			}

			public void Invoke()
			{
				callback(args);
			}

			public static readonly TaskInfo empty = default(TaskInfo);
		}
	}
}
