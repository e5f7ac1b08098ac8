/*
 * Measures how far a crosshair part sits from its centre at rest, right after firing starts, and
 * after it settles, in the game built by WeaponTests.StartGame.
 */
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class CrosshairTests : WorldTest
    {
        [Fact]
        public void Crosshair_spreads_on_each_shot_and_settles_back()
        {
            var s = WeaponTests.StartGame();
            var part = s.hud.crosshair.CurrentActive.GetComponentInChildren<SolvoTix.CCrosshairPart>().transform;
            Step(20);
            float rest = part.localPosition.magnitude;
            s.input.button_SetStateFiringStart();
            Step(3);
            Assert.True(part.localPosition.magnitude > rest + 1f, part.localPosition.magnitude + " vs " + rest);
            Step(60);
            // Precision 0 compares the values rounded to whole units, so the spread only has to
            // come back near its rest distance.
            Assert.Equal(rest, part.localPosition.magnitude, 0);
            AssertNoExceptions();
        }
    }
}
