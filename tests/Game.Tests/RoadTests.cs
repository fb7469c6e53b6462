/*
 * Tests the path components that shape, join, cache and measure MegaShape splines, and tests
 * movement along the joined road. Shape builds a spline whose knots lie along z with handles one
 * unit either side, and Combined joins a 10-unit shape and a 30-unit shape through CombineSplines.
 * Tests step frames so the components run before knot positions, lengths and orbiter positions are
 * asserted. The last test checks that timed fades, scaling and showing or hiding, driven by
 * GameManager state, end exactly on their targets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RoadTests : Scene
    {
        [Fact]
        public void BendPathByAngleBendsKnotsIntoARisingArc()
        {
            MegaShape shape = Shape(0, 1, 2, 3, 4);
            BendPathByAngle bend = shape.gameObject.AddComponent<BendPathByAngle>();
            // Bending by 0.25 turns the five knots through PI/8 each along a radius-10 arc centred
            // at x -10, rising 0.5 per knot. For example, knot 4 at angle PI/2 lands at (-10, 2,
            // 10).
            bend.RotationAmountFlat = 0.25f;
            bend.HeightOffset = 0.5f;
            Frames(1);
            List<MegaKnot> knots = shape.splines[0].knots;
            for (int i = 0; i < 5; i++)
            {
                float angle = Mathf.PI / 8 * i;
                Near(new Vector3(Mathf.Cos(angle) * 10 - 10, 0.5f * i, Mathf.Sin(angle) * 10), knots[i].p);
            }
            // The handle at knot 2 has length 50 and points along the arc's tangent there, which
            // is (-1, 0, 1) at angle PI/4. It is parallel to the chord from knot 1 to knot 3, and
            // the in handle mirrors the out handle.
            Vector3 handle = knots[2].outvec - knots[2].p;
            Near(knots[2].p - handle, knots[2].invec);
            Assert.Equal(50.0f, handle.magnitude, 3);
            Assert.True(Vector3.Dot(handle.normalized, new Vector3(-1, 0, 1).normalized) > 0.99f);
            Assert.True(Vector3.Dot(handle.normalized, (knots[3].p - knots[1].p).normalized) > 0.9999f);
        }

        [Fact]
        public void CombineSplinesJoinsShapesDroppingRepeatedKnotsAndMeasuresLengths()
        {
            MegaSpline spline = Combined().Shape.splines[0];
            // The knot at z 10 that both shapes share appears only once, which leaves z 0, 10 and
            // 40.
            Assert.Equal(new[] { 0.0f, 10.0f, 40.0f }, spline.knots.Select(_Knot => _Knot.p.z));
            Assert.Equal(10.0f, spline.knots[0].seglength, 2);
            Assert.Equal(40.0f, spline.knots[1].length, 2);
            Assert.Equal(40.0f, spline.length, 2);
        }

        [Fact]
        public void ConnectPathStandsAtPreviousEndFacingAlongItAndFiresOnChange()
        {
            MegaShape previous = Shape(0, 10);
            // The previous shape runs 10 units along +x from x 5, so it ends at x 15. The joined
            // path starts there and, being 5 long, ends at x 20.
            previous.transform.position = Vector3.right * 5;
            previous.transform.forward = Vector3.right;
            ConnectPath path = Shape(0, 5).gameObject.AddComponent<ConnectPath>();
            int fired = 0;
            path.Connected += _Path => fired++;
            path.ConnectTo(previous);
            path.Resynch();
            Frames(1);
            // Connected fires once after the resync, and once more two frames after PreviousPath
            // is changed.
            Assert.Equal(1, fired);
            Near(new Vector3(15, 0, 0), path.Position);
            Near(new Vector3(20, 0, 0), path.Shape.FindPositionAtAlphaWorld(1.0f));
            path.PreviousPath = Shape(0, 20);
            Frames(2);
            Assert.Equal(2, fired);
        }

        [Fact]
        public void CentralizeFirstKnotPosPutsFirstKnotWhereTheShapeStood()
        {
            MegaShape shape = Shape(10, 20);
            // The knots sit at z 10 and 20 with the shape at x 3. After one frame the curve's
            // start is moved to (3, 0, 0).
            shape.transform.position = Vector3.right * 3;
            shape.gameObject.AddComponent<CentralizeFirstKnotPos>();
            Frames(1);
            Near(Vector3.right * 3, shape.FindPositionAtAlphaWorld(0.0f));
        }

        [Fact]
        public void CachePointIntervalCachesPointsByLengthAndGivesTheNearest()
        {
            CachePointInterval cache = Make<CachePointInterval>();
            cache.Path = Combined().gameObject.AddComponent<ConnectPath>();
            Frames(1);
            // On the 40-unit combined spline, alpha 0.3 gets the cached point at alpha 0.25, which
            // is z 10, and alpha 0.6 gets z 20. That shows points cached every 10 units, each
            // returning the nearest one.
            CachePointInterval.CachePoint point = cache.GetCachedPoint(0.3f, 0);
            Assert.Equal(0.25f, point.Alpha, 3);
            Near(Vector3.forward * 10, point.Position);
            Near(Vector3.forward, point.Forward);
            Near(Vector3.forward * 20, cache.GetCachedPoint(0.6f, 0).Position);
        }

        [Fact]
        public void PlayerRidesAcrossJoinedPathsAndCountsDistance()
        {
            // Two 100-unit paths at speed 50. After 150 frames the player is on the second path at
            // z 150, and the per-frame distances add up to 150.
            Player player = Rider(Road(100.0f, 100.0f), 50.0f);
            Make<DistanceCounter>();
            float travelled = 0.0f;
            for (int i = 0; i < 150; i++)
            {
                EngineHost.Frame();
                travelled += JabSingleton<DistanceCounter>.Instance.DistanceTravelledLastFixedUpdate;
            }
            Assert.Same(Object.FindObjectOfType<PathConnecter>().Paths[1], player.Orbit.Path);
            Assert.Equal(150.0f, player.Position.z, 2);
            Assert.Equal(150.0f, travelled, 0);
        }

        [Fact]
        public void OrbiterCrossesJoinsBothWaysStopsAtEndsAndOffsetsSideways()
        {
            PathConnecter road = Road(100.0f, 100.0f);
            PathOrbiter orbit = Make<PathOrbiter>();
            orbit.Path = road.Paths[0];
            orbit.Connecter = road;
            // 150 units from the start falls halfway along the second path. Going back 120 units
            // reaches z 30 on the first path, and the orbiter clamps at alpha 0 at the start and
            // at z 200 at the end.
            orbit.OffsetByDistance(150.0f);
            Assert.Same(road.Paths[1], orbit.Path);
            Assert.Equal(0.5f, orbit.Alpha, 3);
            orbit.OffsetByDistance(-120.0f);
            Assert.Same(road.Paths[0], orbit.Path);
            Assert.Equal(0.3f, orbit.Alpha, 3);
            Near(Vector3.forward * 30, orbit.Position);
            orbit.OffsetByDistance(-50.0f);
            Assert.Equal(0.0f, orbit.Alpha);
            orbit.OffsetByDistance(500.0f);
            Assert.Same(road.Paths[1], orbit.Path);
            Near(Vector3.forward * 200, orbit.Position);
            // A side distance of 2 shifts the side position 2 units along x.
            orbit.SideDistance = 2.0f;
            Near(new Vector3(2, 0, 200), orbit.SidePathPosition);
        }

        [Fact]
        public void LinearAndEasedMovesLandExactlyOnTheirTargets()
        {
            BloodSplatter splatter = Make<BloodSplatter>();
            tk2dSprite blood = splatter.gameObject.AddComponent<tk2dSprite>();
            tk2dSprite logo = Make<tk2dSprite>("Logo");
            logo.transform.parent = Make<TitleScreen>().transform;
            Frames(1);
            // Setting the blood to red and the state to Playing, then stepping 60 frames, is
            // expected to fade the blood to alpha 0, grow ScaleY to 60 and hide the title logo.
            blood.color = Color.red;
            GameManager manager = JabSingleton<GameManager>.Instance;
            manager.State = GameManager.GameState.Playing;
            Frames(60);
            Assert.Equal(0.0f, blood.color.a);
            Assert.Equal(60.0f, splatter.ScaleY);
            Assert.False(logo.gameObject.activeSelf);
            // Going back to Initializing shows the logo again at full alpha after 60 frames.
            manager.State = GameManager.GameState.Initializing;
            Frames(60);
            Assert.Equal(1.0f, logo.color.a);
            Assert.True(logo.gameObject.activeSelf);
        }

        /// <summary>
        /// Each z becomes a knot with in and out handles one unit behind and ahead along z, on the
        /// single spline of a new shape.
        /// </summary>
        static MegaShape Shape(params float[] _Z)
        {
            MegaShape shape = Make<MegaShape>();
            MegaSpline spline = shape.NewSpline();
            foreach (float z in _Z)
            {
                Vector3 p = Vector3.forward * z;
                spline.knots.Add(new MegaKnot { p = p, invec = p - Vector3.forward, outvec = p + Vector3.forward });
            }
            return shape;
        }

        /// <summary>
        /// Shapes of 10 and 30 units, sharing the knot at z 10, combined into one.
        /// </summary>
        static CombineSplines Combined()
        {
            CombineSplines combine = Make<CombineSplines>();
            combine.Splines = new[] { Shape(0, 10), Shape(10, 40) };
            // The splines are read only after Combine has run.
            combine.Combine();
            return combine;
        }
    }
}
