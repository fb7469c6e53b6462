using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Base of every test: a cleared world, cleared prefs and ad plug-ins, and builders for the few
    /// scene objects a test needs. A test fails when a script threw during its frames.
    /// </summary>
    public abstract class Scene : IDisposable
    {
        GameObject m_prefabs;

        protected Scene()
        {
            EngineHost.Reset();
            EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
            EngineHost.ClearPrefs();
            AdMobAndroid.Reset();
            ChartboostAndroid.Reset();
            SZAdManager.DoAds = true;
        }

        public virtual void Dispose()
        {
            Assert.Empty(EngineHost.Errors);
            EngineHost.Reset();
        }

        protected static void Frames(int _Count)
        {
            for (int i = 0; i < _Count; i++)
            {
                EngineHost.Frame();
            }
        }

        protected static void Near(Vector3 _Expected, Vector3 _Actual)
        {
            Assert.True((_Expected - _Actual).magnitude < 0.01f, _Expected.ToString("F3") + " != " + _Actual.ToString("F3"));
        }

        /// <summary>
        /// A new live object holding T.
        /// </summary>
        protected static T Make<T>(string _Name = null, Vector3 _Position = default(Vector3)) where T : Component
        {
            GameObject obj = new GameObject(_Name ?? typeof(T).Name);
            obj.transform.position = _Position;
            return obj.AddComponent<T>();
        }

        /// <summary>
        /// An object that stands for a prefab: active, under an inactive parent, so it is not live
        /// and Instantiate gives live copies.
        /// </summary>
        protected GameObject Prefab(string _Name)
        {
            if (m_prefabs == null)
            {
                m_prefabs = new GameObject("Prefabs");
                m_prefabs.SetActive(false);
            }
            GameObject obj = new GameObject(_Name);
            obj.transform.parent = m_prefabs.transform;
            return obj;
        }

        /// <summary>
        /// Straight road pieces along +z of the given lengths, joined and listed in a connecter.
        /// </summary>
        protected static PathConnecter Road(params float[] _Lengths)
        {
            PathConnecter connecter = Make<PathConnecter>();
            connecter.Paths = new ConnectPath[_Lengths.Length];
            for (int i = 0; i < _Lengths.Length; i++)
            {
                MegaShape shape = Make<MegaShape>("Path" + i);
                MegaSpline spline = shape.NewSpline();
                for (int knot = 0; knot < 2; knot++)
                {
                    Vector3 p = Vector3.forward * _Lengths[i] * knot;
                    spline.knots.Add(new MegaKnot { p = p, invec = p - Vector3.forward, outvec = p + Vector3.forward });
                }
                connecter.Paths[i] = shape.gameObject.AddComponent<ConnectPath>();
                if (i > 0)
                {
                    connecter.Paths[i].ConnectTo(connecter.Paths[i - 1].Shape);
                }
            }
            return connecter;
        }

        /// <summary>
        /// The player riding the first piece of the road at _Speed, with a bike that faces backwards
        /// as its model does, BikeForward along the road, a box on the Player layer, and the game
        /// manager.
        /// </summary>
        protected static Player Rider(PathConnecter _Road, float _Speed = 0.0f)
        {
            Player player = Make<Player>("Player");
            player.gameObject.layer = LayerMask.NameToLayer("Player");
            player.gameObject.AddComponent<BoxCollider>();
            player.Orbit = player.gameObject.AddComponent<PathOrbiter>();
            player.Orbit.Path = _Road.Paths[0];
            player.Orbit.Connecter = _Road;
            player.Orbit.Speed = _Speed;
            player.Bike = new GameObject("Bike");
            player.Bike.transform.parent = player.transform;
            player.Bike.transform.forward = Vector3.back;
            player.BikeForward = new GameObject("BikeForward").transform;
            player.BikeForward.parent = player.transform;
            Make<GameManager>().TargetPopulate = new GameObject("Targets").transform;
            return player;
        }

        /// <summary>
        /// The aim-marker camera with its marker prefab, the game camera it copies, and the fire
        /// button.
        /// </summary>
        protected ShotgunTargetManager Markers()
        {
            Make<GameCam>("GameCam", Vector3.up * 5.0f).gameObject.AddComponent<Camera>();
            Make<PowerButtonManager>().ShotGunFire = Button<JabUIObj>("Fire");
            ShotgunTargetManager markers = Make<Camera>("AimCam").gameObject.AddComponent<ShotgunTargetManager>();
            markers.Target = Prefab("Marker").AddComponent<ShotgunTarget>();
            markers.Target.gameObject.AddComponent<MeshRenderer>();
            return markers;
        }

        /// <summary>
        /// The value of T's private static tally _Name.
        /// </summary>
        protected static int Tally<T>(string _Name)
        {
            return (int)typeof(T).GetField(_Name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// A floor box on the RunningFloor layer, its top at y 0.
        /// </summary>
        protected static BoxCollider Floor()
        {
            BoxCollider floor = Make<BoxCollider>("Floor", Vector3.down * 0.5f);
            floor.gameObject.layer = LayerMask.NameToLayer("RunningFloor");
            floor.transform.localScale = new Vector3(4000.0f, 1.0f, 4000.0f);
            return floor;
        }

        /// <summary>
        /// A UI button T with a box, 10 units in front of a camera at the origin looking along +z.
        /// </summary>
        protected static T Button<T>(string _Name, Vector3 _Offset = default(Vector3)) where T : JabUIObj
        {
            T button = Make<T>(_Name, Vector3.forward * 10.0f + _Offset);
            button.gameObject.AddComponent<BoxCollider>();
            button.ObjectCamera = Camera.main ?? Make<Camera>("UICamera");
            return button;
        }

        /// <summary>
        /// Presses and releases the mouse over the object, a frame each.
        /// </summary>
        protected static void Click(Component _Target)
        {
            Vector3 screen = _Target.GetComponent<JabUIObj>().ObjectCamera.WorldToScreenPoint(_Target.transform.position);
            EngineHost.SetMouse(screen, true);
            EngineHost.Frame();
            EngineHost.SetMouse(screen, false);
            EngineHost.Frame();
        }
    }
}
