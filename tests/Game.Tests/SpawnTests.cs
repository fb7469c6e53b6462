/*
 * Tests the populate components that place props ahead of the player, the regulator that tunes
 * their spacing, and the ground and building scenery. Populate attaches a populate to the player's
 * orbiter, gives it a PathOrbiter of its own and a fresh Placed target, and Prop turns a named
 * prefab into a prop template. Tests step frames and then count or measure what has been placed
 * under PopulateTarget. Rival looks up any RivalBike in the scene, and Scenery puts a building
 * under its own parent so the test can move that parent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SpawnTests : Scene
    {
        [Fact]
        public void EnemyPopulateSpawnsAlternatingPropsAheadEveryFrequencyAndNoneFromEmptyProps()
        {
            // Rider speed 50 on a 400-unit road. One populate gets props A and B, and the other
            // gets none.
            Player player = Rider(Road(400.0f), 50.0f);
            Make<DistanceCounter>();
            EnemyPopulate populate = Populate<EnemyPopulate>(player, Prop<RoadProp>("A"), Prop<RoadProp>("B"));
            EnemyPopulate empty = Populate<EnemyPopulate>(player);
            // Both fudges are zero, so the positions are exact. After 100 frames ten props are
            // expected at z 251, 261 and so on up to 341, each named differently from the one
            // before it.
            populate.PopulateFrequency = 9.5f;
            populate.PopulateFudge = 0.0f;
            populate.DistanceFudge = 0.0f;
            Frames(100);
            Transform placed = populate.PopulateTarget;
            Assert.Equal(10, placed.childCount);
            for (int i = 0; i < placed.childCount; i++)
            {
                Assert.Equal(251.0f + 10.0f * i, placed.GetChild(i).position.z, 0);
                Assert.NotEqual(placed.GetChild(i).name, placed.GetChild(i == 0 ? 1 : i - 1).name);
            }
            // A populate with an empty props array places nothing.
            Assert.Equal(0, empty.PopulateTarget.childCount);
        }

        [Fact]
        public void TrackPopulateHoldsPropsNearRivalsAndSpawnsRivalsOnItsCountdown()
        {
            Player player = Rider(Road(5000.0f), 50.0f);
            // The prop template is disabled, and the rival prefab's RivalBike is disabled, so only
            // placement and spawning are tested.
            player.AdditionalSpeed = 0.4f;
            Make<DistanceCounter>();
            RoadProp prop = Prop<RoadProp>("Track");
            prop.enabled = false;
            TrackPopulate track = Populate<TrackPopulate>(player, prop);
            track.Rival = Prefab("Rival");
            track.Rival.AddComponent<RivalBike>().enabled = false;
            Frames(490);
            // Every 80 units from 0, none within 250 units of the rival at 500.
            Assert.Equal(4, track.PopulateTarget.childCount);
            // After 490 frames four props are held and no rival exists yet.
            Assert.Null(Rival());
            // One hundred frames later the count is still four and a rival has appeared, which the
            // test then destroys.
            Frames(100);
            Assert.Equal(4, track.PopulateTarget.childCount);
            Object.Destroy(Rival().gameObject);
            // No rival appears during the next 1100 frames, but one appears in the 110 frames
            // after that. After MainMenu, another appears within 510 frames.
            Frames(1100);
            Assert.Null(Rival());
            Frames(110);
            Object.Destroy(Rival().gameObject);
            JabSingleton<GameManager>.Instance.MainMenu();
            Frames(510);
            Assert.NotNull(Rival());
        }

        [Fact]
        public void MiscPopulateAddsFiveHandsAfterTwoRivalsKnockedUntilReset()
        {
            Player player = Rider(Road(100.0f));
            RoadProp crate = Prop<RoadProp>("Crate");
            MiscPopulate misc = Populate<MiscPopulate>(player, crate);
            misc.ZombieHand = Prop<RoadProp>("Hand");
            GameManager manager = JabSingleton<GameManager>.Instance;
            // One rival knocked leaves the props unchanged. Two rivals add five hands to the one
            // crate, making six, and a reset goes back to the crate alone until two rivals are
            // knocked again.
            manager.NumRivalsKnockedThisGame = 1;
            Frames(1);
            Assert.Equal(new[] { crate }, misc.Props);
            manager.NumRivalsKnockedThisGame = 2;
            Frames(1);
            Assert.Equal(6, misc.Props.Length);
            Assert.Equal(5, misc.Props.Count(_Prop => _Prop == misc.ZombieHand));
            manager.ResetGame();
            Assert.Equal(new[] { crate }, misc.Props);
            manager.NumRivalsKnockedThisGame = 2;
            Frames(1);
            Assert.Equal(6, misc.Props.Length);
        }

        [Fact]
        public void StraightLineZombiesCountAgainstTheZombieTally()
        {
            Player player = Rider(Road(1000.0f), 50.0f);
            Make<DistanceCounter>();
            Markers();
            // A straight-line populate that uses a cardboard cutout. The cardboard tally is read
            // before anything spawns.
            ZombieStraightLinePopulate line = Populate<ZombieStraightLinePopulate>(player);
            line.ZombieNormal = Prop<ZombieCardboard>("Cutout");
            int before = Tally<ZombieCardboard>("NumCardboardZombies");
            Frames(30);
            // The player is stopped and one more frame is stepped, so no cutout is placed between
            // the lookup and the count.
            player.Orbit.Speed = 0.0f;
            Frames(1);
            ZombieCardboard[] cutouts = line.PopulateTarget.GetComponentsInChildren<ZombieCardboard>();
            Assert.NotEmpty(cutouts);
            // Every placed cutout must set AdhereReserveCount, and the tally must rise by exactly
            // the number of cutouts.
            Assert.All(cutouts, _Cutout => Assert.True(_Cutout.AdhereReserveCount));
            Assert.Equal(before + cutouts.Length, Tally<ZombieCardboard>("NumCardboardZombies"));
        }

        [Fact]
        public void RegulatorMovesSpacingToFinalOver10000UnitsAndRestartsOnReset()
        {
            Rider(Road(20000.0f), 5000.0f);
            Make<DistanceCounter>();
            PopulateRegulator regulator = Make<PopulateRegulator>();
            EnemyPopulate zombies = regulator.ZombiePopulate = Make<EnemyPopulate>();
            EnemyPopulate billboards = regulator.BillboardPopulate = Make<EnemyPopulate>();
            // Both populates are disabled, so only the regulator changes their frequencies.
            zombies.enabled = billboards.enabled = false;
            Frames(50);
            // After 50 frames the zombie spacing is about 5.5 and the billboard spacing about 50.
            // By 110 frames they reach their final values of 1 and 20, and a reset restarts the
            // zombie spacing near 9.91.
            Assert.Equal(5.5f, zombies.PopulateFrequency, 1);
            Assert.Equal(50.0f, billboards.PopulateFrequency, 0);
            Frames(60);
            Assert.Equal(1.0f, zombies.PopulateFrequency);
            Assert.Equal(20.0f, billboards.PopulateFrequency);
            JabSingleton<GameManager>.Instance.ResetGame();
            Frames(1);
            Assert.Equal(9.91f, zombies.PopulateFrequency, 1);
        }

        [Fact]
        public void GroundDecoFollowsPlayerInTileStepsSceneryShowsAboveMinus30AndBothDropUnder512MB()
        {
            Make<Player>("Player", new Vector3(330, 0, 470));
            // Sets Unity's private static SystemInfo memory field to 256 through reflection. A
            // deco creator and a scenery made under that value are expected to be gone after one
            // frame.
            FieldInfo memory = typeof(SystemInfo).GetField("m_memorySize", BindingFlags.NonPublic | BindingFlags.Static);
            memory.SetValue(null, 256);
            GroundDecoCreator small = Make<GroundDecoCreator>();
            BuildingScenery dropped = Scenery();
            Frames(1);
            // The field is set back to -1 before the asserts, so a failed assert does not leave
            // the low value in place for later objects.
            memory.SetValue(null, -1);
            Assert.True(small == null && dropped == null);
            GroundDecoCreator creator = Make<GroundDecoCreator>();
            creator.GroundDeco = Prefab("Tile");
            creator.GroundDeco.AddComponent<GroundDeco>();
            BuildingScenery scenery = Scenery();
            Frames(1);
            // With the player at (330, 0, 470), the creator snaps to (400, 0, 400). It lays a 6 by
            // 6 grid of 36 tiles, starting at (-200, -30, -200), with more than 30 distinct y
            // rotations.
            Assert.Equal(new Vector3(400, 0, 400), creator.Position);
            Assert.Equal(36, creator.transform.childCount);
            Assert.True((creator.transform.GetChild(0).position - new Vector3(-200, -30, -200)).magnitude < 0.01f);
            Assert.True(creator.GetComponentsInChildren<GroundDeco>().Select(_Deco => _Deco.transform.eulerAngles.y).Distinct().Count() > 30);
            Assert.True(scenery.GetComponent<Renderer>().enabled);
            // The building shows at y -30. Lowering its parent by 50 turns its renderer off.
            Assert.Equal(-30.0f, scenery.PosY);
            scenery.transform.parent.position = Vector3.down * 50;
            Frames(1);
            Assert.False(scenery.GetComponent<Renderer>().enabled);
        }

        [Fact]
        public void CarWreckageIsRefusedOnABlockedLane()
        {
            Rider(Road(500.0f));
            CarWreckage prefab = Prop<CarWreckage>("Wreck");
            PathOrbiter orbiter = Make<PathOrbiter>();
            List<CarWreckage> wrecks = new List<CarWreckage>();
            for (int i = 0; i < 10; i++)
            {
                // Ten wrecks are placed through the same orbiter, and so on the same spot.
                wrecks.Add(((GameObject)Object.Instantiate(prefab.gameObject)).GetComponent<CarWreckage>());
                wrecks[i].Place(orbiter);
            }
            Frames(1);
            List<PathIterativeBlocks.NavBlock> blocks = JabSingleton<PathIterativeBlocks>.Instance.Blocks;
            int placed = wrecks.Count(_Wreck => _Wreck != null);
            // Between one and four wrecks survive. Each one adds three blocks, and no two blocks
            // share a lane.
            Assert.InRange(placed, 1, 4);
            Assert.Equal(placed * 3, blocks.Count);
            Assert.Equal(blocks.Count, blocks.Select(_Block => _Block.Lane).Distinct().Count());
        }

        static RivalBike Rival()
        {
            return Object.FindObjectOfType<RivalBike>();
        }

        /// <summary>
        /// Gives the building a renderer and a parent named Block, so a test can move the parent
        /// and watch the renderer.
        /// </summary>
        static BuildingScenery Scenery()
        {
            BuildingScenery scenery = Make<BuildingScenery>();
            scenery.gameObject.AddComponent<MeshRenderer>();
            scenery.transform.parent = new GameObject("Block").transform;
            return scenery;
        }

        /// <summary>
        /// Turns the named prefab into a template by adding T to it.
        /// </summary>
        T Prop<T>(string _Name) where T : RoadProp
        {
            return Prefab(_Name).AddComponent<T>();
        }

        /// <summary>
        /// A populate T with its orbiter, following the player and placing _Props under a target.
        /// </summary>
        static T Populate<T>(Player _Player, params RoadProp[] _Props) where T : EnemyPopulate
        {
            T populate = Make<T>();
            // The populate gets a PathOrbiter of its own, separate from the player's orbiter that
            // it is given to follow.
            populate.gameObject.AddComponent<PathOrbiter>();
            populate.PlayerOrbiter = _Player.Orbit;
            populate.PopulateTarget = new GameObject("Placed").transform;
            populate.Props = _Props;
            return populate;
        }
    }
}
