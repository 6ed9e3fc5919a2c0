/*
 * Swaps matching pairs of hint images between gamepad and keyboard versions. Both arrays are
 * indexed up to the length of picsGamepad, so picsKeyboard needs at least that many entries.
 */
using UnityEngine;

public class KeyHintsInGame : MonoBehaviour
{
	public GameObject[] picsGamepad;

	public GameObject[] picsKeyboard;

	public KeyHintsInGame()
	{
	}

	public void switchToGamepad()
	{
		for (int i = 0; i < this.picsGamepad.Length; i++)
		{
			this.picsGamepad[i].SetActive(true);
			this.picsKeyboard[i].SetActive(false);
		}
	}

	public void switchToKeyboard()
	{
		for (int i = 0; i < this.picsGamepad.Length; i++)
		{
			this.picsGamepad[i].SetActive(false);
			this.picsKeyboard[i].SetActive(true);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
