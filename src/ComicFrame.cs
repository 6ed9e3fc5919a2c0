/*
 * Holds one comic frame's duration, which ComicContent reads, and an optional slide: startAnim
 * places front at from on the chosen axis and tweens it to to over slideTime.
 */
using UnityEngine;

public class ComicFrame : MonoBehaviour
{
    public enum Axe
    {
        X, Y, Z
    }

    public Transform front;
    public Axe dir;

    public float from, to;
    public float slideTime = 5;
    public float time = 6;

    void Start()
    {

    }

    public void startAnim()
    {
        // Z has no branch, so with dir set to Z nothing moves, the same as with no front.
        if (front == null) return;

        if (dir == Axe.X)
        {
            front.localPosition = new Vector3(from, front.localPosition.y, front.localPosition.z);

            LeanTween.moveLocalX(front.gameObject, to, slideTime);
        }

        if (dir == Axe.Y)
        {
            front.localPosition = new Vector3(front.localPosition.x, from, front.localPosition.z);
            LeanTween.moveLocalY(front.gameObject, to, slideTime);
        }
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
