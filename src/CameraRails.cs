using UnityEngine;

/// <summary>
/// While enabled, keeps the cinema camera on a straight rail along the track beside the car,
/// following the car's z; type 0 takes the rail on the right, 1 the one on the left. The rail is
/// laid where the car is on the first frame after enabling.
/// </summary>
public class CameraRails : MonoBehaviour
{
    public int type = 0;
    public float side = 6f;
    public float height = 2f;

    Vector3 origin;
    bool railed;

    void OnEnable()
    {
        railed = false;
    }

    void LateUpdate()
    {
        Vector3 car = Globals.playerCar.transform.position;
        if (!railed)
        {
            origin = car;
            railed = true;
        }
        float x = type == 0 ? side : -side;
        transform.position = new Vector3(origin.x + x, origin.y + height, car.z);
    }
}
