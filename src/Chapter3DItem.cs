/*
 * Runs one chapter tile in a 3D menu. form reads the chapter's star totals from Globals and sets
 * the progress bar, the lock and the texts to match. select and deselect highlight the tile with a
 * shader value, a frame and a pulsing scale, and only one tile is selected at a time. showOff
 * drops the tile into place with an elastic tween and starts a slow side-to-side sway, and the
 * pulse stays off while that tween runs. FixedUpdate then moves the sway and scrolls the box
 * texture while the tile is selected.
 */
using UnityEngine;

public class Chapter3DItem : MonoBehaviour {

    /// <summary>
    /// Shared by every tile, so selecting one tile clears the highlight on the tile selected before
    /// it.
    /// </summary>
    private static Chapter3DItem selItem;
    public int ind;
    public MeshRenderer boxMesh;
    public TextMesh starsText;
    public GameObject chapterLock;
    public Transform bar;
    public GameObject star;
    public TextMesh unlockText;
    public GameObject frame;
    private Material boxMat;
    private Vector2 boxTexOff = new Vector2();
    private bool selected = false;
    private bool showingOff = false;
    private Vector3 startPos;
    private Vector3 pos;
    private bool anim = false;

    [HideInInspector]
    public bool available = true;
    private bool forw = true;

    public void select()
    {
        // When this tile is already selItem, it is deselected first and then selected again, which
        // restarts its pulse.
        if (selItem != null)
        {
            selItem.deselect();
        }
        selected = true;
        boxMat.SetFloat("_Value", 0.05f);
        selItem = this;
        frame.SetActive(true);
        // While the drop-in tween runs, no pulse is started, because a scale tween on the same
        // object would compete with it.
        if (showingOff)
        {
            return;
        }
        // Scale goes from 1.02 to 1.06 over 0.5 s and then back, repeating until deselect cancels
        // it.
        LeanTween.value(gameObject, onTweenUpdate, 1.02f, 1.06f, 0.5f).setLoopType(LeanTweenType.pingPong);
    }

    public void deselect()
    {
        if (!selected)
        {
            return;
        }
        boxMat.SetFloat("_Value", 0f);
        selected = false;
        frame.SetActive(false);
        // During the drop-in, cancelling tweens on gameObject would also stop the drop, so only
        // the highlight is cleared.
        if (showingOff)
        {
            return;
        }
        LeanTween.cancel(gameObject);
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void onTweenUpdate(float v) {
        transform.localScale = new Vector3(v, v, v);
    }

    public void form() {
        int max = 45;
        int stars = Globals.getChapterStars(ind);
        starsText.text = stars + "/" + max;
        if (stars == 0)
        {
            bar.gameObject.SetActive(false);
        } else
        {
            bar.gameObject.SetActive(true);
            // Bar length is 6.2 × stars / 45 along local z. For example, 15 stars gives about
            // 2.07, and 45 stars gives 6.2.
            bar.localScale = new Vector3(bar.localScale.x, bar.localScale.y, 6.2f * stars / max);
        }
        int starsToUnlock = Globals.getChapterUnlockStars(ind);
        // A value of zero or less means no more stars are needed. That sets both the local flag
        // and the public available flag.
        bool unlocked = available = starsToUnlock <= 0;
        star.SetActive(unlocked);
        starsText.gameObject.SetActive(unlocked);
        chapterLock.SetActive(!unlocked);
        unlockText.gameObject.SetActive(!unlocked);
        unlockText.text = "stars to unlock: " + starsToUnlock;
    }

    internal void setDemoText()
    {
        unlockText.text = "Under Construction!";
    }

    public void showOff(float delay)
    {
        form();
        LeanTween.cancel(gameObject);
        // Tweens 0→1 over 1.5 s after the given delay. onUpdateTween turns that into a drop from 4
        // units above startPos.
        LeanTween.value(gameObject, 0f, 1f, 1.5f).setDelay(delay).setOnUpdate(onUpdateTween).setOnComplete(onCompleteTween).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
        Vector3 euler = transform.localRotation.eulerAngles;
        // Starting yaw is -10 + 100 × delay. For example, a delay of 0.05 gives -5°, so tiles with
        // more delay begin turned further.
        euler.y = -10f + delay * 20f * 5f;
        transform.localRotation = Quaternion.Euler(euler);
        startAnim();
        showingOff = true;
    }

    private void onUpdateTween(float v) {
        pos.x = startPos.x;
        pos.y = startPos.y + 4f*(1f-v);
        pos.z = startPos.z;
        transform.localPosition = pos;
    }

    private void onCompleteTween () {
        showingOff = false;
    }

    private void startAnim()
    {
        anim = true;
    }

    public void stopAnim()
    {
        anim = false;
    }

    void FixedUpdate () {
        if (anim)
        {
            Vector3 euler = transform.localRotation.eulerAngles;
            // eulerAngles reports y in [0, 360), so values above 180 are moved to a signed angle
            // before the ±10° limits are checked.
            if (euler.y > 180f)
            {
                euler.y = euler.y - 360f;
            }
            if (forw)
            {
                euler.y += 0.03f;
                if (euler.y > 10f)
                {
                    euler.y = 10f;
                    forw = false;
                }
            } else
                {
                    euler.y -= 0.03f;
                    if (euler.y < -10f)
                    {
                        euler.y = -10f;
                        forw = true;
                    }
                }
            transform.localRotation = Quaternion.Euler(euler);
        }
        if (selected)
        {
            // Scrolls the box texture down by 0.01 each fixed step while the tile is selected.
            boxTexOff.y -= 0.01f;
            boxMat.SetTextureOffset("_MainTex", boxTexOff);
        }
    }

    // Use this for initialization
    void Start () {
        // Renderer.material gives this renderer its own material, so the _Value changes affect
        // only this tile.
        boxMat = boxMesh.material;
        startPos = transform.localPosition;
    }
    
    void OnMouseEnter () {
        // In touch mode hovering does nothing, and locked tiles never react to hovering.
        if (!Gui3D.touchMode && available)
        {
            select();
        }
    }

    void OnMouseExit () {
        if (!Gui3D.touchMode && available)
        {
            deselect();
        }
    }
}
