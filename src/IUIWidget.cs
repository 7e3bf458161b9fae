/*
 * Base behaviour for Unity UI panels. Install looks up child objects by name once and caches them
 * in Child, and most helpers (text, buttons, toggles, sliders, input fields, click callbacks) take
 * a cached name and do nothing when that name was never installed. Visibility goes through an
 * optional CanvasGroup: once cg is set, showing and hiding change alpha, raycast blocking and
 * interactivity instead of activating the GameObject. ShowingTop and ShowingBehind record the
 * stacking state, then call the virtual SetVisible and OnShowingBehind hooks that subclasses
 * override. The scroll helpers compute a content offset from child heights and either jump there
 * or animate through WaitStartMoveTo, sharing the isListScrolling flag and ListToPos target.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

public class IUIWidget : IEventObserver
	{
		public enum ANIM_SPECIALPARAM { special, specialBack }
		public delegate void CBLoadWidgetDone<T>(T widget) where T : IUIWidget;

		/// <summary>
		/// Progress of PlayTextAnim measured in characters; it counts up toward the string length
		/// and is set to -1 when the animation ends.
		/// </summary>
		protected float curAnimProc;

		/// <summary>
		/// Maps object names to child GameObjects, filled by Install; when several children share a
		/// name, the first one found is the one kept.
		/// </summary>
		public Dictionary<string, GameObject> Child = new Dictionary<string, GameObject>();
		[HideInInspector]
		public bool isInited = true;
		[HideInInspector]
		public bool isTriggerTutorial = false;

		[HideInInspector]
		public List<int> Events = new List<int>();

		public bool isShowingTop
		{
			get { return _isShowingTop;}
		} 

		/// <summary>
		/// Inverse of isShowingTop, so a panel already marked on top reports that it cannot be
		/// shown on top again.
		/// </summary>
		public bool CanShowingTop
		{
			get
			{
				return !isShowingTop;
			}
		}

		public bool CanShowingBehind
		{
			get
			{
				// True exactly when the panel is on top.
				return isShowingTop;
			}
		}
		
		private bool _isShowingTop;

		public virtual bool IsDialogPanel(){
			// The base check compares the GameObject tag; subclasses can override it to classify
			// panels another way.
			return this.tag == "DialogUI";
		}
		#region base
		[HideInInspector]
		public CanvasGroup cg;
		/// <summary>
		/// 删除灰色背景
		/// </summary>
		/// <param name="isAnim"></param>
		public void RemoveFullScreenBg(bool isAnim=false){
			// With animation the "destory" trigger is fired and destruction is delayed 0.25
			// seconds so the triggered animation has time to play; the field still points at the
			// object afterwards.
			if(FullScreenBg){
				if(isAnim){
					Animator anim = FullScreenBg.GetComponent<Animator>();
					anim.SetTrigger("destory");
					GameObject.DestroyObject(FullScreenBg,0.25f);

				}else{
					GameObject.DestroyObject(FullScreenBg);
				}

			}
		}

		[HideInInspector]
		public GameObject FullScreenBg;



		/// <summary>
		/// Coroutine that yields until the Animator is initialized, then fires "awake" only when
		/// the controller defines a parameter of that name; a widget with no Animator finishes at
		/// once.
		/// </summary>
		public IEnumerator PlayAwakeAnim(){
			Animator anim = this.GetComponent<Animator>();
			if(anim != null){
				yield return new WaitUntil(()=>{
					return anim?anim.isInitialized:false;
				});
				if(anim !=null){
					var awakeparam = anim.parameters.ToList().Find((p)=>{return p.name == "awake";});
					if(awakeparam != null){
						anim.SetTrigger(awakeparam.name);
					}
				}
			}
		}
		#endregion
		#region transform
		/// <summary>
		/// An uninstalled name gives Vector3.zero, which looks the same as a child that really sits
		/// at the world origin.
		/// </summary>
		public Vector3 GetChildComponentWorldPosition(string szName)
		{
			Vector3 pos = Vector3.zero;
			var ch = this.GetChildComponent<Transform>(szName);
			if(ch != null){
				pos = ch.position;
			}
			return pos;
			
		}
	#endregion

		#region get set
		// 查找子节点
		public void Install(params string[] aryName)
		{
			// The default GetComponentsInChildren overload skips inactive objects and includes
			// this widget's own Transform; a name already in Child keeps its first entry, so a
			// replaced object needs Uninstall before it can be installed again.
			Transform[] transforms = GetComponentsInChildren<Transform>();
			foreach (Transform trans in transforms)
			{
				foreach (string name in aryName)
				{
					if (trans.name == name)
					{
						if (!Child.ContainsKey(name))
						{
							Child.Add(name, trans.gameObject);
						}
					}
				}
			}
		}

		public void Install(Type tagEnum){
			// Installs every member name of the given enum type, so an enum can list the child
			// names a widget uses.
			Install(Enum.GetNames(tagEnum));
		}


		


		
		public void RefreshText()
		{
			// The transform argument converts to true through Unity's implicit Object-to-bool
			// operator, so inactive Text children are included too.
			Text[] allText = GetComponentsInChildren<Text>(transform).ToArray();
			
			foreach(Text text in allText)
			{
				// Best fit and bold or italic styling are turned off for non-dynamic fonts and for
				// texts with no font; dynamic fonts keep their settings.
				if(text.font) {
					if(!text.font.dynamic) {
						text.resizeTextForBestFit = false;
						text.fontStyle = FontStyle.Normal;
					}
				}
				else
				{
					text.resizeTextForBestFit = false;
					text.fontStyle = FontStyle.Normal;
				}
				var txtdis = text.text.Trim();
				if(txtdis.EndsWith("\n")){
					txtdis = txtdis.Substring(0,txtdis.LastIndexOf("\n"));
				}
				// Each label's trimmed content goes back through SetText, which runs it through
				// the Lang singleton's GetText again.
				SetText(text, txtdis);
			}
		}

		public void Uninstall(string szName)
		{
			if (Child.ContainsKey(szName))
			{
				Child.Remove(szName);
			}
		}

		public void Install(string szName)
		{
			Install(new string[]{szName});
		}

		/// <summary>
		/// Setting isOn this way fires the Toggle's onValueChanged listeners when the value
		/// actually changes.
		/// </summary>
		public void setToggleStatus(string szName, bool isOn)
		{
			if (Child.ContainsKey(szName))
			{
				
				Toggle toggle = Child[szName].GetComponent<Toggle>();
				
				if (toggle)
				{
					toggle.isOn = isOn;
				}
			}
		}

		/// <summary>
		/// The closing flag is set before the UISystem singleton is asked to unload the widget
		/// under this GameObject's name.
		/// </summary>
		public virtual void CloseSelf(){
			isWidgetClosing = true;

			MonoBehaviourSingleton<UISystem>.GetSingleton().UnloadWidget(this.name, null, true);
		}

		public virtual void ReloadData(){}

		/// <summary>
		/// Reports activeSelf, so an active child under an inactive parent still counts as visible;
		/// uninstalled names report false.
		/// </summary>
		public bool GetVisible(string szName)
		{
			if (Child.ContainsKey(szName))
			{
				return Child[szName].activeSelf;
			}
			
			return false;
		}

		


		
		#endregion
		
		#region Click event

		public void RemoveButtonOnClick(string szName)
		{
			Button btn = GetChildComponent<Button>(szName);
			// RemoveAllListeners clears only listeners added at runtime, not persistent ones set
			// in the Inspector.
			if(btn)btn.onClick.RemoveAllListeners();
		}

		public void RemoveButtonOnClick(Button btn,UnityEngine.Events.UnityAction call=null)
		{
			if(btn){
				// A null call clears every runtime listener; otherwise only that exact delegate is
				// removed.
				if(call == null ){ 
					btn.onClick.RemoveAllListeners() ;
				}else{
					btn.onClick.RemoveListener(call);
				}
			}
		}

		public void AddButtonOnClick(Button btn,UnityEngine.Events.UnityAction call)
		{
			if(btn){
				// The button's image is made a raycast target so pointer clicks can reach the
				// button.
				if(btn.image){
					btn.image.raycastTarget = true;
				}
				btn.onClick.AddListener(call);
			}
		}

		public void AddButtonOnClick(string szName, UnityEngine.Events.UnityAction call)
		{
			// An uninstalled name yields a null button, which the overload ignores.
			Button btn = GetChildComponent<Button>(szName);
			AddButtonOnClick(btn,call);
		}
		#endregion
		
		#region move anim
		
		/// <summary>
		/// The floating coroutine starts only while visible and then runs for the widget's
		/// lifetime, because StartFloated never exits its outer loop.
		/// </summary>
		public void Floated()
		{
			if(GetVisible()) {
				StartCoroutine(StartFloated());
			}
		}
		
		protected IEnumerator StartFloated()
		{
			// Each pass picks a point up to 5 units from the starting local position on x and y
			// and moves there at 2 units per second; targets are always relative to oldPos, so the
			// drift stays within 5 units per axis.
			Vector3 oldPos = transform.localPosition;
			float speed = 2;
			float range = 5;
			while (true)
			{
				float randomX = 0;
				float randomY = 0;
				randomX = UnityEngine.Random.Range(-range, range);
				randomY = UnityEngine.Random.Range(-range, range);
				
				Vector3 newPos = oldPos + new Vector3(randomX, randomY, 0);
				
				// Only x and y are compared; MoveTowards lands exactly on the target, so the inner
				// loop ends.
				while (new Vector2(transform.localPosition.x, transform.localPosition.y) != new Vector2(newPos.x, newPos.y))
				{
					transform.localPosition = UnityEngine.Vector3.MoveTowards(transform.localPosition, new Vector3(newPos.x, newPos.y, newPos.z), Time.deltaTime * speed);
					
					yield return 0;
				}
			}
		}
		
		protected void StartMoveTo(Transform transform, UnityEngine.Vector3 from, UnityEngine.Vector3 to, float time, System.Action FinishCallBack = null)
		{
			// A RectTransform is required; a plain Transform gives null here.
			RectTransform target = transform.GetComponent<RectTransform>();
			StartMoveTo(target, from, to, time, FinishCallBack);
		}
		
		protected void StartMoveTo(RectTransform transform, UnityEngine.Vector3 from, UnityEngine.Vector3 to, float time, System.Action FinishCallBack = null)
		{
			StartCoroutine(WaitStartMoveTo(transform, from, to, time, FinishCallBack));
		}
		
		/// <summary>
		/// Set by the scroll helpers before a smooth scroll starts and cleared when WaitStartMoveTo
		/// ends; while it is set, new scroll requests only update ListToPos, which the running move
		/// follows.
		/// </summary>
		bool isListScrolling = false;
		Vector3 ListToPos;
		protected IEnumerator WaitStartMoveTo(RectTransform transform, UnityEngine.Vector3 from, UnityEngine.Vector3 to, float time, System.Action FinishCallBack = null)
		{
			// Waits one frame before placing the target at from, then moves at a fixed speed so
			// the trip takes about time seconds; from (0,0) to (0,300) over 0.2 seconds gives 1500
			// units per second.
			yield return 0;
			transform.anchoredPosition = from;
			
			
			//进入循环条件
			float speed = (UnityEngine.Vector3.Distance(to, from) / time);
			// Ends once within 1 unit of the target, then snaps to it; the loop also ends if the
			// RectTransform is destroyed.
			while (transform && UnityEngine.Vector3.Distance(transform.anchoredPosition, to) > 1)
			{
				transform.anchoredPosition = UnityEngine.Vector3.MoveTowards(transform.anchoredPosition, new Vector3(to.x, to.y, to.z), Time.deltaTime * speed);
				// During a list scroll the target is re-read from ListToPos each frame, so a later
				// StartShowList call redirects the move already running.
				if(isListScrolling) to = ListToPos;
				yield return 0;
			}
			
			if (transform) transform.anchoredPosition = to;
			
			if (FinishCallBack != null) FinishCallBack();
			
			isListScrolling = false;
			
		}
		
		#endregion

		#region ui show or hide

		public void Show()
		{
			SetVisible(true);
		}
		
		public void Hide()
		{
			SetVisible(false);
		}

		public void ShowingTop()
		{
			_isShowingTop = true;
			// Marks the panel as on top before calling the hook; the base SetVisible and
			// OnShowingBehind hooks do nothing.
			SetVisible();
		}

		public void ShowingBehind(){
			_isShowingTop = false;
			OnShowingBehind();
		}

		public void PlaySound(string soundFile){
			MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound(soundFile);
		}
		
		#endregion


		#region virtual function
		public virtual void SetVisible()
		{
			
		}

		public virtual void OnShowingBehind()
		{
			
		}
		#endregion
		
		public void Show(string szName, bool bVisible)
		{
			if (Child.ContainsKey(szName)){
				// SetActive is called only when the state would change; null entries are skipped.
				if(Child[szName] != null && Child[szName].activeSelf != bVisible)  Child[szName].SetActive(bVisible);
			}
		}
		
		public void Show(GameObject obj, bool bVisible)
		{
			if(obj != null && obj.activeSelf != bVisible)  obj.SetActive(bVisible);
		}
		
		public void AddCanvasGroup()
		{
			// Reuses an existing CanvasGroup before adding one; once cg is set, SetVisible
			// switches to alpha-based hiding.
			if(cg == null)
			{
				cg = gameObject.GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>();
			}
		}
		
		public virtual void SetVisible(bool bVisible)
		{		
			if (cg)
			{
				// With a CanvasGroup the object stays active while hidden, so its scripts and
				// coroutines keep running.
				cg.alpha = bVisible ? 1:0;
				cg.blocksRaycasts = bVisible;
				cg.interactable = bVisible;
			}
			else
			{
				gameObject.SetActive(bVisible);
			}
		}
		
		public virtual bool GetVisible()
		{
			// Ensures a CanvasGroup exists and assigns cg, so after the first call SetVisible uses
			// alpha instead of toggling the GameObject; the widget counts as visible whenever
			// alpha is not exactly zero.
			if(cg == null)
			{
				cg = gameObject.GetComponent<CanvasGroup>() ?? gameObject.AddComponent<CanvasGroup>();
			}
			
			if (cg)
			{
				
				return !(cg.alpha == 0);
			}
			else
			{
				return gameObject.activeSelf;
			}
		}


		

		public void RegisterClickEvent(string szName, IUIEventTriggerListener.VoidDelegate callback)
		{
			if (Child.ContainsKey(szName))
			{
				// Assigning onClick replaces any callback registered earlier for this child rather
				// than adding to it.
				IUIEventTriggerListener.Get(Child[szName]).onClick = callback;
			}
		}

		public void UnRegistClickEvent(string szName)
		{
			if(Child.ContainsKey(szName))
			{
				IUIEventTriggerListener.Get(Child[szName]).onClick = null;
			}
		}

		public void RegisterClickEvent(GameObject target, IUIEventTriggerListener.VoidDelegate callback)
		{
			IUIEventTriggerListener.Get(target).onClick = callback;
		}
		
		public void UnRegistClickEvent(GameObject target)
		{
			IUIEventTriggerListener.Get(target).onClick = null;
		}
		
		public void showHideChildren(bool isShow){
			// Iterating a Transform visits only direct children, so deeper descendants keep their
			// own active state.
			foreach(Transform t in transform){
				if(t.gameObject!=this.gameObject)t.gameObject.SetActive(isShow);
			}
		}

		public T GetChildComponent<T>(string szName) where T : UnityEngine.Component
		{
			// Returns null for an uninstalled name or when the child lacks a component of type T.
			if (Child.ContainsKey(szName))
			{
				return Child[szName].GetComponent<T>();
			}
			return null;
		}

		public T AddChildComponent<T>(string szName) where T : UnityEngine.Component{
			if (Child.ContainsKey(szName))
			{
				return Child[szName].AddComponent<T>();
			}
			return null;
		}

		public void SetImage(string szName,string imgPath){
			if (Child.ContainsKey(szName))
			{
				var img = Child[szName].GetComponent<Image>();
				if(img)
				{
				}
			}
		}

		public void SetBtnEnable(string szName,bool isEnable,bool needGray=true){
			var btn = this.GetChildComponent<Button>(szName);
			if(btn)
				SetBtnEnable(btn,isEnable,needGray);
		}


		public void SetBtnEnable(Button btn,bool isEnable,bool needGray=true){
			if(btn){
				// Both interactable and enabled are set, so a disabled button neither reacts nor
				// runs its Button behaviour.
				btn.interactable = isEnable;
				btn.enabled = isEnable;
			}
		} 
		
		public void SetText(string szName, string text)
		{
			// Text passes through GetText here and again inside SetText(Text, string); when the
			// child has no Text, the first Text under a Button on that child is used.
			text = MonoBehaviourSingleton<Lang>.GetSingleton().GetText(text, new string[0]);
			if (Child.ContainsKey(szName))
			{
				Text lab = Child[szName].GetComponent<Text>();
				if (lab) {
					SetText(lab, text);
				}else{
					Button btn = Child[szName].GetComponent<Button>();
					if(btn != null){
						lab = btn.GetComponentInChildren<Text>();
						if (lab) {
							SetText(lab, text);
						}
					}
				}
			}
		}

		public void SetText(Button btn,string text){
			Text lab = btn.GetComponentInChildren<Text>();
			if (lab) {
				SetText(lab, text);
			}
		}

		public void SetText(Text lab,string text){
			if (lab)
			{
				text = MonoBehaviourSingleton<Lang>.GetSingleton().GetText(text, new string[0]);
				if (lab.text != text)
				{
					lab.text = text;
				}
			}
		}
		
		public string GetText(string szName)
		{
			if (Child.ContainsKey(szName))
			{
				// The child must have a Text component; unlike SetText there is no fallback to a
				// button label.
				return Child[szName].GetComponent<Text>().text;
			}
			
			return string.Empty;
		}
		
		public void SetTextColor(string szName, Color color)
		{
			if (Child.ContainsKey(szName))
			{
				Text lab = Child[szName].GetComponent<Text>();
				// Falls back to the first Text found under the child, such as a button's label.
				if(!lab){
					lab = Child[szName].GetComponentInChildren<Text>();
				}
				if (lab)
				{
					SetTextColor(lab,color);
				}
			}
		}
		
		public void SetTextColor(Text lab,Color color){
			if (lab)
			{
				lab.color =  color;
			}
		}
		
		public string GetInputText(string szName)
		{
			UnityEngine.UI.InputField input = GetChildComponent<UnityEngine.UI.InputField>(szName);
			if(input)
			{
				return input.text;
			}
			
			return string.Empty;
		}
		
		public void SetInputText(string szName, string text)
		{
			UnityEngine.UI.InputField input = GetChildComponent<UnityEngine.UI.InputField>(szName);
			if(input)
			{
				input.text = text;
			}
		}
		
		public void SetSlider(string szName, float fProgress)
		{
			UnityEngine.UI.Slider slider = GetChildComponent<UnityEngine.UI.Slider>(szName);
			if(slider)
			{
				slider.value = fProgress;
			}
		}
		
		public void SetDisibled(string szName, bool disibled)
		{
			UnityEngine.UI.Button btn = GetChildComponent<UnityEngine.UI.Button>(szName);
			if(btn)
			{
				// Only the Button component is toggled; interactable is left unchanged, unlike
				// SetBtnEnable.
				btn.enabled = !disibled;
			}
		}
		
		
		[HideInInspector]
		public bool isWidgetClosing;
		public void DestoryWithAnim(AnimateEvent.VoidDelegate onAnimateFinish=null,bool isAnim=false)
		{
			// When an active Animator defines a "destory" trigger and a callback is given, the
			// trigger fires and the callback runs once when AnimateEvent calls onAnimateFinish.
			// Otherwise the callback runs at once, unless isAnim is true, in which case it is not
			// called.
			Animator anim = GetComponent<Animator>();
			if (anim != null && anim.isActiveAndEnabled)
			{
				// An AnimateEvent is added when missing, even if no callback was supplied.
				var animEvent = GetComponent<AnimateEvent>() ?? gameObject.AddComponent<AnimateEvent>();
				if (animEvent != null && onAnimateFinish != null)
				{
					string name = "destory";
					bool flag = false;
					foreach (AnimatorControllerParameter param in anim.parameters)
					{
						if(param.name == name)
						{
							flag = true;
							break;    
						}
					}
					if (flag)
					{
						animEvent.onAnimateFinish = ()=>{
							onAnimateFinish();
							animEvent.onAnimateFinish = null;
						};
						anim.SetTrigger(name);
						
						return;
					}
				}
			}
			if(!isAnim && onAnimateFinish != null) onAnimateFinish();

			
		}
		
		public IEnumerator waitScroll(ScrollRect list,int index,bool smooth){
			// Defers one frame, so item sizes set during this frame are in place when heights are
			// read.
			yield return 0;
			StartShowList(list, index, smooth);
		}

		public void ShowList(ScrollRect list, int index = 0, bool isSmooth = false){
			StartCoroutine(waitScroll(list, index, isSmooth));
		}

		/// <summary>
		/// Scrolls a vertical list so the item at index sits at the top: heights before index are
		/// summed into addHeight and all heights into height, and the content is resized to height.
		/// Example: three 100-unit items in a 250-unit viewport with index 2 give addHeight 200 and
		/// dmax 50, so the offset is clamped to 50.
		/// </summary>
		public void StartShowList(ScrollRect list, int index = 0, bool isSmooth = false, float smoothTime = 0.2f, System.Action FinishCallBack = null)
		{
			if (list.content.childCount == 0)
			{
				return;
			}
			
			RectTransform contentParent = list.content;
			
			List<RectTransform> LItemRT = new List<RectTransform>();
			
			float height = 0;
			float addHeight = 0;
			
			for (int i = 0; i < list.content.childCount; ++i)
			{
				
				RectTransform rect = list.content.GetChild(i).GetComponent<RectTransform>();
				LItemRT.Add(rect);
				
				if (i < index)
				{
					addHeight += rect.rect.height;
				}
				
				height += rect.rect.height;
			}
			
			//设置列表高度
			if (height != contentParent.rect.height)
			{					
					//设置列表内容物的高度(为了后面GetComponent的width设定)
					var size = contentParent.sizeDelta;
					size.Set(contentParent.sizeDelta.x,height);
					contentParent.sizeDelta = size;
			}
			if (index != 0)
			{
				// If every item fits in the viewport, the call restarts with index 0 so the list
				// stays at its top.
				if (height - (list.GetComponent<RectTransform>()).rect.height <= 0) 
				{
					StartShowList(list,0,isSmooth,smoothTime,FinishCallBack);
					return;
				}
			}	
			if (LItemRT.Count > 0)
			{
				// dmax is the largest useful offset: content height minus viewport height, plus
				// the height of a visible horizontal scrollbar.
				float dmax = height - (list.GetComponent<RectTransform>()).rect.height + 
					(list.horizontalScrollbar && list.horizontalScrollbar.gameObject.activeSelf ? list.horizontalScrollbar.GetComponent<RectTransform>().rect.height : 0);
					if(addHeight > dmax && dmax>0)addHeight = dmax;
				ListToPos = new Vector2(contentParent.anchoredPosition.x, addHeight);
				// An index equal to the item count scrolls to the very end.
				if (index == LItemRT.Count)
				{
					ListToPos = new Vector2(contentParent.anchoredPosition.x, dmax);
				}
				
				if (isSmooth)
				{
					// While a smooth scroll is running, only ListToPos changes and the running
					// move picks it up.
					if (!isListScrolling)
					{
						isListScrolling = true;
						StartMoveTo(contentParent, contentParent.anchoredPosition, ListToPos, smoothTime, FinishCallBack);
					}
					
				}
				else
				{
					contentParent.anchoredPosition = ListToPos;
				}
			}
		}
		#region dynamic load list
			
		/// <summary>
		/// Unlike StartShowList it does not resize the content; it reads the current content height
		/// and adds the first child's height once per row before index, treating every row as that
		/// height. It returns false when index is 0.
		/// </summary>
		public bool ShowDynamicList(ScrollRect list, int index = 0, bool isSmooth = false, float smoothTime = 0.2f, System.Action FinishCallBack = null)
		{
			if (list.content.childCount == 0)
			{
				return false;
			}
			
			RectTransform contentParent = list.content;

			//行数
			int count = 0;
			float addHeight = 0;
			float height = 0;
			for (int i = 0; i < index; ++i)
			{
				RectTransform rect = list.content.GetChild(0).GetComponent<RectTransform>();
				addHeight += rect.rect.height;
				//新增行数
				count++;
			}
			height = list.content.rect.height;
			
			if (index != 0)
			{
				if (height - (list.GetComponent<RectTransform>()).rect.height <= 0) 
				{
					StartShowList(list,0,isSmooth,smoothTime,FinishCallBack);
					return false;
				}
			}	
			if (count > 0)
			{
				float dmax = height - (list.GetComponent<RectTransform>()).rect.height;
				// Computed before clamping, so it tells whether content remains past the target;
				// rows of 80 with index 3 give addHeight 240, and with dmax 400 the result is
				// true.
				bool showmore = addHeight<dmax;
				if(addHeight > dmax && dmax>0)addHeight = dmax;
				ListToPos = new Vector2(contentParent.anchoredPosition.x, addHeight);

				if (isSmooth)
				{
					
					if (!isListScrolling)
					{
						isListScrolling = true;
						StartMoveTo(contentParent, contentParent.anchoredPosition, ListToPos, smoothTime, FinishCallBack);
					}
					
				}
				else
				{
					contentParent.anchoredPosition = ListToPos;
				}

				return showmore;
				
			}

			return false;
		}
	#endregion	

		/*
		如果list里面结构是
		各种容器 {
			子节点或者容器 {
				内容
			}
		}
		
		且子节点或者容器的宽高确定
		而各种容器的width正常，height 0 ，contentSizeFit
		可用此方法设置list的contentSizeFit
		 */
		public void AddContentSizeFitter(GameObject content){
			// Both axes use preferred size, so the content's width and height follow what its
			// layout children ask for.
			var csf = content.GetComponent<ContentSizeFitter>()??content.AddComponent<ContentSizeFitter>();
			if(csf){
				csf.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
				csf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
			}
		}
		 /*
		 	1. 文字逐渐显示
			 1.1 刚开始没有字，逐渐增加头部的字，直到整个显示出来。
		 */
		public IEnumerator PlayTextAnim(Text text,float SpeedPerSecond)  
		{  
			// The revealed prefix is kept as it is, and the rest has its tags stripped and is
			// wrapped in a fully transparent color tag, so hidden characters still take up space.
			// Each step waits until curAnimProc, growing by SpeedPerSecond characters per second,
			// reaches idx; at 20 per second a 10-character plain string takes about half a second.
			string str = text.text;  
			curAnimProc = 0F;  
			int idx = 0;
			while (curAnimProc < str.Length)  
			{  
				// On '<' the index advances over tag text, so tag characters are not revealed one
				// at a time.
				if(str[idx]=='<'){
					while(++idx < str.Length && str[idx]!='>'); 
					while(++idx < str.Length && str[idx]!='>');
					curAnimProc = idx;
				}
				idx++;

				var space = str.Substring(idx,str.Length-idx);
				space = System.Text.RegularExpressions.Regex.Replace(space,"<[^>]*>",string.Empty);
				text.text = string.Format("{0}<color=#00000000>{1}</color>",str.Substring(0,idx),space);
				while(curAnimProc<idx){
					curAnimProc += SpeedPerSecond * Time.deltaTime; 
					yield return 0;
				}
			}  
			text.text = str;
  			yield return 0;
			// -1 marks the animation as finished.
			curAnimProc = -1;
		}

		protected GUIStyle debugBtnStyle;
		public void InitGUIStyle () {
            // Builds the debug button style once and reuses it on later calls.
            if (debugBtnStyle == null)
            {
                debugBtnStyle = new GUIStyle();
                debugBtnStyle.fontSize = 30;
                debugBtnStyle.alignment = TextAnchor.MiddleCenter;
                debugBtnStyle.normal.textColor = Color.black;
                debugBtnStyle.normal.background = new Texture2D(2, 2);
            }
        }
		public virtual void DebugGUI(){}

	}
