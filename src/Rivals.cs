using UnityEngine;

/// <summary>
/// The rival cars of a race.
/// </summary>
public class Rivals : MonoBehaviour
{
    public CarRivalController[] cars = new CarRivalController[0];

    public void on()
    {
        foreach (CarRivalController c in cars) c.gameObject.SetActive(true);
    }

    public void off()
    {
        foreach (CarRivalController c in cars) c.gameObject.SetActive(false);
    }

    public void setStart(Transform start)
    {
        foreach (CarRivalController c in cars) c.start = start;
    }

    public void reset()
    {
        foreach (CarRivalController c in cars) c.reset();
    }

    public void go()
    {
        foreach (CarRivalController c in cars) c.go();
    }
}
