using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the clock text as MainGameController formats it, e.g. "01:20".
/// </summary>
public class TimerUIController : MonoBehaviour {
	public Text text;

	public void SetValue(string value)
	{
		text.text = value;
	}
}
