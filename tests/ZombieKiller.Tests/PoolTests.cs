/*
 * One test on the enemy pool's life cycle. It covers pooling the current level's types at Init,
 * pooling another type on demand, a timed return and returning everything. A type is dropped once
 * two games in a row start without it.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static ZombieKiller.Tests.LevelBuilders;

namespace ZombieKiller.Tests
{
    public class PoolTests : WorldTest
    {
        [Fact]
        public void EnemyPoolsSetUpOnDemandTimedReturnReturnAllAndDropAfterTwoGames()
        {
            CPoolManager pools = CSingleton<CZombieKiller>.Instance.poolManager;
            // Two enemy prefabs are set; after Init, Burned's holder is expected to contain two
            // instances.
            SetPoolPrefabs(pools.Enemies, BuildEnemyPrefab(EEnemyType.Burned, typeof(CEnemy), 2), BuildEnemyPrefab(EEnemyType.Surgery, typeof(CEnemySurgery), 1));
            BuildGameScene(0); // level 0 has only Burned
            // Init runs after the scene is built, so it sees that level 0 uses only Burned, and
            // Surgery is not pooled yet.
            pools.Init();
            int burned = (int)EEnemyType.Burned, surgery = (int)EEnemyType.Surgery;
            Assert.True(pools.Enemies.IsInPool(burned));
            Assert.False(pools.Enemies.IsInPool(surgery));
            Transform holder = pools.Enemies.GetPoolHolder(burned);
            Assert.Equal(2, holder.childCount);
            CEnemyBase pooled = holder.GetChild(0).GetComponent<CEnemyBase>();
            Assert.NotNull(pooled.movementController); // OnPoolInit initialised it

            CEnemiesPoolId one = pools.Enemies.TryGet<CEnemiesPoolId>(burned);
            Assert.True(one.gameObject.activeSelf);
            Assert.Same(one, one.GetComponent<CEnemyBase>().poolId); // OnGetFromPool
            CEnemiesPoolId other = pools.Enemies.TryGet<CEnemiesPoolId>(surgery); // not pooled for this level: pooled on demand
            Assert.True(pools.Enemies.IsInPool(surgery));
            Assert.Equal(EEnemyType.Surgery, other.GetComponent<CEnemyBase>().enemyType);

            // A 0.5 s timed return: the enemy is still active after five steps and inactive after
            // six more.
            pools.ReturnToPoolInTime(pools.Enemies, one.gameObject, 0.5f);
            Step(5);
            Assert.True(one.gameObject.activeSelf);
            Step(6);
            Assert.False(one.gameObject.activeSelf);
            Assert.False(Get<bool>(one.GetComponent<CEnemyBase>(), "isInit")); // OnReturnToPool

            pools.ReturnAllPooledComponents();
            Assert.False(other.gameObject.activeSelf);

            var levelTypes = new List<int> { burned };
            // Both calls pass a type list without Surgery. After the first, its pool still exists;
            // after the second, plus one Step, it is gone.
            pools.Enemies.InitComponents(levelTypes, true);
            Assert.True(pools.Enemies.IsInPool(surgery));
            pools.Enemies.InitComponents(levelTypes, true); // the second game without Surgery drops its pool
            Step(1);
            Assert.False(pools.Enemies.IsInPool(surgery));
            Assert.True(pools.Enemies.IsInPool(burned));
            // Unity's overloaded == reports a destroyed object as null, which shows the dropped
            // pool's instance was destroyed, not just deactivated.
            Assert.True(other == null);
            AssertNoExceptions();
        }
    }
}
