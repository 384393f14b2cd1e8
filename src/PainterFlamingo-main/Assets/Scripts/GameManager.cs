/*
 * Runs one match as a singleton. Start shuffles the painting spots, spawns one painting per player
 * and freezes both ArtistControllers, which a countdown coroutine later releases. Player scripts
 * then call PaintingPicked, SaveScore and FinishCrossed, and FinishCrossed either declares a win
 * through CheckWin or spawns that player's next painting when none is out. Win slows time and
 * zooms the camera before RestartLevel either returns to the menu or, in drawing mode, shows a
 * results panel until space is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = System.Random;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class GameManager : MonoBehaviour {
	//Singleton
	[HideInInspector]
	public static GameManager instance = null;
	public GameObject paintingPrefabFirst = null;
	public GameObject paintingPrefabSecond = null;
	public int paintingToWin = 3;
	Random rng = new Random();
	public GameObject countdownTextMesh;
	public GameObject winnerTextmesh;
	public GameObject result;

	public SafeImageUIManager imageManager;

	private GameObject[] paintingSpots;
	private int firstPlayerIndex = 0;
	private int secondPlayerIndex = 0;

	private int firstScore = 0;
	private int secondScore = 0;

	private bool spawnedFirst = false;
	private bool spawnedSecond = false;

	private GameObject[] players;

	private Player winner;

	private bool resultShow = false;

	public AudioClip winSound;
	public AudioClip countdownSound;

	private AudioSource audioSource;

	void Start() {
		instance = this;
		paintingSpots = GameObject.FindGameObjectsWithTag("PaintingSpot");
		players = GameObject.FindGameObjectsWithTag("Player");




		// This is a Fisher-Yates shuffle: each step swaps the last unshuffled slot n with a random
		// index from 0 to n, giving a uniform order; fewer than two spots leave the array
		// unchanged.
		int n = paintingSpots.Length;
		while (n > 1) {
			n--;
			int k = rng.Next(n + 1);
			GameObject value = paintingSpots[k];
			paintingSpots[k] = paintingSpots[n];
			paintingSpots[n] = value;
		}

		audioSource = GetComponent<AudioSource>();

		//Spawn Painting at first spot
		InstantiatePainting(paintingSpots[firstPlayerIndex], "PickupFirst");
		// Both indices start at 0, so each player's first painting uses the first shuffled spot.
		// Later paintings walk through the spots in a separate cycle for each player.
		InstantiatePainting(paintingSpots[secondPlayerIndex], "PickupSecond");

		foreach (GameObject player in players) {
			player.GetComponent<ArtistController>().enabled = false;
		}

		StartCoroutine(StartCountdown());
	}

	void Update() {
		if (resultShow && Input.GetKeyDown("space")) {
			SceneManager.LoadScene("Menu");
		}
	}

	IEnumerator StartCountdown() {
		audioSource.PlayOneShot(countdownSound);
		// The CountdownController starts at 6, so these five calls show 5 down to 1, a second
		// apart, and the call after the loop shows GO!.
		for (int i = 5; i >= 1; i--) {
			Debug.Log(i);
			countdownTextMesh.GetComponent<CountdownController>().NextNumber();
			yield return new WaitForSeconds(1f);
		}
		countdownTextMesh.GetComponent<CountdownController>().NextNumber();

		foreach (GameObject player in players) {
			player.GetComponent<ArtistController>().enabled = true;

		}
	}

	//Spawns painting at spot, spot got from array from GenerateSpots
	public void InstantiatePainting(GameObject spot, string tag) {
		if (tag == "PickupFirst") {
			GameObject newPainting = Instantiate(paintingPrefabFirst, spot.transform);
			newPainting.tag = tag;
			// The index wraps around: with 4 spots, index 3 advances to 0, so spots are reused in
			// the same order.
			firstPlayerIndex = (firstPlayerIndex + 1) % paintingSpots.Length;
			spawnedFirst = true;
		} else {
			GameObject newPainting = Instantiate(paintingPrefabSecond, spot.transform);
			newPainting.tag = tag;
			secondPlayerIndex = (secondPlayerIndex + 1) % paintingSpots.Length;
			spawnedSecond = true;
		}
	}

	//is called when player picks the item up
	public void PaintingPicked(Player player) {
		if (player == Player.First){
			// Clearing the flag lets the next FinishCrossed spawn a new painting for this player.
			spawnedFirst = false;
		}
		else{
			spawnedSecond = false;
		}
		
		// Any player number other than the one on players[0] goes to players[1], so this, like the
		// same match in Win and SaveScore, relies on exactly two Player-tagged objects.
		if (players[0].GetComponent<ArtistController>().playerNumber == player) {
			players[0].GetComponentInChildren<ArtContainer>().AddCarriedArt();
		} else {
			players[1].GetComponentInChildren<ArtContainer>().AddCarriedArt();
		}
	}

	//is called when player crosses finish line
	public void FinishCrossed(Player player) {
		// A win is checked before any spawning. A new painting appears only if the player's
		// previous one has been picked up, so these calls keep at most one painting out per
		// player.
		if (CheckWin(player)) {
			Win(player);
		} else {
			//Spawn new painting
				if (player == Player.First && !spawnedFirst) {
				InstantiatePainting(paintingSpots[firstPlayerIndex], "PickupFirst");
			} else if (player == Player.Second && !spawnedSecond) {
				InstantiatePainting(paintingSpots[secondPlayerIndex], "PickupSecond");
			}
		}
	}

	//is called when player crosses finish line and has required paintings
	public void Win(Player player) {
		winner = player;
		audioSource.PlayOneShot(winSound);
		if (players[0].GetComponent<ArtistController>().playerNumber == player) {
			WinAnimation(players[0]);			
		} else {
			WinAnimation(players[1]);
		}
	}

	//end of the animation
	public void RestartLevel() {
		
		if (!StaticVar.isDrawing) {
			SceneManager.LoadScene("Menu");
        } else {

			result.SetActive(true);

			if (winner == Player.First) {
				result.transform.Find("Player1Finish").gameObject.SetActive(true);
			} else {
				result.transform.Find("Player2Finish").gameObject.SetActive(true);
			}

			// Result children are found by name: a firstScore of 2 fills Player1Question0,
			// Player1Question0Image, Player1Question1 and Player1Question1Image with the stored
			// question and sprite.
			if(firstScore>0)
            {
                for (int i = 0; i < firstScore; i++) 
                {
				Debug.Log(PaintingsManager.instance);
                string q = PaintingsManager.instance.GetPainting(Player.First, i).question;
                var questionText = result.transform.Find("Player1Question"+i).gameObject;
                questionText.GetComponent<TextMeshProUGUI>().text = q;
                questionText.SetActive(true);
                   var questionImage = result.transform.Find("Player1Question" + i+"Image").gameObject;
                   questionImage.GetComponent<Image>().sprite = PaintingsManager.instance.GetPainting(Player.First, i).sprite;
                   questionImage.SetActive(true);
             }
			}

            if (secondScore > 0)
            {
                for (int i = 0; i < secondScore; i++)
                {
                    string q = PaintingsManager.instance.GetPainting(Player.Second, i).question;
                    var questionText = result.transform.Find("Player2Question" + i).gameObject;
                    questionText.GetComponent<TextMeshProUGUI>().text = q;
                    questionText.SetActive(true);
                    var questionImage = result.transform.Find("Player2Question" + i + "Image").gameObject;
                    questionImage.GetComponent<Image>().sprite = PaintingsManager.instance.GetPainting(Player.Second, i).sprite;
                    questionImage.SetActive(true);
                }
            }

            // This lets Update return to the menu when the space key is pressed.
            resultShow = true;
        }
		
    }

	void WinAnimation(GameObject player) {
		//set camera on the player
		//make camera zoom
		Camera mainCamera = Camera.main;

		// Turned off so that it does not pull the camera back while CameraFollow tracks the
		// winner.
		mainCamera.GetComponent<CameraPolish>().enabled = false; //turn off automatic positioning

		// Zooms to orthographic size 1 over 2 seconds and then shakes for 1 second. It then
		// restores normal time and calls RestartLevel a second later, while the tween below eases
		// time to half speed in the meantime.
		mainCamera.DOOrthoSize(1, 2).OnComplete(() => mainCamera.DOShakePosition(1f, 1.5f, 10, 90, true)
		.OnComplete(() => {
			Time.timeScale = 1f;
			Invoke("RestartLevel", 1f);
		}));

		mainCamera.GetComponent<CameraFollow>().FollowTarget(player);

		DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 0.5f, 1f); // slow motion 			

		winnerTextmesh.transform.DOScale(1, 2).SetEase(Ease.OutExpo);
	}


	//Saving the score
	public void SaveScore(int score, Player player) {
		if (player == Player.First) {
			firstScore += score;
		} else {
			secondScore += score;
		}

		GameObject playerObj;

		if (players[0].GetComponent<ArtistController>().playerNumber == player) {
			playerObj = players[0];
		} else {
			playerObj = players[1];
		}

		// Adds one UI image per delivered painting, so a score of 0 adds none.
		for (int i = 0; i < score; i++) {
			imageManager.AddImage(player, playerObj);
		}
	}

	//Check if player has enough points for win
	public bool CheckWin(Player player) {

		if (player == Player.First) {
			// Reaching the target is enough: with paintingToWin at 3, the third painting wins.
			if (firstScore >= paintingToWin)
				return true;
			else
				return false;
		} else {
			if (secondScore >= paintingToWin)
				return true;
			else
				return false;
		}
	}
}
