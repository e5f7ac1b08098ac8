/*
 * Checks the Timer extension on a bare MonoBehaviour host: one-shot, counted and endless repeats,
 * stopping through the returned handle, and scaled against unscaled time.
 */
using SolvoTix;
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class CoreTimerTests : WorldTest
    {
        private class Host : MonoBehaviour { }

        [Fact]
        public void Timers_fire_once_n_times_or_forever()
        {
            var host = new GameObject("host").AddComponent<Host>();
            int once = 0, thrice = 0, forever = 0;
            host.Timer(() => once++, 0.45f);
            host.Timer(() => thrice++, 0.15f, 3, 0.25f);
            var endless = host.Timer(() => forever++, 0.05f, 0.15f);

            Step(30);
            Assert.Equal(1, once);
            Assert.Equal(3, thrice);
            Assert.True(forever >= 10, "forever fired " + forever);

            // StopTimer takes the handle that Timer returned; the count must not move in the ten
            // steps after it.
            host.StopTimer(endless);
            int stoppedAt = forever;
            Step(10);
            Assert.Equal(stoppedAt, forever);
        }

        [Fact]
        public void Scaled_timer_waits_while_paused_and_unscaled_does_not()
        {
            var host = new GameObject("host").AddComponent<Host>();
            int scaled = 0, unscaled = 0;
            // With timeScale at 0, only the timer created with false fires. Restoring 1 lets the
            // scaled one fire within ten more steps.
            Time.timeScale = 0f;
            host.Timer(() => scaled++, 0.3f);
            host.Timer(() => unscaled++, 0.3f, false);

            Step(10);
            Assert.Equal(0, scaled);
            Assert.Equal(1, unscaled);

            Time.timeScale = 1f;
            Step(10);
            Assert.Equal(1, scaled);
        }
    }
}
