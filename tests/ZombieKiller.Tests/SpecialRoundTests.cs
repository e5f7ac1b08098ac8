using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace ZombieKiller.Tests
{
    public class SpecialRoundTests : WorldTest
    {
        [Fact]
        public void Spectators_react_every_2_5_to_3_s_by_the_stated_odds()
        {
            Random.InitState(7);
            var crowd = new List<Animator>();
            for (int i = 0; i < 200; i++)
            {
                var go = new GameObject("spectator");
                crowd.Add(go.AddComponent<Animator>());
                go.AddComponent<CSpectator>();
            }
            Step(1, 0.6f);
            Assert.Equal(1f, crowd[0].GetFloat("State"));
            var counts = new Dictionary<(float, float), int>();
            for (int s = 0; s < 60; s++)
            {
                for (int i = 0; i < crowd.Count; i++)
                {
                    var r = (crowd[i].GetFloat("ReactX"), crowd[i].GetFloat("ReactY"));
                    if (s % 6 == 5) { counts[r] = counts.TryGetValue(r, out int n) ? n + 1 : 1; }
                }
                Step(1, 0.5f);
            }
            int total = 0; foreach (int n in counts.Values) total += n;
            // Idle1 30 %, Idle2 30 %, Clap 20 %, Happy 10 %, Sad 10 %
            Assert.InRange(counts[(0f, 0f)] / (float)total, 0.27f, 0.33f);
            Assert.InRange(counts[(0f, -1f)] / (float)total, 0.27f, 0.33f);
            Assert.InRange(counts[(0f, 1f)] / (float)total, 0.17f, 0.23f);
            Assert.InRange(counts[(1f, 0f)] / (float)total, 0.08f, 0.12f);
            Assert.InRange(counts[(-1f, 0f)] / (float)total, 0.08f, 0.12f);
            AssertNoExceptions();
        }
    }
}
