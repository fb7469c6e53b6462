// The start program: builds the game's play scene in code with the game's own scripts, plays it on
// the engine stand-in for the given seconds (30 by default) and prints one line a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part for the play scene: lays out what the scene holds (floor, road, rider,
/// cameras, the game's singletons, the populates with their prefabs, the cash counter and the
/// power buttons), then runs frames and reports the game once a second.
/// </summary>
public static class Program
{
    #region Fields
    private const float DefaultSeconds = 30.0f;
    private const int FramesPerSecond = 50;
    /// <summary>
    /// Units a second along the road.
    /// </summary>
    private const float RidingSpeed = 20.0f;
    /// <summary>
    /// The knots of one road piece, local to it: about 450 units along +z with a gentle bend.
    /// </summary>
    private static readonly Vector3[] m_roadKnots = { new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 150.0f), new Vector3(8.0f, 0.0f, 300.0f), new Vector3(25.0f, 0.0f, 450.0f) };
    private static Transform m_prefabs;
    private static GameManager m_gameManager;
    private static GameSettings m_gameSettings;
    private static Cash m_cash;
    private static JabTime m_jabTime;
    private static DistanceCounter m_distanceCounter;
    private static ShotgunArm m_shotgunArm;
    #endregion

    public static int Main(string[] _Args)
    {
        float seconds = _Args.Length > 0 ? float.Parse(_Args[0], CultureInfo.InvariantCulture) : DefaultSeconds;
        EngineHost.Reset(1);
        // Saved values go to a file under the temp folder, cleared first, so every run starts as a
        // fresh install: every tutorial is still to be shown and no cash is saved.
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "ZombieBikeExample", "playerprefs.json");
        EngineHost.ClearPrefs();

        LoadAds();
        BuildScene();
        Play(seconds);

        foreach (Exception error in EngineHost.Errors)
        {
            Console.WriteLine("Script error: " + error.GetType().Name + ": " + error.Message);
        }
        return EngineHost.Errors.Count == 0 ? 0 : 1;
    }

    #region Loop
    /// <summary>
    /// Runs _Seconds of frames, adding up the player's travel, and prints a line each second.
    /// </summary>
    static void Play(float _Seconds)
    {
        int frames = (int)Math.Round(_Seconds * FramesPerSecond);
        float distance = 0.0f;
        for (int frame = 1; frame <= frames; frame++)
        {
            EngineHost.Frame();
            distance += m_distanceCounter.DistanceTravelledLastFixedUpdate;
            if (frame % FramesPerSecond == 0 || frame == frames)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "{0,5:0.0}s  distance {1,6:0.0}  props {2}  cash {3} saved {4}  killed {5}  ammo {6}  banner {9}  {7}{8}",
                    frame / (float)FramesPerSecond, distance, PropsAlive(), m_cash.TotalCashInGame,
                    m_gameSettings.TotalSavedCash, m_gameSettings.NumZombiesKilled, m_shotgunArm.Ammo,
                    m_gameManager.State, m_jabTime.IsPaused ? " paused" : string.Empty,
                    AdMobAndroid.HasBanner && !AdMobAndroid.BannerHidden ? "on" : "off"));
            }
        }
    }

    /// <summary>
    /// The live road props counted by type, e.g. "CarWreckage 1, Zombie 12".
    /// </summary>
    static string PropsAlive()
    {
        SortedDictionary<string, int> counts = new SortedDictionary<string, int>(StringComparer.Ordinal);
        foreach (GameObject gameObject in EngineHost.Objects)
        {
            if (!gameObject.activeInHierarchy)
            {
                continue;
            }
            foreach (RoadProp prop in gameObject.GetComponents<RoadProp>())
            {
                string type = prop.GetType().Name;
                counts[type] = counts.TryGetValue(type, out int count) ? count + 1 : 1;
            }
        }
        List<string> parts = counts.Select(_Entry => _Entry.Key + " " + _Entry.Value).ToList();
        return parts.Count > 0 ? string.Join(", ", parts) : "none";
    }
    #endregion

    #region Scene
    /// <summary>
    /// The ad manager starts before the play scene, as the game's loading screen: for a second of
    /// frames at real pace it asks the stats server for its banner timings (reached through the
    /// http_proxy setting) and shows the square ad while no game exists.
    /// </summary>
    static void LoadAds()
    {
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<JabAdManager>();
        ads.AddComponent<JabAdMobFullScreen>();
        ads.AddComponent<SZAdManager>();
        for (int frame = 0; frame < FramesPerSecond; frame++)
        {
            EngineHost.Frame();
            System.Threading.Thread.Sleep(20);
        }
    }

    /// <summary>
    /// The scene in the order its scripts run: road and rider first, so the distance counter starts
    /// from where the rider stands on the road, and it and the populates see each frame's move.
    /// </summary>
    static void BuildScene()
    {
        // Prefabs sit under one inactive object: they never run, are never found as singletons,
        // and Instantiate gives live copies.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        m_prefabs = prefabs.transform;

        GameObject floor = new GameObject("Floor");
        floor.layer = LayerMask.NameToLayer("RunningFloor");
        floor.transform.position = new Vector3(0.0f, -5.0f, 600.0f);
        floor.transform.localScale = new Vector3(3000.0f, 10.0f, 3000.0f);
        floor.AddComponent<BoxCollider>();

        PathConnecter connecter = BuildRoad();
        Player player = BuildPlayer(connecter);
        BuildGameSystems();
        BuildHud();
        BuildPopulates(player);
    }

    /// <summary>
    /// Three road pieces, each joined onto the end of the one before by its ConnectPath.
    /// </summary>
    static PathConnecter BuildRoad()
    {
        GameObject road = new GameObject("Road");
        PathConnecter connecter = road.AddComponent<PathConnecter>();
        connecter.Paths = new ConnectPath[3];
        MegaShape previous = null;
        for (int index = 0; index < connecter.Paths.Length; index++)
        {
            GameObject piece = NewObject("RoadPiece" + (index + 1), road.transform, Vector3.zero);
            MegaShape shape = piece.AddComponent<MegaShape>();
            AddKnots(shape.NewSpline(), m_roadKnots);
            ConnectPath path = piece.AddComponent<ConnectPath>();
            path.PreviousPath = previous;
            connecter.Paths[index] = path;
            previous = shape;
        }
        return connecter;
    }

    /// <summary>
    /// Knots through _Points with their handles along the curve, a third of the way to the
    /// neighbouring knots.
    /// </summary>
    static void AddKnots(MegaSpline _Spline, Vector3[] _Points)
    {
        for (int index = 0; index < _Points.Length; index++)
        {
            Vector3 before = _Points[Math.Max(index - 1, 0)];
            Vector3 after = _Points[Math.Min(index + 1, _Points.Length - 1)];
            Vector3 tangent = (after - before).normalized;
            MegaKnot knot = new MegaKnot();
            knot.p = _Points[index];
            knot.invec = knot.p - tangent * ((knot.p - before).magnitude / 3.0f);
            knot.outvec = knot.p + tangent * ((after - knot.p).magnitude / 3.0f);
            _Spline.knots.Add(knot);
        }
    }

    /// <summary>
    /// The rider's rig: the root rides the road, the rider with bike and shotgun arm on it, and
    /// the game camera behind with the aim-marker camera and the cash anchor.
    /// </summary>
    static Player BuildPlayer(PathConnecter _Connecter)
    {
        int playerLayer = LayerMask.NameToLayer("Player");
        GameObject root = new GameObject("PlayerRoot");
        root.AddComponent<PlayerRoot>();
        PathOrbiter orbit = root.AddComponent<PathOrbiter>();
        orbit.Path = _Connecter.Paths[0];
        orbit.Connecter = _Connecter;
        orbit.Speed = RidingSpeed;

        GameObject rider = NewObject("Player", root.transform, Vector3.zero);
        rider.layer = playerLayer;
        rider.AddComponent<BoxCollider>();
        Player player = rider.AddComponent<Player>();
        player.Orbit = orbit;
        // The bike model faces backwards, as the aim cone and the practice zombie expect;
        // BikeForward, turned back again, points along the road.
        player.Bike = NewObject("Bike", rider.transform, Vector3.zero);
        player.Bike.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        player.Bike.layer = playerLayer;
        player.Bike.AddComponent<BoxCollider>();
        player.BikeForward = NewObject("BikeForward", player.Bike.transform, Vector3.back).transform;
        player.BikeForward.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        m_shotgunArm = NewObject("ShotgunArm", rider.transform, new Vector3(0.5f, 1.2f, 0.0f)).AddComponent<ShotgunArm>();

        GameObject gameCam = NewObject("GameCam", root.transform, new Vector3(0.0f, 4.0f, -9.0f));
        gameCam.transform.localRotation = Quaternion.Euler(12.0f, 0.0f, 0.0f);
        gameCam.tag = "MainCamera";
        gameCam.AddComponent<Camera>();
        gameCam.AddComponent<GameCam>();

        GameObject aimCam = NewObject("ShotgunTargetCam", gameCam.transform, Vector3.zero);
        aimCam.AddComponent<Camera>();
        GameObject marker = NewPrefab("ShotgunTarget");
        marker.AddComponent<MeshRenderer>();
        aimCam.AddComponent<ShotgunTargetManager>().Target = marker.AddComponent<ShotgunTarget>();

        NewObject("CashWadPlaceHolder", gameCam.transform, Vector3.zero).AddComponent<CashWadPlaceHolder>();
        return player;
    }

    /// <summary>
    /// The singletons the scripts reach for, on one object, with the tutorials' prefabs and the
    /// pause camera.
    /// </summary>
    static void BuildGameSystems()
    {
        GameObject systems = new GameObject("GameSystems");
        m_gameManager = systems.AddComponent<GameManager>();
        m_gameManager.TargetPopulate = new GameObject("TargetPopulate").transform;
        // The title's start has been pressed: this scene is being played.
        m_gameManager.State = GameManager.GameState.Playing;
        m_gameSettings = systems.AddComponent<GameSettings>();
        m_cash = systems.AddComponent<Cash>();
        m_jabTime = systems.AddComponent<JabTime>();
        systems.AddComponent<JabInput>();
        m_distanceCounter = systems.AddComponent<DistanceCounter>();
        systems.AddComponent<PushToFloor>();
        systems.AddComponent<PathIterativeBlocks>();
        systems.AddComponent<RivalHitTargets>();
        systems.AddComponent<TutorialManager>().RivalKick = NewPrefab("RivalKickTutorial").AddComponent<RivalKickTutorial>();

        GameObject pauseCam = new GameObject("PauseCam");
        pauseCam.AddComponent<Camera>().enabled = false;
        pauseCam.AddComponent<PauseCam>();
    }

    /// <summary>
    /// The HUD camera with the cash counter and the power buttons seen through it.
    /// </summary>
    static void BuildHud()
    {
        GameObject hud = new GameObject("HudCam");
        hud.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
        Camera hudCamera = hud.AddComponent<Camera>();
        CashWadCam cashWadCam = hud.AddComponent<CashWadCam>();
        cashWadCam.CashWad = NewObject("CashWadIcon", hud.transform, new Vector3(-3.0f, 2.0f, 7.0f)).transform;
        cashWadCam.CashText = NewObject("CashText", hud.transform, new Vector3(-2.0f, 2.0f, 7.0f)).AddComponent<tk2dTextMesh>();
        cashWadCam.CashText.text = "$0";
        cashWadCam.CashText.Commit();

        PowerButtonManager buttons = NewObject("PowerButtons", hud.transform, Vector3.zero).AddComponent<PowerButtonManager>();
        buttons.Kick = NewButton("KickButton", buttons.transform, new Vector3(3.0f, -1.5f, 7.0f), hudCamera);
        buttons.ShotGunFire = NewButton("ShotGunFireButton", buttons.transform, new Vector3(-3.0f, -1.5f, 7.0f), hudCamera);
    }

    static JabUIObj NewButton(string _Name, Transform _Parent, Vector3 _LocalPosition, Camera _Camera)
    {
        GameObject button = NewObject(_Name, _Parent, _LocalPosition);
        button.AddComponent<BoxCollider>();
        JabUIObj uiObj = button.AddComponent<JabUIObj>();
        uiObj.ObjectCamera = _Camera;
        return uiObj;
    }
    #endregion

    #region Populates
    /// <summary>
    /// Zombies, road wreckage, billboards and the track (crates and the rival), with the regulator
    /// that tightens their spacing as the ride goes on.
    /// </summary>
    static void BuildPopulates(Player _Player)
    {
        ZombieStraightLinePopulate zombies = NewPopulate<ZombieStraightLinePopulate>("ZombiePopulate", _Player);
        zombies.ZombieNormal = BuildZombiePrefab();

        EnemyPopulate wreckage = NewPopulate<EnemyPopulate>("RoadWreckagePopulate", _Player);
        wreckage.Props = new RoadProp[] { NewPrefab("CarWreckage").AddComponent<CarWreckage>() };

        GameObject billboard = NewPrefab("Billboard");
        NewObject("AdComponent", billboard.transform, new Vector3(0.0f, 6.0f, 0.0f));
        EnemyPopulate billboards = NewPopulate<EnemyPopulate>("BillboardPopulate", _Player);
        billboards.Props = new RoadProp[] { billboard.AddComponent<Billboard>() };

        TrackPopulate track = NewPopulate<TrackPopulate>("TrackPopulate", _Player);
        track.Props = new RoadProp[] { NewItemCrate("ShotgunCrate", ItemCrate.GoodyType.ShotGun), NewItemCrate("InvincibilityCrate", ItemCrate.GoodyType.Invincibility) };
        track.Rival = NewPrefab("RivalBike");
        track.Rival.AddComponent<RivalBike>();

        PopulateRegulator regulator = new GameObject("PopulateRegulator").AddComponent<PopulateRegulator>();
        regulator.ZombiePopulate = zombies;
        regulator.RoadWreckagePopulate = wreckage;
        regulator.BillboardPopulate = billboards;
    }

    /// <summary>
    /// A populate with its own orbiter to measure ahead along the road.
    /// </summary>
    static T NewPopulate<T>(string _Name, Player _Player) where T : EnemyPopulate
    {
        GameObject holder = new GameObject(_Name);
        holder.AddComponent<PathOrbiter>().Connecter = _Player.Orbit.Connecter;
        T populate = holder.AddComponent<T>();
        populate.PlayerOrbiter = _Player.Orbit;
        populate.PopulateTarget = m_gameManager.TargetPopulate;
        return populate;
    }

    static ItemCrate NewItemCrate(string _Name, ItemCrate.GoodyType _Goody)
    {
        GameObject crate = NewPrefab(_Name);
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<MeshRenderer>();
        crate.AddComponent<AudioSource>().clip = new AudioClip(_Name + "Pickup", 1.0f);
        ItemCrate itemCrate = crate.AddComponent<ItemCrate>();
        itemCrate.Goody = _Goody;
        itemCrate.AutoRotate = true;
        return itemCrate;
    }

    /// <summary>
    /// The zombie with its male and female models, gibs, blood and the cash it drops.
    /// </summary>
    static Zombie BuildZombiePrefab()
    {
        GameObject blood = NewPrefab("Blood");
        GameObject cashWad = NewPrefab("CashWad");
        cashWad.AddComponent<AudioSource>();
        CashWad wad = cashWad.AddComponent<CashWad>();
        wad.OnGrabSFX = new AudioClip("CashGrab", 0.5f);

        GameObject zombieObject = NewPrefab("Zombie");
        zombieObject.AddComponent<Rigidbody>();
        zombieObject.AddComponent<BoxCollider>();
        zombieObject.AddComponent<AudioSource>();
        Zombie zombie = zombieObject.AddComponent<Zombie>();
        zombie.Hit = new AudioClip("ZombieHit", 0.5f);
        zombie.MaleZombieModels = new GameObject[] { NewZombieModel("MaleZombie") };
        zombie.FemaleZombieModels = new GameObject[] { NewZombieModel("FemaleZombie") };
        zombie.MaleZombieHead = NewGib("MaleZombieHead", blood);
        zombie.FemaleZombieHead = NewGib("FemaleZombieHead", blood);
        zombie.MaleZombieTorso = NewGib("MaleZombieTorso", blood);
        zombie.FemaleZombieTorso = NewGib("FemaleZombieTorso", blood);
        zombie.ZombieArm = NewGib("ZombieArmGib", blood);
        zombie.Blood = blood;
        zombie.Cash = wad;
        return zombie;
    }

    static GameObject NewZombieModel(string _Name)
    {
        GameObject model = NewPrefab(_Name);
        Animation animation = model.AddComponent<Animation>();
        animation.AddClip("idle1", 2.0f);
        animation.AddClip("walk1", 1.2f);
        animation.AddClip("walk2", 1.2f);
        animation.AddClip("attack1", 1.0f);
        animation.AddClip("death", 1.5f);
        NewObject("Body", model.transform, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
        return model;
    }

    static GameObject NewGib(string _Name, GameObject _Blood)
    {
        GameObject gib = NewPrefab(_Name);
        gib.AddComponent<Rigidbody>();
        gib.AddComponent<ZombieBodyPart>().BloodEffect = _Blood;
        return gib;
    }
    #endregion

    #region Objects
    static GameObject NewObject(string _Name, Transform _Parent, Vector3 _LocalPosition)
    {
        GameObject gameObject = new GameObject(_Name);
        gameObject.transform.parent = _Parent;
        gameObject.transform.localPosition = _LocalPosition;
        return gameObject;
    }

    /// <summary>
    /// An object under the inactive prefab holder, so its scripts stay asleep until copied.
    /// </summary>
    static GameObject NewPrefab(string _Name)
    {
        return NewObject(_Name, m_prefabs, Vector3.zero);
    }
    #endregion
}
