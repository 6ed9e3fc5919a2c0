/*
 * Gives an on-screen button press feedback. Pressing moves it 4 units down and lowers its alpha to
 * 0.55. Releasing restores the position and colour saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchButton : MonoBehaviour
{
	private Image img;

	private Color ocol;

	private Color ncol;

	private Vector3 opos;

	private Vector3 npos;

	public TouchButton()
	{
	}

	public void onPress()
	{
		base.transform.localPosition = this.npos;
		this.img.color = this.ncol;
	}

	public void onRelease()
	{
		base.transform.localPosition = this.opos;
		this.img.color = this.ocol;
	}

	private void Start()
	{
		this.img = base.GetComponent<Image>();
		this.ocol = this.img.color;
		this.ncol = this.img.color;
		this.ncol.a = 0.55f;
		this.opos = base.transform.localPosition;
		this.npos = base.transform.localPosition;
		// Changes only y of the stored pressed position.
		this.npos.y = this.npos.y - 4f;
	}

	private void Update()
	{
	}
}
