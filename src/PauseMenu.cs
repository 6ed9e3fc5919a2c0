/*
 * Toggles a settings panel and keeps the settings button's sprites in step with it. While the
 * panel is open, the highlighted sprite is the pressed one, so the button looks held. Start hides
 * the panel, so it begins closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
	public GameObject settingsPanel;

	public Sprite pauseBtn;

	public Sprite pauseBtnPressed;

	public Button settBtn;

	private bool settShown;

	private SpriteState spst;

	public PauseMenu()
	{
	}

	public void showSettings()
	{
		this.settShown = true;
		this.settingsPanel.SetActive(true);
		this.spst.highlightedSprite = this.pauseBtnPressed;
		this.spst.pressedSprite = this.pauseBtnPressed;
		this.settBtn.spriteState = this.spst;
	}

	public void hideSettings()
	{
		this.settShown = false;
		this.settingsPanel.SetActive(false);
		this.spst.highlightedSprite = this.pauseBtn;
		this.spst.pressedSprite = this.pauseBtnPressed;
		this.settBtn.spriteState = this.spst;
	}

	public void toggleSettings()
	{
		if (this.settShown)
		{
			this.hideSettings();
		}
		else
		{
			this.showSettings();
		}
	}

	private void Start()
	{
		this.hideSettings();
	}

	private void Update()
	{
	}
}
