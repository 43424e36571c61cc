using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows a value of up to four digits using one sprite per digit, padded with leading zeros.
/// sprites[d] must hold the image for digit d.
/// </summary>
public class CoinUIController : MonoBehaviour {
	public Image[] numbers;
	public Sprite[] sprites;

	public void SetValue(string value)
	{
		StartCoroutine(ShowNumber(value));
	}

	IEnumerator ShowNumber(string score) 
	{
		score = score.PadLeft(numbers.Length, '0');
		for (int i = 0; i < numbers.Length; i++) {
			numbers[i].enabled = true;
			numbers[i].sprite = sprites[System.Convert.ToByte(string.Empty + score[i])];
		}

		yield return null;
	}
}
