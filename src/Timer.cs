/*
 * Counts down from the value passed to StartTimer and mirrors the remaining time on a slider.
 * Nothing counts until StartTimer runs, because stop starts true. Once the time drops below zero,
 * the timer stops and calls GameOver(false) on GameManager1.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	public float timeLeft = 300f;
	public bool stop = true;
	public Slider timeSlider;
	float minutes, seconds;
	private string minuteText, secondsText;
	private float totalTime;
	private bool callOnce = true;
	public void StartTimer (float from)
	{
		stop = false;
		timeLeft = from;
		totalTime = from;
		timeSlider.maxValue = from;
	}
	void Update ()
	{
		if (stop)
			return;
		timeLeft -= Time.deltaTime;
		
		minutes = Mathf.Floor (timeLeft / 60);
		
		seconds = Mathf.Floor (timeLeft % 60);
		if (seconds > 59f) {
			seconds = 59f;
		}
		// Minutes turn negative as soon as timeLeft drops below zero, for example Floor(-0.01 /
		// 60) = -1, and this ends the countdown.
		if (minutes < 0f) {
			stop = true;
			minutes = 0;
			seconds = 0;
			GameManager1.instance.gameOver = true;
			GameManager1.instance.GameOver (false);
		}
		// Pads each part to two digits, so 5 minutes gives "05".
		if (minutes < 10) {
			minuteText = "0" + minutes;
		} else {
			minuteText = minutes + "";
		}
		if (seconds < 10) {
			secondsText = "0" + seconds;
		} else {
			secondsText = seconds + "";
		}

		timeSlider.value = timeLeft;
	}
}
