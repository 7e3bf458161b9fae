using UnityEngine;
using UnityEngine.EventSystems;

public class UIHint : UI_HintBase
{
	// Use this for initialization
	void Start()
	{
        // Clicking the background closes the hint. Btn_OK and Btn_Skip are not wired here.
        RegisterClickEvent(Btn_Bg, OnBgClicked);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void OnBgClicked(GameObject go, BaseEventData eventData)
	{
		CloseSelf();
	}
}
