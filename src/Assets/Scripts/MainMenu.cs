/*
 * Menu button handlers that store the drawing choice in StaticVar and then load the matching
 * tutorial scene, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{

	public void PlayGame(bool drawing)
	{
		StaticVar.SetDrawing(drawing);
		if (drawing){
			SceneManager.LoadScene("TutorialDrawing");
        } else
            SceneManager.LoadScene("TutorialClassic");
	}

	public void QuitGame()
	{
		Application.Quit();
	}

}
