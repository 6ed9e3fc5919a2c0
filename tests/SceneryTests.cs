/*
 * Checks that the comic and the race move scenery: a cloud and the comic clock's sun change while
 * the comic and a short drive play, water waves face opposite the camera's forward direction, and
 * the two brake lights stay off while driving and turn on while DownArrow is held.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void comicAndRaceMoveCloudsClockSunWavesAndBrakeLight()
    {
        using (Session s = new Session())
        {
            s.run("wait 6", "press Return", "wait 1", "press Return", "wait 1", "press Return", "wait 1");
            Transform cloud = Object.FindObjectOfType<AbstractCloud>().transform.GetChild(0);
            float cloudZ = cloud.localPosition.z;
            Transform sun = Object.FindObjectOfType<ComicContent>().clock.sun;
            Vector3 sunAt = sun.localPosition;
            s.run("wait 11", "press Escape", "wait 3", "hold UpArrow 60");
            Assert.NotEqual(cloudZ, cloud.localPosition.z);
            Assert.NotEqual(sunAt, sun.localPosition);
            // A dot product of -1 means the wave points straight back toward the camera.
            Assert.Equal(-1f, Vector3.Dot(Object.FindObjectOfType<WaterWave>().transform.forward, WaterWave.cam.forward), 3);
            Renderer[] lights = Object.FindObjectOfType<BrakeLight>().GetComponentsInChildren<Renderer>();
            Assert.True(lights.Length == 2 && lights.All(r => !r.enabled));
            s.run("hold DownArrow 10");
            Assert.True(lights.All(r => r.enabled));
        }
    }
}
