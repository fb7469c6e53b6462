/*
 * Runs enemy components in a test scene and checks how they kill, crash the player or remove
 * themselves. Each test builds its enemy by hand from the inherited Make and Prefab helpers and
 * the Add, Spot and Enter members imported from PropTests. It then steps time with Frames or
 * EngineHost.Run and asserts on scene objects and on shared singletons such as GameSettings and
 * GameManager. Hits and triggers are delivered with SendMessage, so a test can check a result
 * without running physics, and steps frames only where the enemy reacts later.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.PropTests;

namespace Game.Tests
{
    public class EnemyTests : Scene
    {
        /// <summary>
        /// Adds an Animation to the owner's object with one 0.5-second clip under each given name,
        /// so enemy code that plays clips by name finds them. The zombie test waits the same 0.5
        /// seconds after a death before expecting the zombie gone.
        /// </summary>
        static Animation Clips(Component _Owner, params string[] _Names)
        {
            Animation anim = Add<Animation>(_Owner);
            foreach (string name in _Names)
            {
                anim.AddClip(name, 0.5f);
            }
            return anim;
        }

        /// <summary>
        /// Builds a BloodyLense parented under a camera, plus a GameCam with a camera, and gives
        /// the lens a single disabled Splatter prefab as its blood. The tests count the lens's
        /// children to see how many splatters have been shown.
        /// </summary>
        BloodyLense Lens()
        {
            Add<Camera>(Make<GameCam>());
            BloodyLense lens = Make<BloodyLense>();
            lens.transform.parent = Make<Camera>().transform;
            Add<MeshRenderer>(lens);
            lens.Bloods = new[] { Add<Splatter>(Add<tk2dSprite>(Prefab("Splat").transform)) };
            lens.Bloods[0].enabled = false;
            return lens;
        }

        [Fact]
        public void ZombieDiesByBikeShotAndBlastWithGibsOfItsSexNotBesideRival()
        {
            // A player riding a 200-unit road.
            Player player = Rider(Road(200.0f));
            BloodyLense lens = Lens();
            PowerButtonManager buttons = Make<PowerButtonManager>();
            // The kick and shotgun-fire buttons share one JabUIObj.
            buttons.Kick = buttons.ShotGunFire = Make<JabUIObj>();
            ShotgunTargetManager aim = Make<ShotgunTargetManager>();
            Add<Camera>(aim);
            aim.Target = Add<ShotgunTarget>(Add<MeshRenderer>(Prefab("Marker").transform));
            // Add returns the component it added, so nesting the calls stacks Rigidbody,
            // BoxCollider, AudioSource and Zombie on one prefab object.
            Zombie prefab = Add<Zombie>(Add<AudioSource>(Add<BoxCollider>(Add<Rigidbody>(Prefab("Zombie").transform))));
            // Each model has a skinned renderer and death, attack and idle clips; each model array
            // holds one model, and that same model is also the head.
            GameObject Model(string _Name) => Clips(Add<SkinnedMeshRenderer>(Prefab(_Name).transform), "death", "attack1", "idle1").gameObject;
            prefab.MaleZombieModels = new[] { prefab.MaleZombieHead = Model("M") };
            prefab.FemaleZombieModels = new[] { prefab.FemaleZombieHead = Model("F") };
            // Torsos are named lowercase m and f and the arm A, so the first letter of a gib's
            // name tells which prefab it came from; the shot loop checks these letters.
            prefab.MaleZombieTorso = Prefab("m");
            prefab.FemaleZombieTorso = Prefab("f");
            prefab.ZombieArm = Prefab("A");
            prefab.Blood = Add<BloodParticleRotate>(Prefab("Blood").transform).gameObject;
            prefab.Cash = Add<CashWad>(Prefab("Cash").transform);
            // The zombie count stored under "NumZombies" is read before any spawn, so the last
            // assert can show that refused spawns leave it unchanged.
            int tally = Tally<Zombie>("NumZombies");
            // An instantiated zombie can be destroyed during its first frame and then compares
            // equal to null. Spawn retries up to 20 times, one frame each, and returns null if
            // every copy went.
            Zombie Spawn()
            {
                Zombie zombie = null;
                for (int i = 0; i < 20 && zombie == null; i++)
                {
                    zombie = Object.Instantiate(prefab, Vector3.forward * 10.0f, Quaternion.identity);
                    zombie.AdheredReservedCount = true;
                    Frames(1);
                }
                return zombie;
            }

            Zombie bitten = Spawn();
            // Touching the player's collider kills the zombie at once: the lens shows one splatter
            // and the kill count becomes 1.
            bitten.SendMessage("OnCollisionEnter", new Collision(player.GetComponent<Collider>(), Vector3.one));
            Assert.Equal(1, lens.transform.childCount);
            Assert.Equal(1, JabSingleton<GameSettings>.Instance.NumZombiesKilled);
            EngineHost.Run(0.5f);
            Assert.True(bitten == null);

            // Shoots fresh zombies until the gib letters have included M, F, m and f, with a cap
            // of 99 kills so the loop always ends.
            int kills = 0;
            string gibs = "";
            do
            {
                Zombie shot = Spawn();
                // The zombie is moved under a new empty object, so heap child 0 is the zombie and
                // every later child is a gib spawned beside it.
                Transform heap = shot.transform.parent = new GameObject().transform;
                // The zombie's first child is its chosen model, named from "M" or "F", so its
                // first letter gives the sex.
                char sex = shot.transform.GetChild(0).name[0];
                Vector3 centre = shot.GetComponent<Collider>().bounds.center;
                shot.ShotgunHit();
                // Blood must spawn at the centre of the zombie's collider.
                Near(centre, Object.FindObjectOfType<BloodParticleRotate>().transform.position);
                kills++;
                for (int i = 1; i < heap.childCount; i++)
                {
                    char gib = heap.GetChild(i).name[0];
                    // Every gib must be a head or torso of the zombie's own sex, in either case,
                    // or an arm. For example, a female zombie may drop F, f or A, but never M or
                    // m.
                    Assert.True(char.ToUpper(gib) == sex || gib == 'A');
                    gibs += gib;
                }
            }
            while (!"MFmf".All(gibs.Contains) && kills < 99);
            // After the loop ends, it must have ended because all four letters were seen and not
            // because it hit the cap.
            Assert.True("MFmf".All(gibs.Contains));
            // Expects GameManager's TargetPopulate to hold exactly one child for each shot zombie.
            Assert.Equal(kills, JabSingleton<GameManager>.Instance.TargetPopulate.childCount);
            // The extra 1 is the zombie killed by the bike at the start.
            Assert.Equal(1 + kills, JabSingleton<GameSettings>.Instance.NumZombiesKilled);

            Zombie blasted = Spawn();
            // An explosion removes the zombie within one frame and adds a second splatter to the
            // lens.
            blasted.ExplosionInVicinity(Vector3.zero, 10.0f, 10.0f);
            Frames(1);
            Assert.True(blasted == null);
            Assert.Equal(2, lens.transform.childCount);

            // With a disabled RivalBike in the scene, every one of the 20 spawn attempts ends
            // null, and the zombie tally is back to its starting value.
            Make<RivalBike>().enabled = false;
            Assert.True(Spawn() == null);
            Assert.Equal(tally, Tally<Zombie>("NumZombies"));
        }

        [Fact]
        public void ArmSwingsNearPlayerCrashesUnchargedPlayerAndGoesOnReset()
        {
            // A player on a 100-unit road, with an arm 50 units ahead that has two grab clips and
            // a single collider.
            Player player = Rider(Road(100.0f));
            ZombieArm arm = Make<ZombieArm>("Arm", Vector3.forward * 50.0f);
            Animation anim = Clips(arm, "grab1", "grab2pingpong");
            JabParentCollisionInform hand = Make<JabParentCollisionInform>();
            arm.Colliders = new[] { hand };
            Frames(1);
            // While the arm is 50 units away, its grab1 clip is held at speed 0.
            Assert.Equal(0.0f, anim["grab1"].speed);
            // At 30 units, the arm is expected to be swinging grab2pingpong within 0.3 seconds.
            arm.Position = Vector3.forward * 30.0f;
            EngineHost.Run(0.3f);
            Assert.True(anim.IsPlaying("grab2pingpong"));
            // A charged player passes through the hand, while the same trigger crashes the
            // uncharged player.
            player.Charge(true);
            hand.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.False(player.IsCrashed);
            player.Charge(false);
            hand.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.True(player.IsCrashed);
            // A game reset removes the arm after one frame.
            JabSingleton<GameManager>.Instance.ResetGame();
            Frames(1);
            Assert.True(arm == null);
        }

        [Fact]
        public void BodyPartFlungAtBikeSpeedBloodiesLensAndExpires()
        {
            // The second argument is the player's speed, so 10 here is the velocity each part is
            // flung with.
            Player player = Rider(Road(500.0f), 10.0f);
            BloodyLense lens = Lens();
            ZombieBodyPart Part()
            {
                ZombieBodyPart part = Make<ZombieBodyPart>("Part", Vector3.forward * 2.0f);
                Add<Rigidbody>(part);
                part.BloodEffect = Prefab("Blood");
                return part;
            }
            // Three identical parts 2 units ahead: flung keeps its velocity, kept is made
            // kinematic, and hit is struck by the bike.
            ZombieBodyPart flung = Part(), kept = Part(), hit = Part();
            Frames(1);
            // After one frame each part moves forward at the bike's speed of 10.
            Assert.Equal(10.0f, flung.GetComponent<Rigidbody>().velocity.z, 3);
            // The player is stopped here, so the timings below come from the parts and not from
            // the player moving away.
            player.Orbit.Speed = 0.0f;
            kept.GetComponent<Rigidbody>().isKinematic = true;
            // A hit from a BoxCollider on the bike removes the part within a frame and adds one
            // splatter to the lens.
            hit.SendMessage("OnCollisionEnter", new Collision(Add<BoxCollider>(player.Bike.transform), Vector3.one));
            Frames(1);
            Assert.True(hit == null);
            Assert.Equal(1, lens.transform.childCount);
            // The moving part is gone by 9.7 seconds, while the kinematic one stays until 10
            // seconds have passed.
            EngineHost.Run(9.7f);
            Assert.True(flung == null);
            Assert.False(kept == null);
            EngineHost.Run(0.3f);
            Assert.True(kept == null);
        }

        [Fact]
        public void CardboardBurstsAwayWhenShotOrHonked()
        {
            Rider(Road(100.0f));
            Markers();
            // Makes a cardboard zombie with a box collider and returns the kinematic Rigidbody of
            // a DestroyableNode piece parented under it, which the test watches for the burst.
            Rigidbody Card(Vector3 _Position)
            {
                ZombieCardboard card = Make<ZombieCardboard>("Card", _Position);
                Add<BoxCollider>(card);
                return Body(Make<DestroyableNode>("Piece", card.Position), card.transform);
            }
            // The honked one stands outside the aim cone, so the shot reaches only the other.
            Rigidbody shot = Card(Vector3.forward * 10.0f), honked = Card(new Vector3(5.0f, 0.0f, 10.0f));
            // One shell, and three frames before the click so the scene has started.
            JabSingleton<ShotgunArm>.Instance.Ammo = 1;
            Frames(3);
            Click(JabSingleton<PowerButtonManager>.Instance.ShotGunFire);
            // The honk is a trigger entry from a BoxCollider on an object named Horn, sent to the
            // cardboard that owns the piece.
            honked.transform.parent.SendMessage(Enter, Make<BoxCollider>("Horn"));
            foreach (Rigidbody piece in new[] { shot, honked })
            {
                // Both pieces are expected to be freed from kinematic and moving forward.
                Assert.False(piece.isKinematic);
                Assert.True(piece.velocity.z > 0.0f);
            }
            // Only one kill is counted for the two bursts.
            Assert.Equal(1, JabSingleton<GameSettings>.Instance.NumZombiesKilled);
        }

        [Fact]
        public void GhoulsStandAloneOrInLineStrafeAndAttackOncePerCollider()
        {
            PathConnecter road = Road(200.0f);
            Player player = Rider(road);
            // The ghoul prefab has strafe and attack clips and a GroundSlam prefab, and both
            // populates use it.
            Ghoul ghoul = Prefab("Ghoul").AddComponent<Ghoul>();
            Clips(ghoul, "strafe_right", "strafe_left", "attack1");
            ghoul.GroundSlam = Prefab("Slam");
            GhoulPopulate single = Make<GhoulPopulate>();
            single.GhoulGuy = ghoul;
            // A lone ghoul placed at 80 units is expected to stand 3 units short, at z 77.
            single.Place(Spot(road, 80.0f));
            Assert.Equal(77.0f, single.transform.GetChild(0).position.z, 1);
            // A line places three ghouls ordered from left to right, with the last one at the spot
            // itself, z 50.
            GhoulCongo line = Make<GhoulCongo>();
            line.GhoulGuy = ghoul;
            line.Place(Spot(road, 50.0f));
            Ghoul[] ghouls = line.GetComponentsInChildren<Ghoul>();
            float left = ghouls[0].LocalPosX;
            Assert.True(left < ghouls[1].LocalPosX && ghouls[1].LocalPosX < ghouls[2].LocalPosX);
            Assert.Equal(50.0f, ghouls[2].Position.z, 1);
            Frames(1);
            // One frame of strafing moves the first ghoul exactly 0.08 units sideways.
            Assert.Equal(0.08f, Mathf.Abs(ghouls[0].LocalPosX - left), 4);

            Collider rider = player.GetComponent<Collider>();
            // Two entries by the same collider, followed by one against a charged player. The
            // first ghoul ends with one child, meaning it attacked once, and the second has none.
            ghouls[0].SendMessage(Enter, rider);
            ghouls[0].SendMessage(Enter, rider);
            player.Charge(true);
            ghouls[1].SendMessage(Enter, rider);
            EngineHost.Run(0.5f);
            Assert.Equal(1, ghouls[0].transform.childCount);
            Assert.Equal(0, ghouls[1].transform.childCount);
            // Each line spans from its left boundary (-4..-1) to its right one (1..4).
            for (int i = 0; i < 8; i++)
            {
                line = Make<GhoulCongo>();
                line.GhoulGuy = ghoul;
                line.Place(Spot(road, 50.0f));
                ghouls = line.GetComponentsInChildren<Ghoul>();
                Assert.True(ghouls[0].LocalPosX <= -0.999f && ghouls[2].LocalPosX >= 0.999f);
            }
        }

        [Fact]
        public void GargoyleFliesBackLandsCrashesVulnerablePlayerAndGoesOncePassed()
        {
            // A player on a 300-unit road at speed 10, with a gargoyle 60 units ahead whose body
            // has land, takeoff and run clips and reports collisions to its parent.
            PathConnecter road = Road(300.0f);
            Player player = Rider(road, 10.0f);
            Gargoyle gargoyle = Make<Gargoyle>();
            Add<PathOrbiter>(gargoyle);
            GargoyleBody body = Make<GargoyleBody>();
            body.transform.parent = gargoyle.transform;
            Animation anim = Clips(body, "land", "takeoff", "run");
            Add<SkinnedMeshRenderer>(body);
            Add<JabParentCollisionInform>(body);
            gargoyle.Place(Spot(road, 60.0f));
            EngineHost.Run(2.1f);
            // After 2.1 seconds the gargoyle has landed and plays its land clip.
            Assert.True(anim.IsPlaying("land"));
            // An invincible player survives the body's trigger. After a game reset the same
            // trigger crashes the player.
            player.MakeInvincible();
            body.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.False(player.IsCrashed);
            JabSingleton<GameManager>.Instance.ResetGame();
            body.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.True(player.IsCrashed);
            // Within four more seconds the player has passed the gargoyle, and the body is gone.
            EngineHost.Run(4.0f);
            Assert.True(body == null);
        }
    }
}
