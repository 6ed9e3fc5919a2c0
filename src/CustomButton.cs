/*
 * Tints a UI image and/or text for hover and press, shows a hand cursor while the pointer is over
 * it, and plays a click sound from the AudioSource on the object named "_Gui".
 */
using UnityEngine;

public class CustomButton : MonoBehaviour {
	
	public Texture2D handCursor;
	
	public UnityEngine.UI.Image image;
	public UnityEngine.UI.Text orText;
	
	public Color overTint;
	public Color downTint;
	
	AudioSource asc;
	
	Color restColor = new Color( 1, 1, 1, 1 );
	
	bool inside = false;
	
	Vector2 hotPoint = new Vector2(6, 0);
	
	bool chcurs = true;
    
	void Start() {
		asc = GameObject.Find("_Gui").GetComponent<AudioSource>();
		
		// If both are assigned, the text's colour wins as the rest colour, and that colour is then
		// applied to both.
		if(image!=null) restColor = image.color;
		if(orText!=null) restColor = orText.color;
	}
	
	public void mouseDown() {
		setColor( downTint );
	}
	
	/// <summary>
	/// On release the tint goes back to the hover colour if the pointer is still inside, otherwise
	/// to the rest colour.
	/// </summary>
	public void mouseUp() {
		if( inside ) setColor( overTint );
		else setColor( restColor );
	}

    void setColor(Color c) {
		if(image!=null) image.color = c;
		if(orText!=null) orText.color = c;
	}

	public void mouseEnter() {
		if(chcurs) Cursor.SetCursor (handCursor, hotPoint, CursorMode.Auto);
		setColor( overTint );
		inside = true;
	}
	
	public void mouseExit() {
		if(chcurs) Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);
		setColor( restColor );
		inside = false;
	}
	
	public void onClick() {
		// Plays the source's own assigned clip, so every button shares one sound.
		if(asc!=null) asc.PlayOneShot(asc.clip); 
	}

}
