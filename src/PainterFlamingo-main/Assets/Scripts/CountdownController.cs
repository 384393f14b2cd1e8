using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TMPro.TextMeshPro))]
public class CountdownController : MonoBehaviour {
	int current = 6;

	TextMeshProUGUI tm;

	// Start is called before the first frame update
	void Start() {
		tm = GetComponent<TextMeshProUGUI>();
		tm.text = current.ToString();
	}

	// Update is called once per frame
	void Update() {

	}

	public void NextNumber() {
		if (!tm) tm = GetComponent<TextMeshProUGUI>();
		current--;
		transform.localScale = Vector2.one;
		if (current != 0) {
			tm.text = current.ToString();
			transform.DOScale(0, 0.8f).SetEase(Ease.OutBounce);
		} else {
			tm.text = "GO!";
			tm.DOFade(0, 1);
		}
	}

}
