/*
 * Handles the in-game pause menu: resume, exit to the main menu, and more games. Escape also
 * resumes.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	public GameObject btnResume,btnExit, btnMoreGames;
	public AudioClip sndBtn;
	
	void Start () {
		btnResume.GetComponent<tk2dButton>().ButtonPressedEvent+=onResume;
		btnExit.GetComponent<tk2dButton>().ButtonPressedEvent+=onExit;
		btnMoreGames.GetComponent<tk2dButton>().ButtonPressedEvent+=onMoreGames;
		ConfigManager.Instance.fixScale(this.transform);
	}
	void onResume(tk2dButton btn){
		SoundManager.Instance.resumeMusic();
		SoundManager.Instance.playSound(SoundType.Btn);
		GameManagerScript.Instance.resumeGame();
	}
	void onExit(tk2dButton btn){
		PluginScript.Instance.track("/game/exit");
		PluginScript.Instance.hidePub();
		PluginScript.Instance.changeDefaultPub(1);
		SoundManager.Instance.playSound(SoundType.Btn);
		// Setting menu first makes MenuScript.Awake in MenuScene start on the main menu.
		ManagerScript.Instance.menu=MenuType.MainMenu;
		TransManager.Instance.LoadScene ("MenuScene",true);
	}
	void onMoreGames(tk2dButton btn){
		PluginScript.Instance.track("/game/moregames");
		SoundManager.Instance.playSound(SoundType.Btn);
		PluginScript.Instance.showMoreGames();
	}
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Passing null is harmless because onResume ignores its argument.
			this.onResume(null);	
		}
	}
}
