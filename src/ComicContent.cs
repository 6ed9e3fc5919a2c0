/*
 * Runs a comic sequence. startComic switches to the comic camera and steps through frames with
 * nextFrame, showing each for its own time. A white overlay fades out at the start, covers a clock
 * interlude near the end of frame 1, and fades in at the end before endComic runs. endComic starts
 * the level for type 0 and otherwise calls showWin, and clicking the object named Skip cuts
 * straight to the final fade.
 */
using UnityEngine;

public class ComicContent : MonoBehaviour
{
    public Camera cam;
    public GameObject back;
    public GameObject front;
    public ComicFrame[] frames;
    public ClockDayNight clock;
    public int type;

    Material frontMat;
    private int currentFrame;
    /// <summary>
    /// skipComic sets this so repeated clicks start only one final fade; endComic clears it so the
    /// comic can run again.
    /// </summary>
    bool skipping;
    float maxWhite = 1;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                string hitName = hit.transform.gameObject.name;

                switch (hitName)
                {
                    case "Skip":
                        skipComic();
                        break;
                }
            }
        }
    }

    public void startComic()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        Globals.game.gui.comicModeOn();

        resize();

        frontMat = front.GetComponent<MeshRenderer>().sharedMaterial;

        Globals.game.scene.camSwitcher.setCamera("comic", false);

        gameObject.SetActive(true);

        for (int i = 0; i < frames.Length; i++)
        {
            frames[i].gameObject.SetActive(false);
        }

        // nextFrame advances before showing, so -1 makes it show frame 0 and also triggers the
        // opening whiteout.
        currentFrame = -1;

        nextFrame();

        if (clock != null)
        {
            clock.gameObject.SetActive(false);
        }

        if (type == 0)
        {
            Globals.game.setMusic(Globals.game.comicMusic);
        }

        else
        {
            Globals.game.setMusic(Globals.game.menuMusic);
        }
    }

    public void skipComic()
    {
        if (skipping)  return;

        skipping = true;
        // Cancels any pending nextFrame, whiteinout, afterClock or whitein, so no later frame or
        // fade fires during the skip.
        CancelInvoke();
        frames[currentFrame].gameObject.SetActive(false);
        whitein();
    }

    void nextFrame()
    {
        if (currentFrame == -1)
        {
            whiteout();
        }

        if (currentFrame >= 0)
        {
            frames[currentFrame].gameObject.SetActive(false);
        }

        currentFrame++;

        frames[currentFrame].gameObject.SetActive(true);
        frames[currentFrame].startAnim();

        // Frames 0 to 3 also get their own content animation. Only frame 0's component is
        // optional, while frames 1 to 3 must carry CFrame1, CFrame2 and CFrame3.
        if (currentFrame == 0)
        {
            CFrame5 ccontent = frames[currentFrame].gameObject.GetComponent<CFrame5>();

            if (ccontent != null)
            {
                ccontent.startAnim();
            }
        }

        if (currentFrame == 1)
        {
            CFrame1 ccontent = frames[currentFrame].gameObject.GetComponent<CFrame1>();
            ccontent.startAnim();
        }

        if (currentFrame == 2)
        {
            CFrame2 ccontent = frames[currentFrame].gameObject.GetComponent<CFrame2>();
            ccontent.startAnim();
        }

        if (currentFrame == 3)
        {
            CFrame3 ccontent = frames[currentFrame].gameObject.GetComponent<CFrame3>();
            ccontent.startAnim();
        }

        if (currentFrame < frames.Length - 1)
        {
            Invoke("nextFrame", frames[currentFrame].time);

            // The clock interlude takes 4.5 s (0.5 s in, 3.5 s held, 0.5 s out) and starts 4 s
            // before the frame ends. afterClock and the switch to frame 2 therefore both happen at
            // the frame's end, under full white.
            if (currentFrame == 1)
            {
                Invoke("whiteinout", frames[currentFrame].time - 4);
            }
        }

        else
        {
            // Starting 0.5 s early matches whitein's 0.5 s fade, so with time 6 the fade starts at
            // 5.5 s and endComic runs at 6 s.
            Invoke("whitein", frames[currentFrame].time - .5f);
        }
    }

    void endComic()
    {
        CancelInvoke();

        frames[currentFrame].gameObject.SetActive(false);

        Globals.game.scene.camSwitcher.setCamera("gui", false);
        front.SetActive(false);

        if (type == 0)
        {
            Globals.game.setMusic(Globals.game.ambient);
            Globals.game.startLevel();
        }

        else
        {
            Globals.game.setMusic(Globals.game.ambient);
            Globals.game.scene.camSwitcher.setCamera("cinema", false);
            Globals.game.showWin();
        }

        gameObject.SetActive(false);
        Globals.game.gui.comicModeOff();
        skipping = false;
    }

    void whiteout()
    {
        front.SetActive(true);

        onUpdateWhite(new Color(1, 1, 1, maxWhite));   

        // The overlay is set to full white at once and held for 0.3 s before fading over 2 s,
        // after which onCompleteWhite hides it.
        LeanTween.value(gameObject, onUpdateWhite, new Color(1, 1, 1, maxWhite), new Color(1, 1, 1, 0), 2).setDelay(.3f).setOnComplete(onCompleteWhite);
    }

    void whitein()
    {
        // Stops white tweens still running on this object, such as the opening fade, so they
        // cannot overwrite the fade to white.
        LeanTween.cancel(gameObject);
        front.SetActive(true);        
        onUpdateWhite(new Color(1, 1, 1, 0));

        LeanTween.value(gameObject, onUpdateWhite, new Color(1, 1, 1, 0), new Color(1, 1, 1, maxWhite), .5f).setOnComplete(endComic);
    }

    void whiteinout()
    {
        if (clock != null)
        {
            clock.startAnim();
        }

        front.SetActive(true);
        onUpdateWhite(new Color(1, 1, 1, 0));
        
        LeanTween.value(gameObject, onUpdateWhite, new Color(1, 1, 1, 0), new Color(1, 1, 1, maxWhite), .5f).setOnComplete(onCompleteWhiteIn);
    }

    private void onCompleteWhiteIn()
    {
        if (clock != null)
        {
            clock.gameObject.SetActive(true);
        }

        Invoke("afterClock", 3.5f);
    }

    private void afterClock()
    {
        if (clock != null)
        {
            clock.gameObject.SetActive(false);
        }

        LeanTween.value(gameObject, onUpdateWhite, new Color(1, 1, 1, maxWhite), new Color(1, 1, 1, 0), .5f).setOnComplete(onCompleteWhite);
    }

    private void onUpdateWhite(Color v)
    {
        frontMat.SetColor("_Color", v);
    }

    private void onCompleteWhite()
    {
        front.SetActive(false);
    }

    public void resize()
    {
        // Scales relative to 16:9. For example, a 4:3 camera gives sc = 0.75, so the overlay and
        // background become 12 by 6.75.
        float sc = cam.aspect / 1.777778f;

        transform.localScale = new Vector3(sc, sc, 1);
        front.transform.localScale = new Vector3(16 * sc, 9 * sc, 1);
        back.transform.localScale = front.transform.localScale;
    }
}
