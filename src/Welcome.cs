/*
 * Animates a welcome screen. A cab crosses over 30 s in a ping-pong loop, flipping horizontally at
 * each end through onCabTween, while its body jiggles 1 unit up and down and Update spins two
 * wheels. stopAnim halts both tweens and the wheels; reset restarts the tweens but leaves off
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Welcome : MonoBehaviour {

    public GameObject cabGO;
    public GameObject cabBody;

    public Transform whF;
    public Transform whB;

    private RectTransform rt;
    private RectTransform cabRT;

    private Vector3 cabScale;
    private bool off;

	void Start () {
        rt = GetComponent<RectTransform>();
        cabRT = cabBody.GetComponent<RectTransform>();
        cabScale = cabRT.localScale;
        reset();
    }

    public void reset() {
        // Starts half a cab width left of x = 0; the move covers rt's width plus one cab width, so
        // it ends half a cab width past rt's width.
        cabGO.transform.position = new Vector3(-0.5f * cabRT.rect.width, 0, 0);
        iTween.MoveBy(cabGO, iTween.Hash("x", rt.rect.width + cabRT.rect.width, "easeType", "linear", "loopType", "pingPong", "onCompleteTarget", gameObject, "onComplete", "onCabTween", "time", 30));
        iTween.MoveBy(cabBody, iTween.Hash("y", 1, "easeType", "linear", "loopType", "pingPong", "time", 0.05));
    }

    public void stopAnim() {
        off = true;
        iTween.Stop(cabGO);
        iTween.Stop(cabBody);
    }

    public void onCabTween() {
        // Negating the x scale mirrors the cab to face its new direction.
        cabScale.x = -cabScale.x;
        cabRT.localScale = cabScale;
    }

    private void Update () {
        if (off) {
            return;
        }
        whB.Rotate(new Vector3(0, 0, -2));
        whF.Rotate(new Vector3(0, 0, -2));
    }
}
