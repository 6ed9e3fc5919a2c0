/*
 * Plays an animated comic panel. startAnim resets the tree, fog and three texts and starts the
 * front jitter. After 3 s, riseAndFade lifts the tree and fades the fog, and the end of the fog
 * fade starts a chain that fades in the title, then the game-by text, then the thanks text.
 * FixedUpdate runs the jitter and the noise texture swap, and Start caches the materials and rest
 * heights these steps use.
 */
using UnityEngine;

public class CFrame5 : MonoBehaviour
{
    public Transform front;
    public Transform tree;
    public GameObject fog;
    public TextMesh title;
    public TextMesh gameby;
    public TextMesh thanks;
    public MeshRenderer noize;
    public Texture[] ntexs;

    private Material fogmat;
    private Material noizeMat;
    /// <summary>
    /// fpos is reused for every jitter step with only y changed; oy is the front's rest height, and
    /// fogY is the fog height restored on replay.
    /// </summary>
    private Vector3 tpos, fpos;
    private float oy, fogY;
    private int ctex = 0;

    private int framesToShake = 0;

    bool up = false;
    bool shake = false;

    /// <summary>
    /// Writes go to the shared material, so every renderer using it sees the change; 1 keeps the
    /// fog fully shown until riseAndFade fades it.
    /// </summary>
    void Start()
    {
        fogmat = fog.GetComponent<MeshRenderer>().sharedMaterial;
        fogmat.SetFloat("_Value", 1);
        fogY = fog.transform.localPosition.y;

        fpos = front.localPosition;
        oy = fpos.y;

        tpos = tree.localPosition;

        noizeMat = noize.sharedMaterial;
    }

    /// <summary>
    /// Resets the tree, texts and, on a replay (after Start), the fog so the frame can replay; the
    /// rise and fog fade wait 3 seconds while the front shakes.
    /// </summary>
    public void startAnim()
    {
        tree.localPosition = new Vector3(tree.localPosition.x, 0.3f, tree.localPosition.z);
        if (fogmat != null)
        {
            fogmat.SetFloat("_Value", 1);
            fog.transform.localPosition = new Vector3(fog.transform.localPosition.x, fogY, fog.transform.localPosition.z);
        }
        shake = true;

        Invoke("riseAndFade", 3);

        Color transp = new Color(1, 1, 1, 0);
        title.color = transp;
        gameby.color = transp;
        thanks.color = transp;
    }

    /// <summary>
    /// Only the completion of the 3 s fog fade starts the text chain, so the title starts fading in
    /// 1 s after that, which is 7 s after startAnim.
    /// </summary>
    void riseAndFade()
    {
        LeanTween.moveLocalY(tree.gameObject, 1.03f, 16).setEase(LeanTweenType.easeOutCirc);

        // The target is read at this point, so each replay lifts the fog from fogY to fogY + 1.
        LeanTween.moveLocalY(fog, fog.transform.localPosition.y + 1, 3).setEase(LeanTweenType.easeInCirc);
        LeanTween.value(gameObject, 1, 0, 3).setEase(LeanTweenType.linear).setOnUpdate(onUpdateFogAlpha).setOnComplete(onCompleteFogAlpha);
    }

    private void onUpdateFogAlpha(float v)
    {
        fogmat.SetFloat("_Value", v);
    }

    private void onCompleteFogAlpha()
    {
        LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 2).setOnUpdate(onUpdateTitle).setOnComplete(onCompleteTitle).setDelay(1);
    }

    private void onUpdateTitle(Color c)
    {
        title.color = c;
    }

    private void onCompleteTitle()
    {
        LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 2).setOnUpdate(onUpdateGameby).setOnComplete(onCompleteGameby);
    }

    private void onUpdateGameby(Color c)
    {
        gameby.color = c;
    }

    private void onCompleteGameby() 
    {
        LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 2).setOnUpdate(onUpdateThanks).setOnComplete(onCompleteThanks);
    }

    private void onUpdateThanks(Color c)
    {
        thanks.color = c;
    }

    private void onCompleteThanks()
    {
        
    }

    void FixedUpdate()
    {
        if (shake)
        {
            framesToShake++;

            // The first toggle comes on the 8th step, and resetting the counter to 3 then toggles
            // every 5 steps, e.g. at steps 8, 13 and 18.
            if (framesToShake > 7)
            {
                // up starts false, so the front first drops 0.01 below oy.
                if (up)
                {
                    fpos.y = oy + 0.01f;
                }

                else
                {
                    fpos.y = oy - 0.01f;
                }

                up = !up;
                front.localPosition = fpos;

                framesToShake = 3;

                // Indices cycle 0, 1, 2, so ntexs needs at least three textures.
                noizeMat.mainTexture = ntexs[ctex];

                ctex++;

                if (ctex > 2)
                {
                    ctex = 0;
                }
            }
        }
    }
}
