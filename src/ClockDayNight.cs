/*
 * Swings a sun and a moon over 4 s at opposite points of a circle of radius 1.8 centred 1.46 below
 * the origin, and stops cz1 and cz2 when done.
 */
using UnityEngine;

public class ClockDayNight : MonoBehaviour
{
    public Transform sun, moon;
    public CFrame1Z cz1;
    public CFrame1Z cz2;

    float r = 1.8f;

    public void startAnim()
    {
        LeanTween.value(gameObject, 0, 1, 4).setOnUpdate(onTweenUpdate).setOnComplete(stopAnim).setEase(LeanTweenType.easeOutCirc);

        cz1.startAnim();
        cz2.startAnim();
    }

    public void onTweenUpdate(float v)
    {
        // The angle goes from 1 to -4.5 radians, 5.5 radians clockwise.
        v = 1 - v * 5.5f;

        sun.localPosition = new Vector3(r * Mathf.Cos(v), r * Mathf.Sin(v) - 1.46f, sun.localPosition.z);
        moon.localPosition = new Vector3(r * Mathf.Cos(v + Mathf.PI), r * Mathf.Sin(v + Mathf.PI) - 1.46f, sun.localPosition.z);
    }

    public void stopAnim()
    {
        cz1.stopAnim();
        cz2.stopAnim();
    }
}
