/*
 * Plays the gameplay scene through the static Play helpers and checks what the player would see.
 * Each test starts the main menu or a level, calls controller methods or moves objects by hand,
 * then advances the simulated clock with Wait so coroutines, triggers and scene loads can run, and
 * finally reads UI text, PlayerPrefs and component state. Controllers are looked up again after
 * every load, because a reload creates new singleton instances. PlayerPrefs keeps its values
 * across loads within a test, and that is how level results reach the main menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GamePlayTests
{
    /// <summary>
    /// Read on every use, because replaying or reloading the level creates a new controller, as the
    /// pause test shows.
    /// </summary>
    static GamePlayController GP { get { return GamePlayController.Instance; } }

    static ShipEnemy Enemy(string name)
    {
        return Obj(name).GetComponent<ShipEnemy>();
    }

    /// <summary>
    /// Hit zones are direct children of the enemy, found by their names, such as Body or Head.
    /// </summary>
    static HitPoint Zone(string enemy, string part)
    {
        return Obj(enemy).transform.Find(part).GetComponent<HitPoint>();
    }

    /// <summary>
    /// Teleports the object, then waits a tenth of a second so that triggers and range checks can
    /// react to the new position before the caller asserts.
    /// </summary>
    static void Move(string name, float x, float y, float z)
    {
        Obj(name).transform.position = new Vector3(x, y, z);
        Wait(0.1f);
    }

    [Fact]
    public void ClockStartsWithTheGunChoiceAndTimeUpFailsTheMission()
    {
        Menu();
        Find<ButtonClickActions>().PlayButtonPressed();
        // The objective shows and the clock is set to the level's 135 s, but it does not run until
        // a gun is chosen.
        Wait(2f);
        Assert.Equal("Level 1: take out the marked targets and free the hostage.", Text("ObjectiveText"));
        Assert.True(GP.Musics.isPlaying);
        Assert.Equal(135f, GP.time);

        Find<GunSelectionScript>().SelectGun();
        Wait(1f);
        // One second after the gun is chosen, the timer reads two minutes thirteen seconds. The
        // minutes field is not zero-padded.
        Assert.Equal("00:2:13", Text("Timer"));

        // Marking the daily mission done first shows that a failed daily run puts it back to
        // NotDone.
        PlayerPrefs.SetString("GPSeries", "Daily");
        PlayerPrefs.SetString("Game_Daily_Mission", "Done");
        // With 1.5 s left, one more second of play is enough for the level to time out and fail.
        GP.time = 1.5f;
        Wait(1f);
        Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
        Assert.Equal("NotDone", GameConstants.getDailyMission());
        // The failure panel shows four seconds later, the main menu loads two seconds after that,
        // and a second later its GameUp screen carries the Game Over title.
        Wait(4f);
        Assert.Equal(new[] { "Game Over", "Level 1 failed. Regroup and try again." }, new[] { Text("MissionStatusTitle"), Text("MissionStatusMessage") });
        Wait(2f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Wait(1f);
        Assert.Equal("GameUp Menu", Find<GameUp>().name);
        Assert.Equal("Game Over", Text("GameOverTitle"));
    }

    [Fact]
    public void KillingTheLastTargetCompletesTheMissionAndOpensTheNextLevel()
    {
        Level();
        // Each body hit takes half of Enemy2's 100 health, so the second hit kills it. That leaves
        // 0 enemies, and the mission is marked complete at once.
        HitPoint body = Zone("Enemy2", "Body");
        body.ApplyDamage(false);
        body.ApplyDamage(false);
        Assert.Equal("0 Enemies left", Text("EnemiesLeft"));
        Assert.Equal(new[] { "true", "GameUp" }, new[] { PlayerPrefs.GetString("Level_Completed"), PlayerPrefs.GetString("GameStatus") });

        // Three stars, because the player is still at full health, which is above the 100 that
        // three stars need (see the stars test).
        Wait(6f);
        Assert.Equal("Mission Complete", Text("MissionStatusTitle"));
        Assert.Equal(3, GP.StarsActive.Count(s => s.activeSelf));
        Assert.Equal("Level 1 cleared. Good work, soldier.", Text("MissionStatusMessage"));
        Wait(4f);
        // Primary progress becomes 3, which opens level 2.
        Assert.Equal(3, PlayerPrefs.GetInt("GlasgowPrimary_LevelComp"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Wait(0.1f);
        Assert.Equal("Mission Complete", Text("GameUpTitle"));
    }

    /// <summary>
    /// Sets the series, the level being played and its progress counter, loads the level, fixes the
    /// player's health and completes the level at once. The twelve-second wait covers the whole
    /// results sequence and the return to the main menu, so the saved progress can be read
    /// afterwards.
    /// </summary>
    static void CompleteLevel(string series, int level, int levelComp, float health)
    {
        PlayerPrefs.SetString("GPSeries", series);
        PlayerPrefs.SetInt("Glasgow" + series + "_Level", level);
        PlayerPrefs.SetInt("Glasgow" + series + "_LevelComp", levelComp);
        Load("GamePlay");
        playercontroller.Instance.hitpoints = health;
        GP.LevelCompleted();
        Wait(12f);
    }

    [Fact]
    public void SeriesProgressFollowsEachSeriesRules()
    {
        Menu();
        // Finishing Support level 3 with progress 4 moves progress to 5 and earns one contract.
        CompleteLevel("Support", 3, 4, 100f);
        Assert.Equal(5, PlayerPrefs.GetInt("GlasgowSupport_LevelComp"));
        Assert.Equal(1, GameConstants.getGameContracts());
        // Past the end of Support the counter does not grow to 18 but restarts at 2. A second
        // contract is earned and level 2 is recorded as completed.
        CompleteLevel("Support", 16, 17, 100f);
        Assert.Equal(2, PlayerPrefs.GetInt("GlasgowSupport_LevelComp"));
        Assert.Equal(2, GameConstants.getGameContracts());
        Assert.Equal("true", PlayerPrefs.GetString("Level2_Completed"));

        // A daily win marks the daily mission done and starts a cooldown of 86400 s, which is one
        // day.
        CompleteLevel("Daily", 2, 3, 100f);
        Assert.Equal(4, PlayerPrefs.GetInt("GlasgowDaily_LevelComp"));
        Assert.Equal("Done", GameConstants.getDailyMission());
        Assert.Equal(86400f, PlayerPrefs.GetFloat("DailyMissionRemainingTime"));
        // Daily has 5 levels, so finishing level 5 with progress 6 also restarts the counter at 2.
        CompleteLevel("Daily", 5, 6, 100f);
        Assert.Equal(2, PlayerPrefs.GetInt("GlasgowDaily_LevelComp"));

        // Replaying Primary level 1 while progress is already 5 leaves progress at 5.
        CompleteLevel("Primary", 1, 5, 100f);
        Assert.Equal(5, PlayerPrefs.GetInt("GlasgowPrimary_LevelComp"));
    }

    [Fact]
    public void StarsCountTheHealthLeft()
    {
        Menu();
        // Health 101 gives three stars, exactly 100 gives two and 50 gives one. Three stars
        // therefore need more than 100.
        foreach (float[] step in new[] { new[] { 101f, 3f }, new[] { 100f, 2f }, new[] { 50f, 1f } })
        {
            Load("GamePlay");
            playercontroller.Instance.hitpoints = step[0];
            GP.LevelCompleted();
            Wait(4f);
            Assert.Equal((int)step[1], GP.StarsActive.Count(s => s.activeSelf));
        }
    }

    [Fact]
    public void PauseFreezesTheLevelAndItsMenuResumesReplaysOrLeaves()
    {
        Level();
        Wait(1f);
        // Pausing sets timeScale to 0, so a second of Wait leaves the timer text unchanged.
        GP.Hud("pause");
        string clock = Text("Timer");
        Wait(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(clock, Text("Timer"));
        Assert.Equal("PauseMenu", Find<PauseMenu>().name);

        // Resuming restores timeScale 1, restarts the clock and destroys the pause menu.
        Find<PauseMenu>().resume();
        Wait(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEqual(clock, Text("Timer"));
        Assert.Empty(Object.FindObjectsOfType<PauseMenu>());

        // Replay must reload the scene: afterwards the singleton is a new object, and the saved
        // Timer has grown by more than a second since resuming.
        GamePlayController before = GP;
        float spent = PlayerPrefs.GetFloat("Timer");
        GP.Hud("pause");
        Find<PauseMenu>().replay();
        Wait(0.1f);
        Assert.NotSame(before, GP);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.True(PlayerPrefs.GetFloat("Timer") > spent + 1f);

        // Leaving for the main menu resets GameStatus to NONE.
        GP.Hud("pause");
        Find<PauseMenu>().main();
        Wait(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("NONE", PlayerPrefs.GetString("GameStatus"));
    }

    [Fact]
    public void HudShowsEnemiesLeftHitsAndScoreAndSavesScoreAndBonus()
    {
        Level();

        GP.UpdateProgressText(3);
        Assert.Equal("3 Enemies left", Text("EnemiesLeft"));
        // The hit label shows at full alpha and fades to 0 within 2.2 s. The Graphic stub records
        // the alpha that a fade asks for.
        GP.getHitPoint("Head");
        Assert.Equal("Head Shot", Text("HitText"));
        Assert.Equal(1f, Obj("HitText").GetComponent<Text>().alpha);
        Wait(2.2f);
        Assert.Equal(0f, Obj("HitText").GetComponent<Text>().alpha);
        // getHitScore changes only the displayed score. The two later 50-point bonuses show 100,
        // not 170, and save score 100 and bonus 10 + 10 = 20.
        GP.getHitScore(70);
        Assert.Equal("70", Text("GameScore"));

        GP.addScoreBonus(50, 10);
        GP.addScoreBonus(50, 10);
        Assert.Equal("100", Text("GameScore"));
        Assert.Equal(new[] { 100, 20 }, new[] { PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus") });
        // addBonus adds to the saved bonus: 20 + 5 = 25.
        GP.addBonus(5);
        Assert.Equal(25, PlayerPrefs.GetInt("LevelBonus"));
    }

    [Fact]
    public void TwoBodyHitsKillAnEnemyWhichPaysDropsItsGunAndAlertsTheRest()
    {
        Level();
        ShipEnemy enemy = Enemy("Enemy2");
        // With a dead replacement set, death spawns its clone, named Remains(Clone).
        enemy.deadReplacement = new GameObject("Remains");
        // Kept before the kill because the enemy lets go of this gun when it dies.
        GameObject gun = enemy.GunObject;
        Assert.Contains(enemy.transform, Greyman.OffScreenIndicator.instance.targets);

        // The first body hit takes 50 of the enemy's 100 health and alerts it.
        Zone("Enemy2", "Body").ApplyDamage(false);
        Assert.Equal(50f, enemy.TotalHelath);
        Assert.True(enemy.Alerted);
        Zone("Enemy2", "Body").ApplyDamage(false);

        // Death pays 50 score and 10 bonus and alerts Enemy1 and Enemy3. It also unparents the gun
        // and gives it a Rigidbody, and removes the enemy from the off-screen indicator.
        Assert.True(enemy.Dead);
        Assert.NotNull(Obj("Remains(Clone)"));
        Assert.Equal(new[] { 50, 10 }, new[] { PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus") });
        Assert.True(Enemy("Enemy1").Alerted && Enemy("Enemy3").Alerted);
        Assert.Null(gun.transform.parent);
        Assert.NotNull(gun.GetComponent<Rigidbody>());
        Assert.DoesNotContain(enemy.transform, Greyman.OffScreenIndicator.instance.targets);
        Wait(1f);
        // A destroyed object tests false, so this checks that the enemy is gone a second after its
        // death.
        Assert.False(enemy);
    }

    [Fact]
    public void WalkerIdlesThenWalksToItsNextWaypoint()
    {
        Level();
        ShipEnemy walker = Enemy("Enemy2");
        UnityEngine.AI.NavMeshAgent agent = walker.GetComponent<UnityEngine.AI.NavMeshAgent>();

        // For the first second the walker idles at speed 0. After the second second it heads for
        // its first waypoint at (40, 0, 50) at walkSpeed, with a State_ID above 0.
        Wait(1f);
        Assert.Equal(0f, agent.speed);
        Wait(1f);
        Assert.Equal(new Vector3(40f, 0f, 50f), agent.destination);
        Assert.Equal(walker.walkSpeed, agent.speed);
        Assert.True(walker.GetComponent<Animator>().GetFloat("State_ID") > 0f);
        // Over six seconds the walker comes within 0.2 of the waypoint's z of 50 without passing
        // it. It then switches to the next waypoint, (40, 0, 40).
        float farthest = 0f;
        for (int i = 0; i < 60; i++)
        {
            Wait(0.1f);
            farthest = System.Math.Max(farthest, walker.transform.position.z);
        }
        Assert.InRange(farthest, 49.8f, 50f);
        Assert.Equal(new Vector3(40f, 0f, 40f), agent.destination);
    }

    [Fact]
    public void PlayerInRangeAlertsAnEnemyAndAnAlertedEnemySpreadsItToNearbyOnes()
    {
        Level();
        // Standing near Enemy2 alerts it, and its detector is then switched off, so Enemy3 moved
        // beside it stays calm.
        Move("Player", 40f, 0f, 32f);
        Assert.True(Enemy("Enemy2").Alerted);
        Assert.False(Enemy("Enemy2").Detector.activeSelf);
        Assert.False(Enemy("Enemy1").Alerted);
        // Only a detector spreads alerts, not the hit zones.
        Move("Enemy3", 35f, 0f, 42f);
        Assert.False(Enemy("Enemy3").Alerted);

        // Enemy1, alerted by a hit rather than by the player, does spread the alert: Enemy3 moved
        // near it becomes alerted.
        Zone("Enemy1", "Body").ApplyDamage(10f, false);
        Move("Enemy3", 15f, 0f, 40f);
        Assert.True(Enemy("Enemy3").Alerted);
    }

    [Fact]
    public void AlertedFollowerClosesInAndFiresUntilAWallBlocksItsAim()
    {
        Level();
        ShipEnemy enemy = Enemy("Enemy1");
        // CanAlert(true) alerts Enemy1 directly. Twelve seconds let it close to 4 to 5 m of the
        // player, keep the player as its destination and fire, which spends clip rounds and player
        // health.
        enemy.CanAlert(true);
        Wait(12f);

        Assert.InRange(Vector3.Distance(enemy.transform.position, Obj("Player").transform.position), 4f, 5f);
        Assert.True(playercontroller.Instance.hitpoints < 150f);
        Assert.True(enemy.clip < 30);
        Assert.Equal(Obj("Player").transform.position, enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().destination);

        // The building's collider is shrunk to a unit box and placed at (0, 0.7, 2) in the line of
        // fire. No damage lands over the next second, and the enemy does not fire with its muzzle
        // showing.
        Obj("Building").GetComponent<BoxCollider>().size = Vector3.one;
        Move("Building", 0f, 0.7f, 2f);
        float health = playercontroller.Instance.hitpoints;
        Wait(1f);
        Assert.Equal(health, playercontroller.Instance.hitpoints);
        Assert.False(enemy.canFire && enemy.Muzzle.activeSelf);
    }

    [Fact]
    public void BombOnlyZonesIgnoreWeaponDamageAndCalmedEnemiesStopDetecting()
    {
        Level();
        ShipEnemy enemy = Enemy("Enemy2");
        HitPoint head = Zone("Enemy2", "Head");
        // A bomb-only zone ignores the 60-point weapon hit, which leaves 100 health, but a bomb
        // hit kills.
        head.isBombDie = true;

        head.ApplyDamage(60f, false);
        Assert.Equal(100f, enemy.TotalHelath);
        head.ApplyDamage(true);
        Assert.True(enemy.Dead);

        ShipEnemy other = Enemy("Enemy3");
        // setNormalState clears the alert, switches off the detector's collider and sets the alert
        // behaviour to CHANGE_POSITIONS. The player coming close afterwards therefore alerts
        // nothing.
        other.setNormalState();
        Assert.False(other.Alerted);
        Assert.False(other.Detector.GetComponent<SphereCollider>().enabled);
        Assert.Equal(ShipEnemy.AlertBehaviour.CHANGE_POSITIONS, other.AlertMotions);
        Move("Player", -40f, 0f, 35f);
        Assert.False(other.Alerted);

        // A sentry placed with no waypoints still starts.
        ShipEnemy sentry = Enemy("Enemy1");
        sentry.Waypoints = new Transform[0];
        sentry.AudioManager = null;
        // The clone starts with no waypoints and no audio source assigned. Within a tenth of a
        // second it is using its own AudioSource.
        ShipEnemy post = Object.Instantiate(sentry.gameObject).GetComponent<ShipEnemy>();
        Wait(0.1f);
        Assert.Same(post.GetComponent<AudioSource>(), post.AudioManager);
    }

    [Fact]
    public void EnemyBulletsHurtThePlayerAndExplosivesAndNoHitPointsEndTheLevel()
    {
        Level();
        // The barrel sits two units ahead of the first shot's start point.
        GameObject barrel = new GameObject("Barrel");
        barrel.AddComponent<SphereCollider>();
        ExplosiveObject explosive = barrel.AddComponent<ExplosiveObject>();
        barrel.transform.position = new Vector3(10f, 1f, 5f);

        // One bullet leaves the barrel at 30 hit points. A bullet at the player takes 20 health,
        // leaving 130.
        Shoot(new Vector3(10f, 1f, 3f));
        Assert.Equal(30f, explosive.hitPoints);
        Shoot(new Vector3(0f, 0f, -2f));
        Assert.Equal(130f, playercontroller.Instance.hitpoints);

        // At 15 health, one more 20-point bullet leaves nothing, which fails the level.
        playercontroller.Instance.hitpoints = 15f;
        Shoot(new Vector3(0f, 0f, -2f));
        Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
        // Two more hits destroy the barrel.
        Shoot(new Vector3(10f, 1f, 3f));
        Shoot(new Vector3(10f, 1f, 3f));
        Assert.False(barrel);
    }

    /// <summary>
    /// Fires a bare enemy bullet of speed 10 from the given point and gives it half a second. Every
    /// call fails unless the bullet hit something and was switched off.
    /// </summary>
    static void Shoot(Vector3 from)
    {
        GameObject bullet = new GameObject("EnemyBullet");
        bullet.transform.position = from;
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<bulletNormal>().speed = 10f;
        Wait(0.5f);
        Assert.False(bullet.activeSelf);
    }

    [Fact]
    public void CiviliansAndHostagesActOutTheirTypeAndReactToHits()
    {
        Level();
        CharacterAnimationsController hostage = Obj("Hostage").GetComponent<CharacterAnimationsController>();
        CharacterAnimationsController talker = Obj("Talker").GetComponent<CharacterAnimationsController>();
        Assert.True(hostage.char_Animator.GetBool("hostage"));
        Assert.True(talker.char_Animator.GetBool("ManTalking_1"));
        Vector3 walkerStart = Obj("Walker").transform.position;
        Vector3 runnerStart = Obj("Runner").transform.position;
        // Within 8 s the walking and the running civilian have both left their start points.
        Wait(8f);
        Assert.NotEqual(walkerStart, Obj("Walker").transform.position);
        Assert.NotEqual(runnerStart, Obj("Runner").transform.position);

        // Each patrol leg of a walker starts only after its stay and pause, about 7 s.
        UnityEngine.AI.NavMeshAgent walker = Obj("Walker").GetComponent<UnityEngine.AI.NavMeshAgent>();
        Vector3 target = walker.destination;
        float since = 0f, shortest = float.MaxValue;
        // Forty seconds are watched in 0.1 s steps, recording the shortest gap between two
        // destination changes.
        for (int i = 0; i < 400; i++)
        {
            Wait(0.1f);
            since += 0.1f;
            if (walker.destination != target)
            {
                shortest = System.Math.Min(shortest, since);
                target = walker.destination;
                since = 0f;
            }
        }
        Assert.InRange(shortest, 7f, 40f);

        // A hit with a reaction switches a talking civilian to Run and stops the talk animation.
        // The next 30-point hit kills it and replaces it with a ragdoll whose RemoveBody is
        // enabled.
        talker.TakeDamage(10f, Vector3.forward, Vector3.zero, null, true, false);
        Wait(0.1f);
        Assert.Equal(CharacterAnimationsController.typeOfChar.Run, talker.type);
        Assert.False(talker.char_Animator.GetBool("ManTalking_1"));
        talker.TakeDamage(30f);
        Wait(0.1f);
        Assert.False(talker);
        Assert.True(Obj("Ragdoll(Clone)").GetComponent<RemoveBody>().enabled);

        // A following hostage takes the player's position as its destination and within a second
        // has moved past z = -20.
        hostage.SetFolllowThePlayer();
        Wait(1f);
        Assert.Equal(Obj("Player").transform.position, hostage.navMeshAgent.destination);
        Assert.True(hostage.transform.position.z > -20f);
        // Clapping replaces the tied-up pose.
        hostage.HostageClapping();
        Assert.True(hostage.char_Animator.GetBool("Clapping"));
        Assert.False(hostage.char_Animator.GetBool("hostage"));
    }

    [Fact]
    public void HitHostagesRunWithTheDrawnReactionAndDieWithoutARagdoll()
    {
        Level();
        CharacterAnimationsController hostage = Obj("Hostage").GetComponent<CharacterAnimationsController>();
        // The type is reset to TiedUp before each of the twelve hits, so every hit takes the
        // tied-up reaction path. More than one hit flag ends up set, so the drawn reactions
        // differ.
        for (int i = 0; i < 12; i++)
        {
            hostage.type = CharacterAnimationsController.typeOfChar.TiedUp;
            hostage.TakeDamage(0f, Vector3.forward, Vector3.zero, null, true, false);
        }
        Assert.Equal(CharacterAnimationsController.typeOfChar.Run, hostage.type);
        Assert.False(hostage.char_Animator.GetBool("hostage"));
        Assert.True(hostage.HittingStrings.Count(hostage.char_Animator.GetBool) > 1);

        // A hostage dies in place: the object stays, its collider and animator are switched off,
        // and no ragdoll replaces it.
        hostage.TakeDamage(40f);
        Wait(0.1f);
        Assert.True(hostage);
        Assert.False(hostage.GetComponent<CapsuleCollider>().enabled);
        Assert.False(hostage.char_Animator.enabled);

        // A Runner flees from its target a few seconds after the first hit.
        CharacterAnimationsController runner = Obj("Talker").GetComponent<CharacterAnimationsController>();
        runner.type = CharacterAnimationsController.typeOfChar.Runner;
        runner.Target = Obj("Player").transform;
        // Three and a half seconds after a hit, a Runner with multiplyBy 10 heads for (-110, 0,
        // 0), away from the player, and keeps its Runner type.
        runner.multiplyBy = 10f;
        runner.TakeDamage(10f, Vector3.forward, Vector3.zero, null, true, false);
        Wait(3.5f);
        Assert.Equal(CharacterAnimationsController.typeOfChar.Runner, runner.type);
        Assert.Equal(new Vector3(-110f, 0f, 0f), runner.navMeshAgent.destination);
    }

    [Fact]
    public void PickupsCountTasksAndTheLastTaskCompletesTheMission()
    {
        Level();
        CharacterAnimationsController hostage = Obj("Hostage").GetComponent<CharacterAnimationsController>();
        GameObject safe = Obj("Safe");
        Wait(3.5f);

        // Touching the safe plays its closing animation, hides its effect and switches off its box
        // collider.
        Move("Player", 10f, 0f, -10f);
        Assert.True(safe.GetComponent<Animator>().GetBool("safeClose"));
        Assert.False(safe.transform.Find("SafeEffect").gameObject.activeSelf);
        Assert.False(safe.GetComponent<BoxCollider>().enabled);
        // The ammo pickup sets spare ammo to 15, and the health pickup raises health to 250.
        Move("Player", -2f, 0f, -10f);
        Assert.Equal(15, Find<genericShooter>().spareAmmo);
        Move("Player", -6f, 0f, -10f);
        Assert.Equal(250f, playercontroller.Instance.hitpoints);
        // This pickup turns on the pointer and the Locator object.
        Move("Player", 6f, 0f, -10f);
        Assert.True(GP.pointer.activeSelf && Obj("Locator").activeSelf);
        // Once the player is near, the hostage follows. At the drop zone its target becomes
        // GirlDropPoint with stopping distance 0, so it walks right onto the point.
        Move("Player", -27f, 0f, -27f);
        Wait(0.5f);
        Assert.Equal(Obj("Player").transform.position, hostage.navMeshAgent.destination);
        GameObject dropPoint = Obj("GirlDropPoint");
        Move("Player", -30f, 0f, -30f);
        Assert.Same(dropPoint, hostage.PlayerObj);
        Assert.Equal(0f, hostage.navMeshAgent.stoppingDistance);
        Assert.Equal(dropPoint.transform.position, hostage.navMeshAgent.destination);
        // After the player moves on, the hostage claps and four tasks are counted. GameStatus is
        // still unset, so the mission is not over.
        Move("Player", 2f, 0f, -10f);
        Assert.True(hostage.char_Animator.GetBool("Clapping"));
        Assert.Equal(4, ah_CollectItem.taskCompleted);
        Assert.Null(PlayerPrefs.GetString("GameStatus", null));

        // Taking the File is the fifth and last task: the mission is marked GameUp and the file is
        // removed.
        Move("Player", -10f, 0f, -10f);
        Assert.Equal(5, ah_CollectItem.taskCompleted);
        Assert.Equal("GameUp", PlayerPrefs.GetString("GameStatus"));
        Assert.Null(Obj("File"));
    }

    [Fact]
    public void BystandersOnlyRemoveTheItemsTheyTouch()
    {
        Level();
        // The bystander's touch removes the File but counts no task.
        Move("Runner", -10f, 0f, -10f);
        Assert.Null(Obj("File"));
        Assert.Equal(0, ah_CollectItem.taskCompleted);
    }

    [Fact]
    public void DoorsOpenTheirWayForPlayersAndEnemies()
    {
        Level();
        Animator door = Obj("Door").GetComponent<Animator>();

        // The player on the near side opens the door inward only.
        Move("Player", 20f, 0f, 0.5f);
        Assert.True(door.GetBool("DoorIn"));
        Assert.False(door.GetBool("DoorOut"));

        // The player steps away first and the door is switched to DoorOut. An enemy in the doorway
        // then opens it outward only.
        Move("Player", 0f, 0f, 0f);
        Obj("Door").GetComponent<ah_Doors>().door = ah_Doors.Door.DoorOut;
        Move("Enemy3", 20f, 0f, 0f);
        Assert.True(door.GetBool("DoorOut"));
        Assert.False(door.GetBool("DoorIn"));
    }

    [Fact]
    public void BulletCameraFollowsTheShotToTheHeadThenHandsBackToTheMainCamera()
    {
        Level();
        ActionCamera cam = Find<ActionCamera>();
        // The slow-motion bullet spawns just ahead, the action camera replaces the main one, the
        // HUD canvas is hidden and time runs at the first step's scale.
        cam.ActionCamCalling();
        Wait(0.1f);

        GameObject bullet = Obj("SlowMotionBullet(Clone)");
        Assert.True(bullet.transform.position.z < 3f);
        Assert.True(cam.Camera.activeSelf);
        Assert.False(cam.MainCamera.GetComponent<Camera>().enabled);
        Assert.False(cam.CanvasObj.activeSelf);
        Assert.Equal(cam.actioncamsettings[0].SteptimeScale, Time.timeScale);

        // After 10 s the step counter reads 6, while timeScale is that of settings index 5. The
        // camera is at CamFoV, Enemy1 is dead and the bullet is switched off.
        Wait(10f);
        Assert.Equal(6, cam.CurrentStep);
        Assert.Equal(cam.actioncamsettings[5].SteptimeScale, Time.timeScale);
        Assert.Equal(cam.CamFoV, cam.Camera.GetComponent<Camera>().fieldOfView);
        Assert.True(Enemy("Enemy1").Dead);
        Assert.False(bullet.activeSelf);
        // Sixteen seconds later everything is handed back: canvas on, normal time, main camera on
        // and action camera off.
        Wait(16f);
        Assert.True(cam.CanvasObj.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(cam.MainCamera.GetComponent<Camera>().enabled);
        Assert.False(cam.Camera.activeSelf);
    }

    [Fact]
    public void SlowMotionBulletFliesSpinsDownAndHandsItsHitToTheSniper()
    {
        Level();
        SlomoSniperX sniper = Find<SlomoSniperX>();
        // At timeScale 0.2, setSpeed still gives velocity (0, 0, 20) along the forward Direction,
        // and within 0.2 s the spin has dropped below 10.
        Time.timeScale = 0.2f;
        SlomoBullet bullet = SlowBullet(new Vector3(0f, 1.1f, 30f));
        bullet.setSpeed(20f);
        Assert.Equal(new Vector3(0f, 0f, 20f), bullet.GetComponent<Rigidbody>().velocity);
        Wait(0.2f);
        Assert.True(bullet.Curr_rotationSpeed < 10f);

        // After 3 s the sniper's target is a zone named Body, normal time is restored and the
        // bullet is switched off.
        Wait(3f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Body", sniper.target.name);
        Assert.False(bullet.gameObject.activeSelf);

        // A bullet fired from high above hits nothing and destroys itself within 2.1 s.
        SlomoBullet stray = SlowBullet(new Vector3(0f, 20f, 0f));
        stray.setSpeed(5f);
        Wait(2.1f);
        Assert.False(stray);
    }

    /// <summary>
    /// Builds a slow-motion bullet by hand, with the Rigidbody, ConstantForce and collider it uses.
    /// The model is parented with worldPositionStays false so it sits at the bullet, and the
    /// scene's SlomoSniperX receives the hit.
    /// </summary>
    static SlomoBullet SlowBullet(Vector3 at)
    {
        GameObject go = new GameObject("SlomoBullet");
        go.transform.position = at;
        go.AddComponent<Rigidbody>();
        go.AddComponent<ConstantForce>();
        go.AddComponent<SphereCollider>().radius = 0.1f;
        SlomoBullet bullet = go.AddComponent<SlomoBullet>();
        bullet.Direction = Vector3.forward;
        bullet.BulletModel = new GameObject("Model").transform;
        bullet.BulletModel.SetParent(go.transform, false);
        bullet.CameraEffect = Find<SlomoSniperX>();
        return bullet;
    }

    [Fact]
    public void ArrowPointsAtTheCurrentWaypointAndLocatorAtItsTarget()
    {
        Level();
        ArrowController arrow = Find<ArrowController>();
        Transform model = arrow.ArrowObject.transform;
        Wait(0.1f);
        // The arrow starts out pointing at ArrowPoint1.
        Assert.Equal(Direction(model, "ArrowPoint1"), model.forward);

        // NextDirection(1) leaves it there, and NextDirection(0) moves it to ArrowPoint2.
        // SetNextTarget(1) then brings it back to ArrowPoint1.
        arrow.NextDirection(1);
        Wait(0.1f);
        Assert.Equal(Direction(model, "ArrowPoint1"), model.forward);
        arrow.NextDirection(0);
        Wait(0.1f);
        Assert.Equal(Direction(model, "ArrowPoint2"), model.forward);
        arrow.SetNextTarget(1);
        Wait(0.1f);
        Assert.Equal(Direction(model, "ArrowPoint1"), model.forward);
        // Calling with 1 and then 2 ends the path and hides the arrow.
        arrow.NextDirection(1);
        arrow.NextDirection(2);
        Assert.False(arrow.ArrowObject.activeSelf);

        TargetLocator locator = Find<TargetLocator>();
        // setTarget turns the locator to face the door.
        locator.setTarget(Obj("Door").transform, true);
        Wait(0.1f);
        Assert.Equal(Direction(locator.locator.transform, "Door"), locator.locator.transform.forward);
    }

    /// <summary>
    /// Unit vector from the given transform toward the named object, to compare with a forward
    /// axis.
    /// </summary>
    static Vector3 Direction(Transform from, string to)
    {
        return (Obj(to).transform.position - from.position).normalized;
    }
}
