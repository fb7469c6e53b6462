/*
 * Provides the shared helpers used by the other test classes and tests road props such as wrecks,
 * crates, signs and pickups. Tests build each prop on a road with a rider using Make and Prefab,
 * and they send triggers with the Enter message name. Props are placed through a PathOrbiter that
 * Spot sets a distance along the road, and Body makes a piece kinematic so that a later release
 * can be seen. Results are read from scene objects and from singletons such as
 * PathIterativeBlocks, PathNavigation, RivalHitTargets, ShotgunArm and GameManager, after stepping
 * frames or seconds.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PropTests : Scene
    {
        /// <summary>
        /// The message name that tests pass to SendMessage to fake a trigger entry.
        /// </summary>
        internal const string Enter = "OnTriggerEnter";

        /// <summary>
        /// Points a new orbiter at the road's first path and then moves it _Distance along.
        /// OffsetByDistance crosses into later paths, so a distance past the first piece lands on
        /// the next piece.
        /// </summary>
        internal static PathOrbiter Spot(PathConnecter _Road, float _Distance)
        {
            PathOrbiter spot = Make<PathOrbiter>();
            spot.Connecter = _Road;
            spot.Path = _Road.Paths[0];
            spot.OffsetByDistance(_Distance);
            return spot;
        }

        /// <summary>
        /// Returns the component it added, so calls can be nested to stack several components on
        /// one object.
        /// </summary>
        internal static T Add<T>(Component _Owner) where T : Component => _Owner.gameObject.AddComponent<T>();

        /// <summary>
        /// Parents the owner first, where null leaves it at the root, and then adds a Rigidbody
        /// that starts kinematic. The tests use isKinematic turning false as the sign that a piece
        /// was released.
        /// </summary>
        internal static Rigidbody Body(Component _Owner, Transform _Parent = null)
        {
            _Owner.transform.parent = _Parent;
            Rigidbody body = Add<Rigidbody>(_Owner);
            body.isKinematic = true;
            return body;
        }

        [Fact]
        public void WrecksBlockLanesAndTargetsUntilOutOfRange()
        {
            // Rider speed 100 on a 400-unit road. A billboard with an AdComponent child goes at
            // 50, a wreck at 0, and a long car with one rubble part at 60.
            PathConnecter road = Road(400.0f);
            Rider(road, 100.0f);
            Billboard board = Make<Billboard>();
            new GameObject("AdComponent").transform.parent = board.transform;
            board.Place(Spot(road, 50.0f));
            Make<CarWreckage>().Place(Spot(road, 0.0f));
            LongCar car = Make<LongCar>();
            Add<MeshRenderer>(car);
            car.RubbleParts = new[] { Add<BoxCollider>(Prefab("Rubble").transform).gameObject };
            car.Place(Spot(road, 60.0f));
            var blocks = JabSingleton<PathIterativeBlocks>.Instance.Blocks;
            var blockers = JabSingleton<PathNavigation>.Instance.Blockers;
            // Four navigation blocks are expected: the first sits in lane 6 on either side, and
            // the second and third are two lanes apart. PathNavigation holds one blocker and
            // RivalHitTargets holds two targets.
            Assert.Equal(4, blocks.Count);
            Assert.Equal(6, Mathf.Abs(blocks[0].Lane));
            Assert.Equal(blocks[1].Lane + 2, blocks[2].Lane);
            Assert.Single(blockers);
            Assert.Equal(2, JabSingleton<RivalHitTargets>.Instance.Targets.Count);
            // After 2.5 seconds at speed 100 everything is out of range, so the blocks and
            // blockers are emptied and no RoadWreckage remains.
            EngineHost.Run(2.5f);
            Assert.Empty(blocks);
            Assert.Empty(blockers);
            Assert.Null(Object.FindObjectOfType<RoadWreckage>());
        }

        [Fact]
        public void CrateSoundsNearPlayerLetsInvincibleBikeThroughAndPileTopples()
        {
            PathConnecter road = Road(100.0f);
            Player player = Rider(road);
            // A kinematic crate 1 unit ahead with a box collider, an audio source and one hit
            // sound.
            Crate crate = Make<Crate>("Crate", Vector3.forward);
            Body(crate);
            Collider box = Add<BoxCollider>(crate);
            AudioSource audio = Add<AudioSource>(crate);
            crate.HitSFX = new[] { new AudioClip("hit", 0.5f) };
            Frames(1);
            // A collision near the player plays the hit sound, and the collider stays on.
            crate.SendMessage("OnCollisionEnter", new Collision(box, Vector3.one));
            Assert.True(audio.isPlaying);
            Assert.True(box.enabled);
            // One frame after the player turns invincible, the crate's collider is switched off so
            // the bike can pass through.
            player.MakeInvincible();
            Frames(1);
            Assert.False(box.enabled);

            // The floor is raised by 2, and a placed pile is expected to sit on it at y 2.
            Floor().transform.position += Vector3.up * 2.0f;
            PileOfCrates pile = Make<PileOfCrates>();
            Rigidbody top = Body(Make<BoxCollider>(), pile.transform);
            pile.Place(Spot(road, 50.0f));
            Assert.Equal(2.0f, pile.Position.y, 3);
            // A player entering the pile frees its top crate from kinematic.
            pile.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.False(top.isKinematic);
        }

        [Fact]
        public void JointedPiecesBreakFreeTogetherAndFlyFromExplosion()
        {
            Rider(Road(100.0f));
            // A kinematic root at z 10 and a kinematic piece at z 11, parented to the root and
            // held by a FixedJoint.
            DestroyableNode root = Make<DestroyableNode>("Root", Vector3.forward * 10.0f);
            Rigidbody rootBody = Body(root);
            DestroyableNode piece = Make<DestroyableNode>("Piece", Vector3.forward * 11.0f);
            Rigidbody pieceBody = Body(piece, root.transform);
            Add<FixedJoint>(piece).connectedBody = rootBody;
            Frames(1);
            // An explosion at z 9, behind both, frees the piece and detaches it from the root, and
            // pushes the root forward in +z.
            root.ExplosionInVicinity(Vector3.forward * 9.0f, 100.0f, 10.0f);
            Assert.False(pieceBody.isKinematic);
            Assert.Null(piece.transform.parent);
            Assert.True(rootBody.velocity.z > 0.0f);
        }

        [Fact]
        public void SignHangsBikersWhoseRivalTargetsFollowThem()
        {
            Rider(Road(100.0f));
            // The hanger prefab holds an inactive Rope child with a HangingBiker under it.
            GameObject hanger = Add<BikerHanging>(Prefab("Hanger").transform).gameObject;
            Transform rope = new GameObject("Rope").transform;
            rope.parent = hanger.transform;
            rope.gameObject.SetActive(false);
            Make<HangingBiker>().transform.parent = rope;
            HangingSign sign;
            int tries = 0;
            // A sign may hang nobody, so new signs are made, each given two frames, until one has
            // children or 20 tries have been used.
            do
            {
                sign = Make<HangingSign>();
                sign.Hangers = new[] { hanger };
                Frames(2);
            }
            while (sign.transform.childCount == 0 && ++tries < 20);
            // A sign hangs between one and three bikers.
            Assert.InRange(sign.transform.childCount, 1, 3);
            // Sign, then hanger copy, then rope, then the biker puppet.
            Transform puppet = sign.transform.GetChild(0).GetChild(0).GetChild(0);
            Assert.InRange(puppet.localPosition.y, -3.0f, -1.0f);
            // Raising the sign must move the rival target along with it, keeping the target 0.5
            // below the puppet.
            sign.Position += Vector3.up;
            Frames(1);
            Assert.Equal(puppet.position.y - 0.5f, JabSingleton<RivalHitTargets>.Instance.Targets[0].Target.y, 4);
        }

        [Fact]
        public void HookLatchesOnLimbAndTriggerCrashesPlayerWithinRange()
        {
            Player player = Rider(Road(100.0f));
            // A limb rooted at the player, parented under it and kinematic, with a box collider
            // for the hook to catch.
            PlayerLimb limb = Make<PlayerLimb>();
            limb.Root = player.transform;
            Rigidbody limbBody = Body(limb, player.transform);
            Collider limbBox = Add<BoxCollider>(limb);
            DeathTrigger trigger = Make<DeathTrigger>("Trigger", Vector3.forward * 5.0f);
            Frames(1);
            // Moving the trigger from z 5 to z 3 turns the same entry into a crash.
            trigger.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.False(player.IsCrashed);
            trigger.Position = Vector3.forward * 3.0f;
            trigger.SendMessage(Enter, player.GetComponent<Collider>());
            Assert.True(player.IsCrashed);

            // After a reset, a hook touching the limb crashes the player and joins itself to the
            // limb's body with a FixedJoint.
            JabSingleton<GameManager>.Instance.ResetGame();
            ChainHook hook = Make<ChainHook>();
            Add<Rigidbody>(hook);
            Frames(1);
            hook.SendMessage(Enter, limbBox);
            Assert.True(player.IsCrashed);
            Assert.Same(limbBody, hook.GetComponent<FixedJoint>().connectedBody);
        }

        [Fact]
        public void FuelRefuelsOnceAndCratesGiveShellsTutorialAndInvincibility()
        {
            Player player = Rider(Road(100.0f));
            Collider rider = player.GetComponent<Collider>();
            Fuel fuel = Make<Fuel>();
            Frames(1);
            // The fuel is dropped to 0.25, and picking up the fuel fills it to 1 and removes the
            // pickup within a frame.
            player.Fuel = 0.25f;
            fuel.SendMessage(Enter, rider);
            Frames(1);
            Assert.Equal(1.0f, player.Fuel);
            Assert.True(fuel == null);

            // An invincibility crate makes the player invincible without raising the weapon.
            ItemCrate star = Make<ItemCrate>();
            star.Goody = ItemCrate.GoodyType.Invincibility;
            star.SendMessage(Enter, rider);
            Assert.True(player.IsInvincible);
            Assert.False(player.WeaponRaised);

            // The shotgun crate needs a fire button and a tutorial bit. It gives 3 shells, raises
            // the weapon and creates a ShotgunTutorialBit.
            Make<PowerButtonManager>().ShotGunFire = Make<JabUIObj>();
            Make<TutorialManager>().ZombieBit = Prefab("Tutorial").AddComponent<ShotgunTutorialBit>();
            ItemCrate gun = Make<ItemCrate>();
            Add<BoxCollider>(gun);
            Add<AudioSource>(gun).clip = new AudioClip("pump", 0.5f);
            gun.SendMessage(Enter, rider);
            Assert.Equal(3, JabSingleton<ShotgunArm>.Instance.Ammo);
            Assert.True(player.WeaponRaised);
            Assert.NotNull(Object.FindObjectOfType<ShotgunTutorialBit>());
        }

        [Fact]
        public void CashWadFliesToCounterWhichBumpsAndClearsOnReset()
        {
            Player player = Rider(Road(100.0f));
            Add<Camera>(Make<GameCam>());
            Make<CashWadPlaceHolder>();
            CashWadCam cam = Make<CashWadCam>();
            Add<Camera>(cam);
            cam.CashWad = new GameObject("Counter").transform;
            cam.CashText = Make<tk2dTextMesh>();
            // A wad 5 units ahead with an audio source, collected through a trigger entry by the
            // player.
            CashWad wad = Make<CashWad>("Wad", Vector3.forward * 5.0f);
            Add<AudioSource>(wad);
            Frames(1);
            wad.SendMessage(Enter, player.GetComponent<Collider>());
            // Within one second the wad has flown off and been removed, and the counter shows $10.
            EngineHost.Run(1.0f);
            Assert.True(wad == null);
            Assert.Equal("$10", cam.CashText.ShownText);
            // A reset clears the counter to $0 straight away, without stepping a frame.
            JabSingleton<GameManager>.Instance.ResetGame();
            Assert.Equal("$0", cam.CashText.ShownText);
        }

        [Fact]
        public void PassedPropGoesFarBehindWhileAheadAndPlacedWreckStay()
        {
            // The wreck's 100 units ahead lie on the second piece.
            PathConnecter road = Road(50.0f, 410.0f);
            // Rider speed 100 on a road of a 50-unit piece and a 410-unit piece.
            Rider(road, 100.0f);
            RoadProp passed = Make<RoadProp>();
            passed.Place(Spot(road, 5.0f));
            RoadProp ahead = Make<RoadProp>();
            ahead.Place(Spot(road, 300.0f));
            CarWreckage wreck = Make<CarWreckage>();
            wreck.Place(Spot(road, 0.0f));
            // The wreck is placed at distance 0 but ends 100 units ahead, which is checked at the
            // end.
            float placed = wreck.Position.z;
            // At 1 second the passed prop and the wreck both still exist. The passed prop is gone
            // by 1.2 seconds and the wreck by 2.2 seconds, while the prop at 300 stays.
            EngineHost.Run(1.0f);
            Assert.False(passed == null || wreck == null);
            EngineHost.Run(0.2f);
            Assert.True(passed == null);
            EngineHost.Run(1.0f);
            Assert.True(wreck == null);
            Assert.False(ahead == null);
            Assert.Equal(100.0f, placed, 1);
        }
    }
}
