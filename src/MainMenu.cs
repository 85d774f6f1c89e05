/*
 * Runs the main menu: it switches between the menu panel and the level-selection panel, numbers
 * the level buttons, and loads the scene named after the level button that was clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class MainMenu : MonoBehaviour {

	public RectTransform Menu;
	public RectTransform LevelSelection;
	public GameObject LevelParent;

	// Use this for initialization
	void Start () {
		Menu.gameObject.SetActive (true);
		LevelSelection.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("Level0", 1);

		// Each key is written as 1 just before it is read, so with this loop every button becomes
		// interactable and its second child is hidden.
		for (int i = 0; i < LevelParent.transform.childCount; i++) {
			PlayerPrefs.SetInt ("Level" + i, 1);
			// Button names are one-based while the PlayerPrefs keys are zero-based: child 0 is
			// named Level1, shows the text 1, and uses the key Level0.
			LevelParent.transform.GetChild (i).name = "Level" + (i + 1);
			LevelParent.transform.GetChild (i).GetChild (0).GetComponent<Text> ().text = "" + (i + 1);
			if (PlayerPrefs.GetInt ("Level" + i) > 0) {
				LevelParent.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
				LevelParent.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			} else {
				LevelParent.transform.GetChild (i).GetComponent<Button> ().interactable = false;
				LevelParent.transform.GetChild (i).GetChild (1).gameObject.SetActive (true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayButton()
	{
		LevelSelection.gameObject.SetActive (true);
		Menu.gameObject.SetActive (false);
	}

	public void BackButton()
	{
		LevelSelection.gameObject.SetActive (false);
		Menu.gameObject.SetActive (true);		
	}

	public void LevelPlay()
	{

		// Loads the scene whose name matches the clicked button's name, such as Level3, so each of
		// those names must be a scene in the build.
		SceneManager.LoadScene (EventSystem.current.currentSelectedGameObject.name);

	}

	public void Privacy()
	{
	}

	
}
