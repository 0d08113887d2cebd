/*
 * Unit tests drive several game components through the Play helpers, which reset the engine, load
 * scenes and advance time in frames. Each test starts from Reset or Menu, so objects, PlayerPrefs
 * and the helper-cleared statics begin empty. It then calls a component's methods and asserts the
 * state seen after Wait has moved time forward.
 */
using System.Collections;
using UnityEngine;
using Xunit;
using static Play;

public class PartsTests
{
    [Fact]
    public void GameConstantsSeedOnlyMissingKeysAndCountUp()
    {
        Reset();
        // Setting one key before constructing GameConstants checks that construction keeps a
        // stored value (5) while seeding absent keys with 0 and "NotDone".
        PlayerPrefs.SetInt("Daily_Chiefs_kills", 5);
        new GameConstants();
        Assert.Equal(new[] { 5, 0 }, new[] { GameConstants.getDailyChiefs(), GameConstants.getDailySoldiers() });
        Assert.Equal("NotDone", GameConstants.getDailyMission());

        // The setters add to the stored count rather than replace it: 5 + 2 gives 7, and 0 + 3
        // gives 3.
        GameConstants.setDailyChiefs(2);
        GameConstants.setDailyEnemy(3);
        Assert.Equal(new[] { 7, 3 }, new[] { GameConstants.getDailyChiefs(), GameConstants.getDailyEnemy() });
        GameConstants.setDailyMission("Done");
        GameConstants.resetDailyPrefs();
        Assert.Equal(new[] { 0, 0 }, new[] { GameConstants.getDailyChiefs(), GameConstants.getDailyEnemy() });
        Assert.Equal("NotDone", GameConstants.getDailyMission());
        // These take no argument and each raise their count by one, from 0 to 1 after the reset.
        GameConstants.setGameChiefs();
        GameConstants.setGameContracts();
        Assert.Equal(new[] { 1, 1 }, new[] { GameConstants.getGameChiefs(), GameConstants.getGameContracts() });
    }

    [Fact]
    public void SingletonIsMadeOnDemandOnAKeptHostAndRunsActionsAfterRoutines()
    {
        Menu();
        GameControllerSingleton made = GameControllerSingleton.Instance;
        Assert.Same(made, GameControllerSingleton.Instance);
        Assert.Equal("-SingletonManager", made.name);
        // The instance made in the menu must still be alive after a scene load.
        Load("GamePlay");
        Assert.True(made);

        // A component added later becomes the Instance, and once it is destroyed, Instance still
        // yields a live object.
        GameControllerSingleton placed = new GameObject("Placed").AddComponent<GameControllerSingleton>();
        Assert.Same(placed, GameControllerSingleton.Instance);
        UnityEngine.Object.Destroy(placed.gameObject);
        Wait(0.1f);
        Assert.True(GameControllerSingleton.Instance);

        bool done = false;
        // The action runs only after the coroutine ends: 0.5 s into a 1 s pause it has not run,
        // and at 1.1 s it has.
        made.ExecuteAfterCoroutine(Pause(1f), () => done = true);
        Wait(0.5f);
        Assert.False(done);
        Wait(0.6f);
        Assert.True(done);
    }

    static IEnumerator Pause(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    [Fact]
    public void CustomParticlesSimulateInRealTimeWhileTimeIsStopped()
    {
        Reset();
        GameObject go = new GameObject("Sparks");
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        go.AddComponent<ParticleSystemCustomized>();
        // With time stopped, particle time should still advance by about the 1 s waited; the range
        // allows for 1/30 s frames.
        Time.timeScale = 0f;
        Wait(1f);
        Assert.InRange(particles.time, 0.95f, 1.05f);
    }

    [Fact]
    public void TerroristMaterialDressesEveryRenderer()
    {
        Reset();
        terroristMaterial dress = new GameObject("Terrorist").AddComponent<terroristMaterial>();
        // One renderer sits on the host and one on an unrelated object, so every listed renderer
        // must change wherever it lives.
        dress.AllMat = new Renderer[] { dress.gameObject.AddComponent<SkinnedMeshRenderer>(), new GameObject("Cap").AddComponent<MeshRenderer>() };
        Material camo = new Material();
        dress.MaterialChange(camo);
        Assert.All(dress.AllMat, r => Assert.Same(camo, r.material));
    }

    [Fact]
    public void GameControlQuitsOnEscape()
    {
        Reset();
        new GameObject("Control").AddComponent<JalriTec.GameControl>();
        Wait(0.1f);
        Assert.False(Engine.QuitRequested);
        Engine.PressKey(KeyCode.Escape);
        Wait(0.1f);
        Assert.True(Engine.QuitRequested);
    }
}
