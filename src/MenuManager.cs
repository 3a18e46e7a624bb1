using UnityEngine;
using Victory;
using Victory.UI;
using Victory.Utils;
using Victory.Hockey;
using System;
using Holoville.HOTween;

public class MenuManager : MonoBehaviour
{	
	public delegate void ResizeWindowDelegate(bool isSnapped);
	public static event ResizeWindowDelegate onResizeWindow;
	
	public static void RaiseResizeWindowEvent(bool isSnapped){
		if (onResizeWindow != null) {
			onResizeWindow(isSnapped);
		}
	
	}

	// Singleton
	private static MenuManager _instance = null;
	public static MenuManager Instance()
	{
		if (_instance != null) return _instance;				
		var go = new GameObject("MenuManager");
		return go.AddComponent<MenuManager>();
	}			

	public bool Playing
	{
		get {
			return (state == MenuManager.Menustate.Play);
		}
	}
	
	[System.Flags]
	private enum Menustate { None = 0, Play = 1, Main = 2, Pause = 3, GameOver = 4, GameWin = 5 };
	
	public GameObject MenuRoot;
	public GameObject WinRTPauseScreen;
	public GameObject WinRTPauseScreenFR;
	public GameObject LogoFR;
	public static bool isFrench;
	private GameObject instanceMenuRoot;
	private bool paused = false;
	[SerializeField] GameObject tutorialClear;
	[SerializeField] GameObject tutorialButtonClear;
	[SerializeField] GameObject levelSelectMenu;


	
	private Menustate state;
	private Menustate lastState = Menustate.None;	
	
	// Use this for initialization
	void Awake () 
	{	
		Debug.Log("LANGUAGE:");
		Debug.Log(Application.systemLanguage);
		if(Application.systemLanguage.ToString().Contains("French")){
			isFrench = true;
		}
		onResizeWindow += WindowSnapped;
		// Start up HOTween
		HOTween.Init();
		
		_instance = this;
		lastState = Menustate.None;
		if (instanceMenuRoot == null)
		{
			var findMenuRoot = GameObject.Find("MenuRoot");
			if (findMenuRoot != null)
			{
				instanceMenuRoot = findMenuRoot;			
			}
			else
			{
				instanceMenuRoot = Instantiate(MenuRoot, MenuRoot.transform.position, Quaternion.identity) as GameObject;				
			}			
			instanceMenuRoot.transform.parent = this.gameObject.transform;
		}
		else
		{
			instanceMenuRoot.transform.parent = this.gameObject.transform;
		}

		StateTransition(Menustate.Main);

		if(isFrench){
			
			foreach (Transform child in instanceMenuRoot.transform){
				if(child.name == "MainScreen"){
					foreach(Transform gChild in child){
						if (gChild.name == "Logo" || gChild.name == "logo"){
							if(Application.loadedLevelName != "canabalt"){
								gChild.gameObject.SetActive(false);
							}
						}
					}
					LogoFR.SetActive(true);
				}
			}
		}
		else if(Application.loadedLevelName != "canabalt"){
			LogoFR.SetActive(false);		
		}
	}

