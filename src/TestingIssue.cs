/*
 * Creates two two-second move tweens toward opposite targets and pauses both right away. It then
 * resumes the first on the A key and the second on D, keeping their ids for those calls.
 */
using UnityEngine;

public class TestingIssue : MonoBehaviour {
    LTDescr lt;
    LTDescr ff;
    int id;
    int fid;

    void Start () {
		LeanTween.init();

        lt = LeanTween.move(gameObject, 100.0f*Vector3.one, 2.0f);
        id = lt.id;
        LeanTween.pause(id);

        ff = LeanTween.move(gameObject, Vector3.zero, 2.0f);
        fid = ff.id;
        LeanTween.pause(fid);

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A)) {
            LeanTween.resume(id);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            LeanTween.resume(fid);
        }

    }
}
