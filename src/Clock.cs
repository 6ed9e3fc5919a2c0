/*
 * Start poses the hands at 300 and 90 degrees. startAnim turns arrow1 back a quarter turn and
 * arrow2 back one and a half turns over 3 s, runs cz1 and cz2 meanwhile, and stops them when
 * arrow1's tween completes.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{
    public GameObject arrow1;
    public GameObject arrow2;
    public CFrame1Z cz1;
    public CFrame1Z cz2;

    void Start()
    {
        arrow1.transform.localEulerAngles = new Vector3(arrow1.transform.localEulerAngles.x, arrow1.transform.localEulerAngles.y, 300);
        arrow2.transform.localEulerAngles = new Vector3(arrow2.transform.localEulerAngles.x, arrow2.transform.localEulerAngles.y, 90);
    }

    public void startAnim()
    {
        float time = 3;
        LeanTween.rotateAroundLocal(arrow1, new Vector3(0, 0, 1), -90, time).setOnComplete(stopAnim);
        LeanTween.rotateAroundLocal(arrow2, new Vector3(0, 0, 1), -540, time);

        cz1.startAnim();
        cz2.startAnim();
    }

    public void stopAnim()
    {
        cz1.stopAnim();
        cz2.stopAnim();
    }
}