	void OnDestroy()
	{
		onResizeWindow -= WindowSnapped;
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			Pause();
		}
		if (Input.GetKeyDown(KeyCode.Escape)){
			switch(state){
				case Menustate.Main:
					#if !UNITY_WINRT || UNITY_EDITOR
					if(GameObject.Find("tutorial") != null){
						GameObject.Find("TutorialRoot").SendMessage("CloseTutorial");
					}
					else if(GameObject.Find("Level Select Menu(Clone)") != null){
						Return();
					}
					else{
						Application.Quit();
					}
					#endif
					break;
				case Menustate.Pause:
					Return();
					break;
				case Menustate.Play:
					Pause();
					break;
				case Menustate.GameOver:
					Return();
					break;
				case Menustate.GameWin:
					Return();
					break;
				default:
					Return ();
					break;
			}
		}
	}

	public void Pause()
	{	
		if(state == Menustate.GameOver){
			return;
		}
		
		paused = !paused;
		
		if (paused)
		{
			StateTransition(Menustate.Pause);
		}
		else
		{
			StateTransition(Menustate.Play);
		}
		Time.timeScale = paused ? 0.000001f : 1f;
	}


	public void Return()
	{
		Time.timeScale = 1f;
		#if UNITY_WINRT && !UNITY_EDITOR
		Application.LoadLevel(Application.loadedLevelName);

		#else
		Application.LoadLevel(Application.loadedLevelName);
		#endif
	}

	public void Play()
	{	tutorialClear.SetActive(false);
		tutorialButtonClear.SetActive(false);
		
		StateTransition(Menustate.Play);
	}

	public void StartGame()
	{
		var levelSelect = Instantiate(levelSelectMenu, levelSelectMenu.transform.position, Quaternion.identity) as GameObject;
		levelSelect.GetComponent<LevelSelectMenu>().Refresh();
		StartCoroutine(GameManager.Instance().BounceIn(levelSelect, Vector3.one));
	}



	
	private void StateTransition(Menustate newState)
	{		
		lastState = state;
		state = newState;
		
		foreach (Transform menuTransform in instanceMenuRoot.transform)
		{
			if (menuTransform.gameObject == null){ 
			}
			else
			{	
				//disable the old thingy
				if (menuTransform.gameObject.name.Contains(lastState.ToString()))	
				{				
				GameObjectExtensions.SetActiveAndRecurse(menuTransform.gameObject, false);
				}
				
				if (menuTransform.gameObject.name.Contains(state.ToString()))			
				{
				GameObjectExtensions.SetActiveAndRecurse(menuTransform.gameObject, true);
				
				switch (state)
				{
					case Menustate.None:
						break;
					case Menustate.Play:
						break;
					case Menustate.Main:
						foreach (Transform child in menuTransform)
						{
							if (child.name.Contains("Mute"))
							{
								
								child.SendMessage("On", PlayerPrefs.GetInt("mute", 1) == 1, SendMessageOptions.DontRequireReceiver);
							}
						}
						break;
					case Menustate.Pause:
						foreach (Transform child in menuTransform)
						{
							if (child.name.Contains("Mute"))
							{
								
								child.SendMessage("On", PlayerPrefs.GetInt("mute", 1) == 1, SendMessageOptions.DontRequireReceiver);
							}
							
							if(child.name.Contains("PauseSprite")){
								SetAlpha.To(child.gameObject, 0.5f);
								foreach(Transform grandChild in child){
									if(grandChild.name.Contains("PausedText")){
										if(isFrench){
										if(Application.loadedLevelName == "canabalt"){
											grandChild.GetComponent<tk2dTextMesh>().text = "Pause";
											break;
										}
											grandChild.GetComponent<tk2dSprite>().SetSprite("f_pause");
										}
									}
								}
							}
						}
						
						
						break;
					case Menustate.GameOver:
						foreach (Transform child in menuTransform)
						{
							if(child.name.Contains("GameOverText"))
							{
								if(isFrench){
							
									child.GetComponent<tk2dSprite>().SetSprite("f_text_goodjobscore");
									foreach(Transform grandChild in child){
										if(grandChild.name.Contains("GameOverHighText")&& isFrench){
											grandChild.GetComponent<tk2dSprite>().SetSprite("f_high_score");
										}
									}
								}
							}
							if (child.name.Contains("OverSprite"))
							{
								SetAlpha.To(child.gameObject, 0.5f);
							}
							
							var numberGens = child.GetComponentsInChildren<NumberGenerator>();
							foreach (var gen in numberGens)
							{
								if (gen.transform.name.Contains("Score"))
								{
									gen.DisplayNumber(ScoreModel.Instance().GetScore());
								}
								if (gen.transform.name.Contains("High"))
								{
									gen.DisplayNumber(ScoreModel.Instance().HighScore());
									if(isFrench){
		
										foreach(Transform high in gen.transform){
										}
									}
								}
							}
						}
						
						break;
					case Menustate.GameWin:
						break;
				}
				}
			}
		}
		
	}

	public void GameOver(){
		StateTransition(Menustate.GameOver);
		var counter = GameObject.Find("ScoreCounter");
		if(counter){
			var anchor = counter.GetComponent<tk2dCameraAnchor>();
			HOTween.To(anchor, 0.5f, new TweenParms().Prop("AnchorOffsetPixels", new Vector2(-250f, 48f)));
			
		}
	}
	
	
	public void WindowSnapped(bool isSnapped)
	{
		if (isSnapped && !paused)
		{
			Pause();
		}
		if(isFrench){
			WinRTPauseScreen.SetActive(isSnapped);
			foreach(Transform child in WinRTPauseScreen.transform){
					if(child.name.Contains("fw")){
						child.gameObject.SetActive(false);
					}
			}
			WinRTPauseScreenFR.SetActive(isSnapped);
		}
		else{
			WinRTPauseScreen.SetActive(isSnapped);
			WinRTPauseScreenFR.SetActive(false);
		}
	}
}
