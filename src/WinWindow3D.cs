/*
 * Shows the race results window. It sets the title from the stars earned, shows the time against
 * the previous best, and marks the stars one by one with sound and particles. It then drops the
 * window in and springs its buttons into place. setOldTime should come before updateContent, which
 * compares against that value and then takes the new best. The third button is enabled or disabled
 * depending on whether the next level can be played.
 */
using UnityEngine;
using System.Collections;

public class WinWindow3D : MonoBehaviour {

    public MeshRenderer[] stars;
	public ParticleSystem[] starsPS;
	public GameObject wheel;
	public Material starMat;
	public Material starEmptyMat;
	public AudioClip winSound;
	public AudioClip starSound;
	public TextMesh title;
	public TextMesh newBest;
	public TextMesh time;
	public TextMesh bestTime;
	public Material windowMat;
	public Material windowDisMat;
	public MeshRenderer[] btns;

    AudioSource audioSource;

    /// <summary>
    /// Until setOldTime is called, any race time counts as a new best.
    /// </summary>
    float oldBest = ConstStorage.VERY_BIG_TIME;
    int maxburst;
    /// <summary>
    /// cburst and maxburst bound the stars that starsDrop lights, from cburst up to maxburst - 1.
    /// </summary>
    int cburst=1;
    float origY;
    float[] borigZ = new float[3];
	
	void Start () {
        audioSource = GetComponent<AudioSource>();
        // The window caches its start position and then hides itself until a race ends.
        gameObject.SetActive(false);
        origY = transform.localPosition.y;
        for(int j=0; j<3; j++) borigZ[j] = btns[j].transform.localPosition.z;
	}

    public void setOldTime(float v) {
        // A level with no recorded time is treated as having a very large best, so the first
        // finish is always a new best.
        if(v==LevelData.EMPTY_TIME) v = ConstStorage.VERY_BIG_TIME;
        oldBest = v;
    }

    public void updateContent() {
        int n = Globals.lastRace.stars;
        int oldN = Globals.lastRace.oldStars;
        
		// The hint appears on the last level of a chapter, when (cLevel+1) is a multiple of
		// levelsInChapter, and only the first time it earns stars.
		if((Globals.cLevel+1)%Globals.levelsInChapter==0 && n!=0 && oldN==0) Globals.game.gui.showHintUp(1);
		
		if(Globals.lastRace.pit) wheel.SetActive(true);
		else wheel.SetActive(false);
		
        // The comparison and best-time text use the previous best, which is replaced only
        // afterwards.
        if(Globals.lastRace.time<oldBest) newBest.gameObject.SetActive(true);
        else newBest.gameObject.SetActive(false);
		time.text = "Time:        "+Globals.fframesToTime(Globals.lastRace.time);
		bestTime.text = "Best time:  "+Globals.fframesToTime(oldBest);
		oldBest = Globals.lastRace.bestTime;
		
		if(audioSource==null) audioSource = GetComponent<AudioSource>();
        audioSource.PlayOneShot(winSound);
        
        // The title follows the star count: 0 gives "FINISH!" and 4 gives "GOLD WHEEL!". Other
        // values leave the title unchanged.
        if(n==0) title.text = "FINISH!";
        if(n==1) title.text = "NOT BAD!";
        if(n==2) title.text = "GOOD!";
        if(n==3) title.text = "AWESOME!";
        if(n==4) title.text = "GOLD WHEEL!";
        
        // All four stars are emptied before the drop refills the first n of them.
        for(int j=0; j<4; j++) stars[j].material = starEmptyMat;
        cburst=0;
        maxburst = n;
        StartCoroutine(starsDrop());
        
        nextAvailability();
        
        // The buttons spring into place one after another, as in the pause window, on unscaled
        // time.
        for(int j=0; j<3; j++) {
			LeanTween.cancel(btns[j].gameObject);
    		btns[j].transform.localPosition = new Vector3(btns[j].transform.localPosition.x, btns[j].transform.localPosition.y, borigZ[j]+0.3f);
			LeanTween.moveLocalZ(btns[j].gameObject, borigZ[j], 1.5f+0.5f*j).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
		}
		
		LeanTween.cancel(gameObject);
		transform.localPosition = new Vector3(transform.localPosition.x, origY+6, transform.localPosition.z);
		LeanTween.moveLocalY(gameObject, origY, 1.0f).setEase(LeanTweenType.easeOutElastic).setUseEstimatedTime(true);
    }

    /// <summary>
    /// Each star lights after 0.5 s, so three stars take 1.5 s. Volume is lowered during the drop
    /// and restored afterwards.
    /// </summary>
    IEnumerator starsDrop() {        
       	audioSource.volume = 0.35f*SoundControl.effectsVolume;
        for(int j=cburst; j<maxburst; j++) {
            yield return new WaitForSeconds(0.5f);

            stars[j].material = starMat;
            audioSource.PlayOneShot(starSound);
            starsPS[j].Emit(30);

            // The fourth star (index 3) gets no spin.
            if(j!=3) {
                Transform tr = stars[j].gameObject.transform;
                float rz = tr.localRotation.eulerAngles.z;
                // The star is turned by rz-90 and then tweened back to rz. With rz=0 it starts at
                // -90 degrees and springs to 0.
                tr.Rotate(0, 0, rz-90);
				LeanTween.rotateZ(stars[j].gameObject, rz, 1.0f).setEase(LeanTweenType.easeOutElastic);
            }
        }
       	audioSource.volume = 1.0f*SoundControl.effectsVolume;
		
    }
    
    public void nextAvailability() {
        bool avail = Globals.getLevelAvailability(Globals.cLevel+1);
        if(avail) {
            LevelData l = Globals.currentLevel;
            // A level with type 1 and ind 3 never offers a next level.
            if(l.type==1 && l.ind==3) {
                avail = false;
            }
        }

        if(avail) {
            btns[2].material = windowMat;
            // The button's object name changes with its material, from "NextBox" to "NextBoxDis"
            // when disabled.
            btns[2].name = "NextBox";
        }
        else {
            btns[2].material = windowDisMat;
            btns[2].name = "NextBoxDis";
        }
    }
}
