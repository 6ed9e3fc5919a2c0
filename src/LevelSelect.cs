/*
 * Drives a paged, draggable level grid with pages 500 units apart. The arrows and mouse drags move
 * grid's anchoredPosition, and page changes slide there with an iTween value tween. SlowInit must
 * run first: it inits each LevelItem with its index, counts pages from grid's children and sets
 * the drag bounds left and right. updateData rechecks the items, refreshes LevelPanel.single and
 * moves to the page holding the selected toggle.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour {

	public GameObject arrowLeft;
	public GameObject arrowRight;

    public RectTransform grid;

	public List<LevelItem> items = new List<LevelItem>();
	private List<GameObject> grids = new List<GameObject>();

	private int page;

	private float right = 100f;
	private int lastPage = 4;

	private bool inited;

	/// <summary>
	/// Set by the arrows and cleared by onTweenComplete; while it is set, Update ignores the mouse.
	/// </summary>
	private bool cancelDrag;
	private Vector3 gridPos;


	public void SlowInit() {
		if (inited) {
			return;
		}
		inited = true;

		for (int i = 0; i < items.Count; i++) {
			if (items[i] != null) {
				items[i].init(i);
			}
		}
		foreach (Transform t in grid) {
			grids.Add(t.gameObject);
		}
		lastPage = grid.childCount - 1;
		// left is the first page's x and right the last page's; e.g. left 0 with 5 children gives
		// lastPage 4 and right -2000.
		left = grid.anchoredPosition.x;
		right = left - 500 * lastPage;
	}

	public void nextPage() {
		cancelDrag = true;
		page++;
		if (page > lastPage) {
			// At an end, page is clamped and ppage synced without moving the grid.
			page = ppage = lastPage;
			return;
		}
		moveToPage();
	}

	public void prevPage() {
		cancelDrag = true;
		page--;
		if (page < 0) {
			page = ppage = 0;
			return;
		}
		moveToPage();
	}

	private void moveToPage(bool slow = false) {
		if (page == 0) {
			arrowLeft.SetActive(false);
		} else {
			arrowLeft.SetActive(true);
		}
		if (page == lastPage) {
			arrowRight.SetActive(false);
		} else {
			arrowRight.SetActive(true);
		}

		ppage = page;

		updateGrids();

		// Duration grows with distance at 0.0012 s per unit, so 500 units take 0.6 s; a drag
		// release uses 0.004, which gives 2 s for the same distance.
		float tf = 0.0012f * Mathf.Abs(-500 * page - grid.anchoredPosition.x); //full time with speed relative to distance
		if (slow) {
			tf = 0.004f * Mathf.Abs(-500 * page - grid.anchoredPosition.x);
		}

		// Already on the target page: no tween starts, so onTweenComplete does not run.
		if (tf == 0) {
			return;
		}
		// ignoretimescale keeps the slide running even when Time.timeScale is 0.
		iTween.ValueTo(gameObject, iTween.Hash("from", grid.anchoredPosition.x, "to", -500 * page, "time", tf, "onupdate", "updateGridPos", "oncomplete", "onTweenComplete", "easeType", "easeOutExpo", "ignoretimescale", true));
    }

	private void updateGrids() {
	}

	private void updateGridPos(float v) {
		gridPos = grid.anchoredPosition;
		gridPos.x = v;
		grid.anchoredPosition = gridPos;
	}

	private void onTweenComplete() {
		cancelDrag = false;
	}

	public void updateData() {
		if (!inited) {
			SlowInit();
		}
		float x = 0;
		foreach (LevelItem l in items) {
			if (l != null) {
				l.check();
				if (l.tg.isOn) {
					x = l.transform.parent.GetComponent<RectTransform>().anchoredPosition.x;
				}
			}
		}
		LevelPanel.single.updateData();
		// x is the selected item's page offset; e.g. x = 1000 gives floor(1001 / 500) = page 2.
		// With no selected toggle, x stays 0 and the page is 0.
		page = Mathf.FloorToInt((x + 1) / 500f);
		moveToPage();
	}

	float pmx; //previous mouse position
	float mdx; //mouse down position

	int ppage; //previous page
	float left;

	void Update() {
		if (!gameObject.activeSelf || cancelDrag) {
			return;
		}

		if (Input.GetMouseButtonDown(0)) {
			pmx = Input.mousePosition.x;
			mdx = Input.mousePosition.x;
		}

		if (Input.GetMouseButton(0)) {
			Vector3 pos = grid.anchoredPosition;
			// Follows the mouse movement since the last frame, clamped between right and left.
			pos.x += Input.mousePosition.x - pmx;
			if (pos.x < right) {
				pos.x = right;
			}
			if (pos.x > left) {
				pos.x = left;
			}
			grid.anchoredPosition = pos;
			pmx = Input.mousePosition.x;
			// Adding 250 rounds to the nearest page; e.g. left 0 and pos.x -760 give (760 + 250) /
			// 500 = 2.
			page = (int)((left - pos.x + 250) / 500);
			if (page != ppage) {
				updateGrids();
			}
			ppage = page;
			if (page < 0) {
				page = 0;
			}
			if (page > lastPage) {
				page = lastPage;
			}
		}
		// Only a drag of more than 5 pixels snaps on release; a smaller move leaves the grid where
		// it is.
		if (Input.GetMouseButtonUp(0)
		    && Mathf.Abs(pmx - mdx) > 5)
		{
			moveToPage(true);
		}
	}
}
