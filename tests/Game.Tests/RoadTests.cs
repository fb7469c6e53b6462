using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RoadTests : Scene
    {
        [Fact]
        public void PlayerRidesAcrossJoinedPathsAndCountsDistance()
        {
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
    }
}
