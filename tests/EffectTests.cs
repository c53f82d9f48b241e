/*
 * Checks the effect helpers that switch themselves off: pooled coins and sparks going back to
 * their pool, a self-destructing object, a looped effect stopped after its duration, and a skill
 * price greyed out while gems are short. Hand-built objects stay inactive until they are
 * configured, because World wakes components only when their object becomes active in the
 * hierarchy.
 */
using System.Linq;
using EZObjectPools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests
{
    [Fact]
    public void TimedDisablePutsTheFallenCoinsBackInThePool()
    {
        Game.Start(("I_jam", 100));
        Game.Tap("btn_skillUpgrade");
        Game.Tap("SkillCoinDrop/btn_upgrade");
        Game.Wait(1.3f);
        var pool = Game.Object("CoinPool").transform;
        Assert.Equal(30, pool.childCount);
        // At 1.3 s some coin is out. 2.5 s later, all 30 are inactive but still children of the
        // pool.
        Assert.Contains(Enumerable.Range(0, 30).Select(pool.GetChild), t => t.gameObject.activeSelf);

        Game.Wait(2.5f);
        Assert.Equal(30, pool.childCount);
        Assert.All(Enumerable.Range(0, 30).Select(pool.GetChild), t => Assert.False(t.gameObject.activeSelf));
    }

    [Fact]
    public void ParticleSystemDisableReturnsTheObjectOnceItsParticlesAreGone()
    {
        Game.Start();
        var template = new GameObject("Spark");
        template.SetActive(false);
        template.AddComponent<ParticleSystem>();
        template.AddComponent<ParticleSystemDisable>();
        var poolObject = new GameObject("SparkPool");
        poolObject.SetActive(false);
        var pool = poolObject.AddComponent<EZObjectPool>();
        pool.Template = template;
        pool.PoolSize = 1;
        // Activating the pool object runs its Awake and OnEnable only now, after Template and
        // PoolSize are set.
        poolObject.SetActive(true);

        Assert.True(pool.TryGetNextObject(Vector3.zero, Quaternion.identity, out var spark));
        // Detaching the spark lets the last check prove it was parented back to the pool when it
        // switched off.
        spark.transform.parent = null;
        spark.GetComponent<ParticleSystem>().Play();
        Game.Wait(0.5f);
        Assert.True(spark.activeSelf);
        Game.Wait(0.7f);
        Assert.False(spark.activeSelf);
        Assert.Same(poolObject.transform, spark.transform.parent);
    }

    [Fact]
    public void SelfDestructAndAutoStopEndTheirEffects()
    {
        Game.Start();
        var debris = new GameObject("Debris");
        debris.AddComponent<SelfDestruct>().selfdestruct_in = 1f;
        var effect = new GameObject("Smoke");
        effect.SetActive(false);
        effect.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 0.5f;
        var translate = effect.AddComponent<CFX_Demo_Translate>();
        var particles = effect.GetComponent<ParticleSystem>();
        // A 10 s duration shows that the stop comes from the 0.5 s effectDuration, not from the
        // particles running out.
        particles.duration = 10f;
        effect.SetActive(true);
        particles.Play();

        Game.Wait(0.6f);
        Assert.False(particles.IsAlive());
        Assert.False(translate.enabled);
        // These checks use Object's ==, so a destroyed object must read as null. It is still there
        // at 0.6 s and gone by 1.2 s, after its 1 s timer.
        Assert.True(debris != null);
        Game.Wait(0.6f);
        Assert.True(debris == null);
    }

    [Fact]
    public void SkillUIRefreshGreysThePriceWhileGemsAreShort()
    {
        Game.Start(("I_jam", 40));
        var refresh = SceneParts.Script<SkillUIRefresh>("SkillUIRefresh", null, false, s => s.i_jamPrice = 50);
        refresh.gameObject.SetActive(true);
        Assert.Equal("50", refresh.text_jamPrice.text);
        Assert.Equal(0.5f, refresh.text_info.color.a);

        // GiveJam sets the gems to 50 rather than adding, which is exactly the price, so an equal
        // amount counts as enough. Toggling the object re-runs OnEnable, because World.Disable
        // clears the flag that blocks a second call.
        Game.GiveJam(50);
        refresh.gameObject.SetActive(false);
        refresh.gameObject.SetActive(true);
        Assert.Equal(1f, refresh.text_info.color.a);
        Assert.True(refresh.btn_this.interactable);
    }
}
