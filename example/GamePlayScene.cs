/*
 * Builds the gameplay scene. A GamePlayController is wired to HUD labels and popups on one canvas.
 * The player carries a camera, a sniper rifle and a target locator. Helper methods add enemies
 * with waypoints and hit zones, civilians, and pickups tied to the hostage. A door, a wall, the
 * guide arrow and the slow-motion bullet camera follow, and Placeholders runs last so every object
 * created above gets its missing art filled in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "GamePlay" scene: HUD and popups, the player, three enemies (a sentry in front of the
/// player and two patrols), a tied-up hostage with a pickup of each kind, civilians far off, a
/// door, a wall, the navigation arrow and the slow-motion bullet camera.
/// </summary>
public static class GamePlayScene
{
    public static void Create()
    {
        // The canvas has no parent. Every HUD label and popup below hangs under it.
        GameObject canvas = Ui("Canvas", null);
        GameObject controller = Obj("GamePlayController");
        Add<AudioSource>(controller);
        GamePlayController gp = Add<GamePlayController>(controller);
        gp.CanvasObj = canvas;
        gp.Musics = Add<AudioSource>(Obj("LevelMusic"));
        gp.popupMusic = Add<AudioSource>(Obj("PopupMusic"));
        // The pause screen is built, then passed to Prefab. The controller keeps whatever Prefab
        // returns.
        gp.pauseMenu = Prefab(PauseScreen());
        gp.LoadingObj = Prefab(MainMenuScene.LoadingScreen());
        gp.GameTimerTxt = Label("Timer", canvas.transform);
        gp.scoreTxt = Label("GameScore", canvas.transform, "0");
        gp.progressTxt = Label("EnemiesLeft", canvas.transform);
        gp.hitText = Label("HitText", canvas.transform);
        gp.targetText = Label("TargetText", canvas.transform);
        gp.GrenateText = Label("Grenades", canvas.transform);
        gp.blacky = Picture("BlackFade", canvas.transform);
        // The pointer and the two popups start inactive, and their child labels are created inside
        // them.
        gp.pointer = Ui("GirlPointer", canvas.transform, false);
        gp.levelObejectivePopup = Ui("ObjectivePopup", canvas.transform, false);
        gp.missionObjectiveText = Label("ObjectiveText", gp.levelObejectivePopup.transform);
        gp.MissionStatusPopUp = Ui("MissionStatusPopup", canvas.transform, false);
        gp.LevelStatusText = Label("MissionStatusTitle", gp.MissionStatusPopUp.transform);
        gp.LevelStatusMsg = Label("MissionStatusMessage", gp.MissionStatusPopUp.transform);
        // Three inactive children, Star1 to Star3, under the mission status popup.
        gp.StarsActive = Enumerable.Range(1, 3).Select(i => Ui("Star" + i, gp.MissionStatusPopUp.transform, false)).ToArray();
        // Two clips, named MissionWon at index 0 and MissionLost at index 1.
        gp.LevelStatusAudios = new[] { new AudioClip { name = "MissionWon" }, new AudioClip { name = "MissionLost" } };
        // Ten strings, one per level, so index i holds the text for level i + 1. The next two
        // arrays follow the same layout.
        gp.missionObjectiveMsg = Enumerable.Range(1, 10).Select(i => "Level " + i + ": take out the marked targets and free the hostage.").ToArray();
        gp.MissionCompleteMsg = Enumerable.Range(1, 10).Select(i => "Level " + i + " cleared. Good work, soldier.").ToArray();
        gp.MissionFailedMsg = Enumerable.Range(1, 10).Select(i => "Level " + i + " failed. Regroup and try again.").ToArray();
        // The gun selection panel sits on the canvas, with its prompt label as a child.
        gp.ref_GunSelectionScript = Add<GunSelectionScript>(Ui("GunSelection", canvas.transform));
        Label("GunSelectionText", gp.ref_GunSelectionScript.transform, "Choose your gun");

        Add<uh_LevelManager>(Obj("LevelManager")).totalTasks = 5;
        Add<Greyman.OffScreenIndicator>(Obj("OffScreenIndicator"));

        GameObject player = Obj("Player");
        player.tag = "Player";
        Add<CapsuleCollider>(player);
        Add<playercontroller>(player);
        Add<genericShooter>(player);
        // The name "MainCamera" matters: BulletCamera looks this child up by name with Find.
        GameObject mainCamera = Obj("MainCamera", player.transform, 0f, 1.7f, 0f);
        Add<Camera>(mainCamera);
        GameObject sniper = Obj("Sniper", player.transform, 0.3f, 1.5f, 0.3f);
        bow rifle = Add<bow>(sniper);
        // The projectile position is parented to the player, not to the sniper object. It sits at
        // eye height, 0.8 units forward.
        rifle.projectilePos = Obj("ProjectilePos", player.transform, 0f, 1.7f, 0.8f).transform;
        // The bullet sound uses an AudioSource on the sniper object itself.
        Add<SlomoSniperX>(sniper).BulletSound = Add<AudioSource>(sniper);
        TargetLocator locator = Add<TargetLocator>(Obj("TargetLocator", player.transform));
        // The locator marker floats 2 units above and starts inactive. TargetLocator.setTarget
        // switches it on or off.
        locator.locator = Obj("Locator", locator.transform, 0f, 2f, 0f);
        locator.locator.SetActive(false);

        // Enemy1 is IDLE with a single waypoint at its own spot. Enemy2 and Enemy3 walk between
        // two points 10 units apart along z, at x = 40 and x = -40.
        Enemy("Enemy1", new Vector3(0f, 0f, 40f), ShipEnemy.Movement.IDLE, new Vector3(0f, 0f, 40f));
        Enemy("Enemy2", new Vector3(40f, 0f, 40f), ShipEnemy.Movement.WALKER, new Vector3(40f, 0f, 40f), new Vector3(40f, 0f, 50f));
        Enemy("Enemy3", new Vector3(-40f, 0f, 40f), ShipEnemy.Movement.WALKER, new Vector3(-40f, 0f, 40f), new Vector3(-40f, 0f, 50f));

        // The hostage is created first because each pickup below gets its controller.
        CharacterAnimationsController hostage = Person("Hostage", new Vector3(0f, 0f, -20f), CharacterAnimationsController.typeOfChar.TiedUp, "Untagged");
        // The drop point is itself an item, with no drop point of its own and GirlEndPoint set. It
        // must exist before the other items, which all receive its transform.
        Transform dropPoint = Item("GirlDropPoint", -30f, -30f, ItemType.Girl, hostage, null).transform;
        dropPoint.GetComponent<ah_CollectItem>().GirlEndPoint = true;
        // Only the safe gets an Animator and an effect child.
        ah_CollectItem safe = Item("Safe", 10f, -10f, ItemType.Safe, hostage, dropPoint);
        safe.animator = Add<Animator>(safe.gameObject);
        safe.SafeEffect = Obj("SafeEffect", safe.transform);
        // The remaining pickups stand in a row at z = -10, 4 units apart, from x = 6 down to x =
        // -10.
        Item("Girl", 6f, -10f, ItemType.Girl, hostage, dropPoint);
        Item("HostageRope", 2f, -10f, ItemType.Hostage, hostage, dropPoint);
        Item("Ammo", -2f, -10f, ItemType.Ammo, hostage, dropPoint);
        Item("Health", -6f, -10f, ItemType.Health, hostage, dropPoint);
        Item("File", -10f, -10f, ItemType.File, hostage, dropPoint);

        // The civilians are placed at x = -100, far from the player and the enemies.
        CharacterAnimationsController talker = Person("Talker", new Vector3(-100f, 0f, 0f), CharacterAnimationsController.typeOfChar.Talking, "NormalPeople");
        GameObject ragdoll = Obj("Ragdoll");
        // The RemoveBody script on the ragdoll template starts disabled.
        Add<RemoveBody>(ragdoll).enabled = false;
        Add<Rigidbody>(Obj("Spine", ragdoll.transform, 0f, 1f, 0f));
        // Only the talker gets a dead replacement, the prefab made from the ragdoll.
        talker.deadReplacement = Prefab(ragdoll);
        Person("Walker", new Vector3(-100f, 0f, 30f), CharacterAnimationsController.typeOfChar.WalkingPeople, "NormalPeople");
        Person("Runner", new Vector3(-100f, 0f, -30f), CharacterAnimationsController.typeOfChar.Run, "NormalPeople");

        GameObject door = Obj("Door", null, 20f, 0f, 0f);
        ah_Doors doors = Add<ah_Doors>(door);
        doors.Anim = Add<Animator>(door);
        // The door's collider is a trigger. The wall's 4-unit box below is solid and tagged
        // "Building".
        Add<BoxCollider>(door).isTrigger = true;
        GameObject wall = Obj("Building", null, 60f, 0f, 0f);
        wall.tag = "Building";
        Add<BoxCollider>(wall).size = new Vector3(4f, 4f, 4f);

        ArrowController arrow = Add<ArrowController>(Obj("Arrow"));
        // The arrow model rides with the player, 2.2 units up and 1 unit ahead.
        arrow.ArrowObject = Obj("ArrowModel", player.transform, 0f, 2.2f, 1f);
        arrow.totalArrowDirection = new[] { Obj("ArrowPoint1", null, 0f, 0f, 20f), Obj("ArrowPoint2", null, 20f, 0f, 20f), Obj("ArrowPoint3", null, 20f, 0f, 40f) };
        arrow.isDisableArrowObject = true;
        // This array has one entry for each of the three arrow points above.
        arrow.DisableIndex = new[] { 0, 0, 1 };

        // The bullet camera is built before Placeholders so its objects also get placeholder art.
        BulletCamera(canvas, player, rifle);
        Placeholders();
    }

    static GameObject PauseScreen()
    {
        GameObject root = Ui("PauseMenu", null);
        Add<PauseMenu>(root);
        Label("PauseTitle", root.transform, "Paused");
        return root;
    }

    static void Enemy(string name, Vector3 at, ShipEnemy.Movement movement, params Vector3[] route)
    {
        // The enemy root is tagged "Enemy" and carries its own collider, NavMeshAgent, Animator
        // and AudioSource.
        GameObject root = Obj(name, null, at.x, at.y, at.z);
        root.tag = "Enemy";
        Add<CapsuleCollider>(root);
        Add<NavMeshAgent>(root);
        Add<Animator>(root);
        ShipEnemy enemy = Add<ShipEnemy>(root);
        enemy.AudioManager = Add<AudioSource>(root);
        enemy.BasicBehavior = movement;
        enemy.DetectorRange = 10f;
        enemy.runSpeed = 4f;
        // Each route point becomes an unparented waypoint named after the enemy. For example,
        // Enemy2 gets Enemy2Waypoint1 at (40, 0, 40) and Enemy2Waypoint2 at (40, 0, 50). Being
        // unparented, they stay put while the enemy moves.
        enemy.Waypoints = route.Select((p, i) => Obj(name + "Waypoint" + (i + 1), null, p.x, p.y, p.z).transform).ToArray();
        // The detector is a trigger sphere tagged "NPC" with a kinematic Rigidbody. Its HitPoint
        // points back to the enemy but gets no Damage value here.
        enemy.Detector = Obj("Detector", root.transform, 0f, 1f, 0f);
        enemy.Detector.tag = "NPC";
        Add<SphereCollider>(enemy.Detector).isTrigger = true;
        Add<Rigidbody>(enemy.Detector).isKinematic = true;
        Add<HitPoint>(enemy.Detector)._Parent = enemy;
        // The head zone is higher, smaller and worth twice the damage of the body zone: 1.7 m,
        // radius 0.25, damage 100, against 1.1 m, radius 0.4, damage 50.
        Zone(enemy, "Head", 1.7f, 0.25f, 100f);
        Zone(enemy, "Body", 1.1f, 0.4f, 50f);
        // The muzzle and the raycast point share the same offset.
        enemy.Muzzle = Obj("Muzzle", root.transform, 0f, 1.4f, 0.9f);
        enemy.pointRayCast = Obj("RayPoint", root.transform, 0f, 1.4f, 0.9f);
        enemy.GunObject = Obj("Gun", root.transform, 0.3f, 1.3f, 0.5f);
        enemy.bodyMeshes = new[] { Add<SkinnedMeshRenderer>(Obj("Mesh", root.transform)) };
    }

    static void Zone(ShipEnemy enemy, string part, float height, float radius, float damage)
    {
        // The zone's tag is the part name, so hits can tell "Head" from "Body".
        GameObject zone = Obj(part, enemy.transform, 0f, height, 0f);
        zone.tag = part;
        Add<SphereCollider>(zone).radius = radius;
        // A kinematic Rigidbody lets the collider follow the enemy without physics moving it.
        Add<Rigidbody>(zone).isKinematic = true;
        HitPoint hit = Add<HitPoint>(zone);
        hit._Parent = enemy;
        hit.Damage = damage;
    }

    static CharacterAnimationsController Person(string name, Vector3 at, CharacterAnimationsController.typeOfChar type, string tag)
    {
        GameObject root = Obj(name, null, at.x, at.y, at.z);
        // The tag comes from the caller: the hostage is "Untagged", the civilians "NormalPeople".
        root.tag = tag;
        Add<CapsuleCollider>(root);
        CharacterAnimationsController person = Add<CharacterAnimationsController>(root);
        person.navMeshAgent = Add<NavMeshAgent>(root);
        person.char_Animator = Add<Animator>(root);
        person.type = type;
        return person;
    }

    static ah_CollectItem Item(string name, float x, float z, ItemType type, CharacterAnimationsController hostage, Transform dropPoint)
    {
        // Items always stand at y = 0 with a trigger box, so the player walks into them.
        GameObject root = Obj(name, null, x, 0f, z);
        Add<BoxCollider>(root).isTrigger = true;
        ah_CollectItem item = Add<ah_CollectItem>(root);
        item.CurrentItem = type;
        // Every item gets the same hostage controller and drop point. Each item has its own
        // AudioSource.
        item.ref_CACtrl = hostage;
        item.girlDropPoint = dropPoint;
        item.audioSource = Add<AudioSource>(root);
        return item;
    }

    static void BulletCamera(GameObject canvas, GameObject player, bow rifle)
    {
        ActionCamera cam = Add<ActionCamera>(Obj("ActionCamera"));
        cam.refBow = rifle;
        cam.CanvasObj = canvas;
        // This relies on the camera child named "MainCamera" created in Create.
        cam.MainCamera = player.transform.Find("MainCamera").gameObject;
        cam.Camera = Obj("ActionCam", cam.transform);
        Add<Camera>(cam.Camera);
        // The action camera, snow, action gun and dummy gun all start inactive.
        cam.Camera.SetActive(false);
        // The start transform is a child of the player, 1 unit right, 2 up and 1 back.
        cam.cameraInstTransform = Obj("ActionCamStart", player.transform, 1f, 2f, -1f).transform;
        cam.snowParticle = Obj("Snow", cam.transform);
        cam.snowParticle.SetActive(false);
        cam.ActionGun = Obj("ActionGun", cam.transform);
        cam.ActionGun.SetActive(false);
        cam.mainGun = rifle.gameObject;
        cam.dummyGun = Obj("DummyGun", player.transform, 0.3f, 1.5f, 0.3f);
        cam.dummyGun.SetActive(false);
        cam.ActionCamAudioSource = Add<AudioSource>(cam.gameObject);
        cam.ActionCamAudioSource2 = Add<AudioSource>(cam.Camera);
        cam.lastStepDistanceMini = 5f;
        cam.lastStepDistanceMaxi = 5f;
        cam.LastCamPosition = new Vector3(0f, 1f, -2f);
        // Six steps, i = 0 to 5. The step distance goes 10, 20 … 60 and the time scale falls from
        // 0.5 to 0.1. The field of view goes 60 down to 35, the camera z goes -1.5 up to -0.5 and
        // the bullet scale grows 0.15 to 0.40. Bullet speed is 30 except the last step, which uses
        // 10.
        cam.actioncamsettings = Enumerable.Range(0, 6).Select(i => new ActionCamera.ActionCamSettings
        {
            Stepdistance = 10f * (i + 1),
            SteptimeScale = 0.5f - 0.08f * i,
            FieldOfView = 60 - 5 * i,
            StepCamDistance = new Vector3(0.5f, 0.3f, -1.5f + 0.2f * i),
            StepBulletScale = Vector3.one * (0.15f + 0.05f * i),
            BulletSpeed = i < 5 ? 30f : 10f
        }).ToArray();

        GameObject bullet = Obj("SlowMotionBullet");
        Add<BulletTravel>(bullet);
        // The bullet's tip is a small trigger sphere of radius 0.1, added before the bullet
        // becomes a prefab.
        SphereCollider tip = Add<SphereCollider>(bullet);
        tip.isTrigger = true;
        tip.radius = 0.1f;
        cam.Bullet = Prefab(bullet);
        cam.BulletParticles = Prefab(Obj("BulletParticles"));
        // The ParticleSystem is added to the object Prefab returned.
        Add<ParticleSystem>(cam.BulletParticles);
    }
}
