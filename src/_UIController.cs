/*
 * Menu switcher for the Playing state. Awake maps each UIMenus entry to the eGameUIState with the
 * same index and opens MainMenu. NavigateToUI hides the menu on top of the stack, then shows and
 * pushes the requested one, so only one menu from the stack is active at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class _UIController : MonoBehaviour {

	private _GameManager _gameManager;
	public _GameManager mGameManager{
		get{
			if(_gameManager.IsNull())
			{
				_gameManager = _GameManager.Instance;
			}
			return _gameManager;
		}
	}

	public GameObject[] UIMenus;
	public Dictionary<eGameUIState,GameObject> d_UIMenus = new Dictionary<eGameUIState,GameObject>();
	public Stack<GameObject> NavigationStack = new Stack<GameObject>();

	void Awake(){
		if(mGameManager.currentGameState == eGameState.Playing)
		{
			PopulateUIDictionary();

			NavigateToUI(eGameUIState.MainMenu);
		}
	}

	void OnDestroy(){
		d_UIMenus.Clear();
	}

	void PopulateUIDictionary(){
		for(int i=0; i<UIMenus.Length; ++i)
		{
			// UIMenus[i] is bound to enum value i, so the array order must match the enum order.
			d_UIMenus.Add((eGameUIState)i, UIMenus[i]);
		}
	}

	public void NavigateToUI(eGameUIState gameState)
	{
		if(NavigationStack.Count != 0)
		{
			var _menu = NavigationStack.Pop();
				_menu.SetActive(false);
		}
		// This needs a populated dictionary. When Awake skipped population outside the Playing
		// state, the lookup throws KeyNotFoundException.
		d_UIMenus[gameState].SetActive(true);
		NavigationStack.Push(d_UIMenus[gameState]);
	}



}// end of class
