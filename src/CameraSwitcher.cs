/*
 * Keeps one entry of cameras active at a time and points current and WaterWave.cam at it. The
 * entries are used by index: 0 first-person, 1 third-person, 2 cinematic, 3 GUI and 4 comic. In
 * first-person the driver's face is hidden by swapping the shader of the second shared material on
 * slowSkin; other views and OnApplicationQuit put the original shader back. Globals.playerCam
 * remembers the last player view ("seat" or "back") so the cinematic camera can start from it and
 * backToPlayerCam can return to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;

public class CameraSwitcher : MonoBehaviour {
    /* Controls in game camera switching routines (first-person, third person, cinematic) */

	public Camera[] cameras;
    public GameObject slow;
    public GameObject slowAnim;
    public GameObject slowFace;
    public SkinnedMeshRenderer slowSkin;
    public Shader nothing;
    private Shader original;
    private Material faceSkin;
	/// <summary>
	/// Index into cameras of the view last chosen; it starts at third-person.
	/// </summary>
	private int ind = 1;

	[HideInInspector]
	public Camera current;
    
	/// <summary>
	/// Blur effects of cameras 0 to 2, filled in Start, so cameras needs at least three entries.
	/// </summary>
	private BlurOptimized[] bos=new BlurOptimized[3];
    private bool cinTarget = true;
    private bool cinRailed = true;

    /// <summary>
    /// The material is shared rather than a per-renderer copy, so the original shader is kept here
    /// to be put back later.
    /// </summary>
    void initSkin() { // Hack to control face visibility without changing model's material
        faceSkin = slowSkin.sharedMaterials[1];
        original = faceSkin.shader;
    }

    /// <summary>
    /// Puts the face shader back so the shared material does not stay swapped once the game ends.
    /// </summary>
    void OnApplicationQuit() {
        Debug.Log("On exit");
        faceSkin.shader = original;
    }

    private void Start() {
        for (int i = 0; i < bos.Length; i++) {
            bos[i]=cameras[i].GetComponent<BlurOptimized>();
        }
    }

    /// <summary>
    /// Turns the blur on or off for the first-person, third-person and cinematic cameras together.
    /// </summary>
    public void pauseBlur(bool v) {
        for (int i = 0; i < bos.Length; i++) {
            bos[i].enabled=v;
        }
    }

    public void setCamera(string v,bool deb=false) {
        if (v == "first") { ind = 0; }
        if (v == "third") { ind = 1; }
        if (v == "cinema") { ind = 2; }
        if (v == "gui") { ind = 3; }
        if (v == "comic") { ind = 4; }

        // Every other camera is switched off first, and the chosen one is switched on at the end.
        for (int i = 0; i < cameras.Length; i++) {
            if (ind != i) { cameras[i].gameObject.SetActive(false); }
        }
        // First-person hides the face object and gives the face material the nothing shader.
        // initSkin runs on first use in either branch.
        if (ind == 0) {
            Globals.playerCam = "seat";
            slowFace.SetActive(false);
            if (faceSkin == null) { initSkin(); }
            
            faceSkin.shader = nothing;
        }
        else
        {
            slowFace.SetActive(true);
            if (faceSkin == null) { initSkin(); }
            faceSkin.shader =original;
        }
        // The GUI view shows the static model and hides the animated one, and every other view
        // does the reverse.
        if (ind == 3) {
            slow.SetActive(true);
            slowAnim.SetActive(false);
        }
        else
        {
            slow.SetActive(false);
            slowAnim.SetActive(true);
        }
        if (ind == 1) {
            Globals.playerCam = "back";
        }
        // The cinematic camera starts where the last player camera was. For example, after
        // first-person (playerCam "seat") it takes camera 0's position.
        if (ind == 2) {
            if (Globals.playerCam == "back") {
                cameras[2].transform.position = cameras[1].transform.position;
            }
            else
            {
                cameras[2].transform.position = cameras[0].transform.position;
            }
            
        }
        if (!cameras[ind].gameObject.activeSelf) {
            cameras[ind].gameObject.SetActive(true);
        }
        current = cameras[ind];
        WaterWave.cam = current.transform;
    }

	public void toggleFirstThird() {
        // Does nothing while the cinematic camera is active, so cinema has to be left through
        // toggleCinema or cinemaOff.
        if (cameras[2].gameObject.activeSelf) { return; }
		if (cameras[0].gameObject.activeSelf) {
			setCamera("third");
		} else {
			setCamera("first");
		}
        WaterWave.cam = current.transform;
	}

    /// <summary>
    /// With deb set, entering cinema also turns on Globals.freeCams, and leaving cinema always
    /// clears it.
    /// </summary>
    public void toggleCinema(bool deb=false) {
        if (cameras[2].gameObject.activeSelf)
        {
            backToPlayerCam();
            Globals.freeCams=false;
        }
        else {
            setCamera("cinema",deb);
            if (deb) {
                Globals.freeCams = true;
            }
            
        }
    }

    public void cinemaTargetToggle() { // Toggles target camera script
        LookAtSimple las=cameras[2].gameObject.GetComponent<LookAtSimple>();
        las.enabled = !las.enabled;
        MouseControl lac = cameras[2].gameObject.GetComponent<MouseControl>();
        // After the flip, mouse control takes the opposite state to the look-at script, so only
        // one of them drives the camera.
        lac.enabled = !las.enabled;
    }

    public void cinemaRailedToggle() { // Toggles railed camera script
        CameraRails rails = cameras[2].gameObject.GetComponent<CameraRails>();
        rails.enabled = !rails.enabled;
    }

    public void cinemaRailType(int t) { 
        CameraRails rails = cameras[2].gameObject.GetComponent<CameraRails>();
        rails.type = t;
    }

    public void cinemaDOFToggle() {
        DepthOfField dof=cameras[2].gameObject.GetComponent<DepthOfField>();
        dof.enabled = !dof.enabled;
    }

    public void cinemaDOF(bool v=false) {
        DepthOfField dof = cameras[2].gameObject.GetComponent<DepthOfField>();
        // Each call moves the focal size by 0.01, up when v is true and down otherwise.
        if (v) { dof.focalSize += 0.01f; } else { dof.focalSize -= 0.01f; }
    }

    public void cinemaSSAOToggle() {
        ScreenSpaceAmbientOcclusion ssao = cameras[2].gameObject.GetComponent<ScreenSpaceAmbientOcclusion>();
        ssao.enabled = !ssao.enabled;
    }

    /// <summary>
    /// Resets the cinematic camera to look-at targeting, with mouse control and rails off.
    /// </summary>
    public void cinemaDefault() {
        LookAtSimple las = cameras[2].gameObject.GetComponent<LookAtSimple>();
        las.enabled = true;
        MouseControl lac = cameras[2].gameObject.GetComponent<MouseControl>();
        lac.enabled = false;
        CameraRails lar = cameras[2].gameObject.GetComponent<CameraRails>();
        lar.enabled = false;
    }

	public void cinemaOff() {
        // While free cams mode is on and cinema is shown, this call is ignored and only
        // toggleCinema leaves it.
        if (Globals.freeCams&&ind==2) { return; }
        backToPlayerCam();        
	}

    /// <summary>
    /// Returns to third-person when playerCam is "back", otherwise to first-person.
    /// </summary>
    private void backToPlayerCam() {
        if (Globals.playerCam == "back")
        {
            setCamera("third");
        }
        else
        {
            setCamera("first");
        }
    }
}
