/*
 * Tests small helpers. A version label, a component that hides its object, a scale pulse, a worker
 * thread that hands work back to the frame loop, and collection and component extensions. Each
 * fact builds its own GameObjects on the WorldTest base, and timing is counted in Step calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ZombieKiller.Tests
{
    public class CoreJobsTests : WorldTest
    {
        [Fact]
        public void Version_label_shows_the_version_asset()
        {
            GameObject go = new GameObject("Version");
            // The object stays inactive until the field is set. Unity defers Awake and OnEnable of
            // components added to an inactive object until it is activated, so they already see
            // the Text.
            go.SetActive(false);
            Text text = go.AddComponent<Text>();
            Set(go.AddComponent<CVersionAssetInfo>(), "versionInfo", text);
            go.SetActive(true);
            Assert.Equal("1.0", text.text);
        }

        [Fact]
        public void Release_check_object_hides_itself()
        {
            GameObject go = new GameObject("DebugOnly");
            // Adding the component to an active object is enough: the object is expected to be
            // inactive as soon as AddComponent returns.
            go.AddComponent<CReleaseCheckComponent>();
            Assert.False(go.activeSelf);
        }

        [Fact]
        public void Pulse_scales_up_and_down_n_times_or_until_stopped()
        {
            GameObject go = new GameObject("Button");
            go.SetActive(false);
            CScaleAnimationComponent pulse = go.AddComponent<CScaleAnimationComponent>();
            // With a deltaTime of 0.5 and a counter of 2, the scale is expected to peak at 2 after
            // five steps and be back at 1 five steps later. The pulse must be over within the next
            // fifteen.
            Set(pulse, "deltaTime", 0.5f);
            pulse.counter = 2;
            go.SetActive(true);

            Step(5);
            Assert.True(pulse.ActivatedPulse());
            Assert.Equal(2f, go.transform.localScale.x, 2);
            Step(5);
            Assert.Equal(1f, go.transform.localScale.x, 2);
            Step(15);
            Assert.False(pulse.ActivatedPulse());
            Assert.Equal(1f, go.transform.localScale.x, 2);

            // A count of -1 keeps pulsing, so it is still active after 43 steps. StopPulseInstant
            // must snap the scale to exactly one, and it must stay there.
            pulse.StartPulse(-1);
            Step(43);
            Assert.True(pulse.ActivatedPulse());
            pulse.StopPulseInstant();
            Assert.Equal(Vector3.one, go.transform.localScale);
            Step(10);
            Assert.Equal(Vector3.one, go.transform.localScale);
            AssertNoExceptions();
        }

        [Fact]
        public void Work_runs_on_the_worker_thread_and_its_result_is_handed_back_to_update()
        {
            CThreadController threads = new GameObject("Threads").AddComponent<CThreadController>();
            var errors = new List<string>();
            Application.LogCallback log = (c, s, t) => { if (t == LogType.Error) errors.Add(c); };
            Application.logMessageReceived += log;
            // Exactly two errors must be logged across these three calls, and a count of 0 must
            // leave no thread.
            threads.StartAsyncThread(0);
            Assert.Null(threads.asyncThread);
            threads.StartAsyncThread(1);
            threads.StartAsyncThread(1);
            Application.logMessageReceived -= log;
            Assert.Equal(2, errors.Count);

            int mainThread = Thread.CurrentThread.ManagedThreadId, workerThread = 0, handedBackOn = 0;
            bool background = false;
            var queued = new ManualResetEventSlim();
            threads.InvokeAsync(() =>
            {
                workerThread = Thread.CurrentThread.ManagedThreadId;
                background = Thread.CurrentThread.IsBackground; // the worker never keeps the process alive
                // InvokeMain only queues the callback. handedBackOn stays 0, which no managed
                // thread id takes, until the next Step runs the queue on the main thread.
                threads.InvokeMain(() => handedBackOn = Thread.CurrentThread.ManagedThreadId);
                queued.Set();
            });
            // The 5 s bound makes a worker that never runs fail the test instead of hanging it.
            Assert.True(queued.Wait(5000));
            Assert.NotEqual(mainThread, workerThread);
            Assert.True(background);
            Assert.Equal(0, handedBackOn);
            Step(1);
            Assert.Equal(mainThread, handedBackOn);
            threads.StopAsyncThread();
        }

        [Fact]
        public void Collection_helpers()
        {
            int[] numbers = { 4, 5, 6 };
            Assert.Contains(numbers.RandomValue(), numbers);
            Assert.Contains(new List<string> { "a", "b" }.RandomValue(), new[] { "a", "b" });
            var dict = new Dictionary<string, int> { { "x", 1 }, { "y", 2 } };
            Assert.Contains(dict.RandomKey(), dict.Keys);
            Assert.Throws<ArgumentNullException>(() => ((int[])null).RandomValue());
            // Assert.Throws matches the exact type, so an empty list must throw a plain Exception,
            // not a subclass of it.
            Assert.Throws<Exception>(() => new List<int>().RandomValue());

            var stack = new Stack<int>(new[] { 1, 2, 3 });
            // The Stack constructor pushes 1, 2 and 3 in order, so 3 is on top. GetContent lists
            // from bottom to top with a marker on the last item, while ToArray starts from the
            // top.
            Assert.Equal("1, 2, 3 (top)", stack.GetContent());
            Assert.Equal(new[] { 3, 2, 1 }, stack.ToArray());

            GameObject go = new GameObject("Holder");
            Text text = go.GetOrAddComponent<Text>();
            Assert.Same(text, go.GetOrAddComponent<Text>());
            Assert.True(CExtensionOther.TryGetObjectComponent(go, out Text found) && found == text);
            text.enabled = false;
            // A disabled component counts as not found, even though it is still attached.
            Assert.False(CExtensionOther.TryGetObjectComponent(go, out found));
            // The lower bound is inclusive.
            Assert.True(5.IsWithin(5, 6));
            Assert.False(7.IsWithin(5, 6));
        }
    }
}
