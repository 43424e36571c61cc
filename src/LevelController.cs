/*
 * Loads scenes by name and, every frame, writes the unlockAll checkbox into the "UnlockAll"
 * PlayerPrefs string as "true" or "false".
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	[Header("Unlock Configuration [For Testing]")]
	[Space(1)]
	public bool unlockAll = false;

	void Start () 
	{
	}

	void Update () 
	{
		if (unlockAll == true)
		{
			PlayerPrefs.SetString("UnlockAll", "true");
		} else 
		{
			PlayerPrefs.SetString("UnlockAll", "false");
		}
	}

	public void GotoScene(string sceneName) 
	{
		Application.LoadLevel(sceneName);
	}
}
