/*
 * Pages through the configured levels using one pool of cloned cells. Start must run InitCells
 * before ShowPage(0), since ShowPage reads the pool and the level count that InitCells sets. The
 * arrow buttons just request the neighbouring page and rely on ShowPage to ignore pages out of
 * range; clicking an unlocked cell loads UIMain with that level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UILevelList : UI_LevelListBase
{
	int PageIndex = 0;
	int LevelCnt = 20;
	public int MaxPage = 1;

	private List<GameObject> Items = new List<GameObject>();
	/// <summary>
	/// ShowPage reads Items[0] to Items[NumPerPage - 1], so NumPerPage must not change after
	/// InitCells fills the pool.
	/// </summary>
	public int NumPerPage = 10;

    // Use this for initialization
    void Start()
    {

	    AddButtonOnClick(Btn_Left, OnClickLeft);
	    AddButtonOnClick(Btn_Right, OnClickRight);
	    AddButtonOnClick(Btn_Return, OnClickReturn);

	    InitCells();

	    ShowPage(0);
    }

	private void OnClickReturn()
	{
	    CloseSelf();
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStart>("UI/UI_Start");
    }

	private void OnClickRight()
	{
		ShowPage(PageIndex + 1);
	}

	private void OnClickLeft()
	{
		ShowPage(PageIndex - 1);
	}
	
	private void InitCells()
	{
		LevelCnt = MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.levels.Count;
		// For example, 23 levels at 10 per page give 3 pages.
		MaxPage = Mathf.CeilToInt((float)LevelCnt / NumPerPage);

		var cellSrc = Child[UI_LevelListItem];
		for (int i = 0; i < NumPerPage; i++)
		{
			var cell = GameObject.Instantiate(cellSrc, Child[Ctn_Levels].transform);
			var obj = cell.AddComponent<UILevelListItem>().gameObject;
			RegisterClickEvent(obj, OnClickLevel);
			obj.SetActive(false);
			Items.Add(obj);
		}
		cellSrc.SetActive(false);
	}
	
	void ShowPage(int page)
	{
		if (page < 0)
		{
			return;
		}
		int minIndex = page * NumPerPage;
		if (minIndex >= LevelCnt)
		{
			return;
		}
		int maxIndex = (page + 1) * NumPerPage;
		// For 23 levels on page 2: minIndex 20, maxIndex 30, so 10 - 7 = 3 cells show levels 20 to
		// 22 and the rest are hidden.
		int loopCount = maxIndex <= LevelCnt ? NumPerPage : NumPerPage - (maxIndex - LevelCnt);
		for (int i = 0; i < NumPerPage; i++)
		{
			var obj = Items[i];
			if (i < loopCount)
			{
				obj.SetActive(true);
				var item = obj.GetComponent<UILevelListItem>();
				item.SetItem(minIndex + i);
			}
			else
			{
				obj.SetActive(false);
				continue;
			}
		}
		PageIndex = page;
		
		Show(Btn_Left, PageIndex > 0);
		Show(Btn_Right, PageIndex < MaxPage - 1);
	}

	private void OnClickLevel(GameObject go, BaseEventData eventData)
	{
		var item = go.GetComponent<UILevelListItem>();
		if (!item.IsUnlock)
		{
			return;
		}
		// Page 1, fourth cell: index 13, so SetLevel gets 14.
		int index = PageIndex * NumPerPage + Items.IndexOf(go);
		Debug.Log("OnClickLevel: " + index);

		CloseSelf();
		var ui = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
		ui.SetLevel(index + 1);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
