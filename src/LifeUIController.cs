/*
 * Shows a one- or two-digit number in two Image slots, picking each slot's sprite from sprites by
 * digit value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LifeUIController : MonoBehaviour {
	public Image n0;
	public Image n1;
	public Sprite[] sprites;
	public string valueText = "01";

	void Start () {

	}

	void Update () {
	}
	
	public void SetValue(string value)
	{
		StartCoroutine(ShowNumber(value));
	}

	IEnumerator ShowNumber(string score) 
	{
		int magnitude = score.Length;

		if (magnitude == 2) {
			if (n0 != null) {
				n0.GetComponent<Image>().enabled = true;
				// Each character is parsed as a number and used as the index, so "37" shows
				// sprites[3] then sprites[7]; a non-digit character makes ToByte throw
				// FormatException.
				n0.sprite = sprites[System.Convert.ToByte(string.Empty + score[0])];
			}
			
			if (n1 != null) {
				n1.GetComponent<Image>().enabled = true;
				n1.sprite = sprites[System.Convert.ToByte(string.Empty + score[1])];
			}
		} else if (magnitude == 1) {
			// A single digit gets the digit-0 sprite in front, so "5" shows sprites[0] then
			// sprites[5]; strings of any other length change nothing.
			if (n0 != null) {
				n0.GetComponent<Image>().enabled = true;
				n0.sprite = sprites[0];
			}
			
			if (n1 != null) {
				n1.GetComponent<Image>().enabled = true;
				n1.sprite = sprites[System.Convert.ToByte(string.Empty + score[0])];
			}
		}

		yield return null;
	}
}
