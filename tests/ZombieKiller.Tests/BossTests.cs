using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class BossTests : WorldTest
    {
        // The UI prefab of the spider's web: CSpiderWeb with its pulse and hint hand, 3 taps to tear.
        private static GameObject WebPrefab()
        {
            var web = new GameObject("SpiderWeb", true);
            web.AddComponent<RectTransform>();
            var hand = new GameObject("HintHand", true);
            hand.transform.SetParent(web.transform, false);
            CSpiderWeb sw = web.AddComponent<CSpiderWeb>();
            Set(sw, "scaler", web.AddComponent<CScaleAnimationComponent>());
            Set(sw, "hintHand", hand);
            Set(sw, "lives", 3);
            return web;
        }

        [Fact]
        public void Spider_throws_its_web_onto_the_hud_and_each_tap_takes_a_life_until_controls_return()
        {
            GameObject prefab = BuildEnemyPrefab(EEnemyType.BossSpider, typeof(CEnemyBossSpider), 1);
            Set(prefab.GetComponent<CEnemyBossSpider>(), "spiderWeb", WebPrefab());
            CGameController game = BossTestsKit.Fight(79, prefab);
            var floor = new List<GameObject> { new GameObject("viscera"), new GameObject("floor"), new GameObject("intact floor") };
            floor[0].SetActive(false);
            floor[1].AddComponent<Animator>();
            game.mapController.interactableObjects = floor;
            CEnemyBase spider = BossTestsKit.Spawn(game, EEnemyType.BossSpider);
            Assert.True(floor[0].activeSelf && !floor[2].activeSelf);
            Assert.True(floor[1].GetComponent<Animator>().GetBool("FloorAction"));
            Step(20);

            Call(spider, "HitPlayer"); // animation event of the web throw
            Assert.True(game.hud.IsHudAffectedBy(EHudEffect.SpiderWeb));
            CSpiderWeb web = game.hud.GetComponentInChildren<CSpiderWeb>();
            Assert.NotNull(web);
            Assert.False(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Assert.False(game.playerController.weaponController.EnabledController);
            Call(spider, "HitPlayer");
            Assert.Single(game.hud.GetComponentsInChildren<CSpiderWeb>());

            web.button_WebClick();
            web.button_WebClick();
            Step();
            Assert.True(web != null);
            Assert.False(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            web.button_WebClick();
            Step();
            Assert.True(web == null);
            Assert.False(game.hud.IsHudAffectedBy(EHudEffect.SpiderWeb));
            Assert.True(Get<CFPSTouchController>(game.playerController, "touchController").enabled);
            Assert.True(game.playerController.weaponController.EnabledController);
            AssertNoExceptions();
        }
    }
}
