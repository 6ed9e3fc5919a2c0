/*
 * Scatters twelve copies of a template image from a spot near this object, each drifting right and
 * down while spinning and fading out over about 0.4 seconds. The copies are made on the first
 * burst and reused by every later one, so restarting a burst first stops the running coroutines
 * and repositions the same pieces.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class Burst : MonoBehaviour {

	public Image baseImg;
	
	/// <summary>
	/// The reusable pieces. It stays null until the first burst(), which OnDisable relies on to
	/// skip hiding.
	/// </summary>
	Image[] all;
	
	const int n = 12;
	const float t = 0.4f;
	
	public void burst() {
		if(all==null) init();
		// A burst still flying would drive the same pieces.
		StopAllCoroutines();
		reset();
		
		for(int j=0; j<n; j++) {
			StartCoroutine(fly( all[j] ));
		}
	}
	
	/// <summary>
	/// Each piece gets its own random drift of 2 to 6 units per step on each axis and a spin of 4
	/// to 12 degrees per step.
	/// </summary>
	IEnumerator fly( Image targ) {
		
		Color c = targ.color;
		Vector3 p = targ.transform.localPosition;
		
		float vx = 2+4*Random.value;
		float vy = 2+4*Random.value;
		float vr = 4+8*Random.value;
		
		// Alpha falls from 1 by 0.05 per step, giving about 20 steps of t*0.05 = 0.02 s each. The
		// final assignment below makes sure the piece ends fully transparent.
		for( float f=1; f>=0; f -= 0.05f ) {
			p.x += vx;
			p.y -= vy;
			
			targ.transform.Rotate( 0.0f, 0.0f, vr );
			targ.transform.localPosition = p;
			
			c.a = f;
			targ.color = c;
			
			yield return new WaitForSeconds( t*0.05f );
		}
		
		c.a = 0;
		targ.color = c;
	}
	
	void OnDisable() {
		if(all==null) return;
		
		for(int j=0; j<n; j++) all[j].gameObject.SetActive(false);
	}
	
	void reset() {
		float rng = 20;
		
		for(int j=0; j<n; j++) {
			// Each piece restarts within ±20 units of the centre with the template's colour, which
			// restores the alpha that fly drove to zero.
			all[j].transform.localPosition = new Vector3(Random.Range(-rng, rng), Random.Range(-rng, rng), 0.0f);
			all[j].color = baseImg.color;
			all[j].gameObject.SetActive(true);
		}
	}
	
	void init() {
		all = new Image[n];
		
		for(int j=0; j<n; j++) {
			all[j] = Instantiate( baseImg );
			all[j].gameObject.SetActive(true);
			all[j].transform.SetParent( transform );
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
