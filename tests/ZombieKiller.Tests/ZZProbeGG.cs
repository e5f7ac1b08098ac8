using System.Collections;
using SolvoTix;
using UnityEngine;
using Xunit;
namespace ZombieKiller.Tests {
public class ProbeGG : WorldTest {
  [Fact] public void P() {
    var game = LevelBuilders.BuildGameScene(0);
    CPainHUD pain = Object.FindObjectsOfType<CPainHUD>(true)[0];
    var l = Get<IList>(pain, "freeArrows");
    Assert.Equal(5, l.Count);
    Assert.NotNull(l[0].GetType().GetField("img").GetValue(l[0]));
  } } }
