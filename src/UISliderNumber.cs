using UnityEngine;
using UnityEngine.UI;

public class UISliderNumber : MonoBehaviour {
	private Text CounterText;
	private Slider NumberCounter;
	
	// Use this for initialization
	void Start () {
		// The Slider sits two levels above this Text.
		NumberCounter = transform.parent.parent.GetComponent<Slider>();
		CounterText = transform.GetComponent<Text>();
				
	}
	
	// Update is called once per frame
	void Update () {
		// "F0" shows the slider value rounded to a whole number.
		CounterText.text = NumberCounter.value.ToString("F0");
	}
}
