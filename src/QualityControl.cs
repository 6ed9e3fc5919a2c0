/*
 * Switches the project quality level by index, and turns shadow receiving on or off for every
 * listed body renderer.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;

public class QualityControl : MonoBehaviour
{
    public GameObject complexWater;
    public GameObject simpleWater;
    public GameObject fastWater;
    public MeshRenderer[] bodies;

    public void setQuality(int v)
    {
      QualitySettings.SetQualityLevel(v);
    }

    private void bodyShads(bool v)
    {
      foreach(MeshRenderer mr in bodies)
      {
        mr.receiveShadows = v;
      }
    }
}
