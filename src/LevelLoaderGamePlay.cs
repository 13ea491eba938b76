/*
 * Loads a scene asynchronously while a loading panel shows the progress as a fill bar and a
 * whole-number percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoaderGamePlay : MonoBehaviour
{

	public GameObject Loading;
	public Image LoadingFillBar;
	public Text progresstext;
	// Start is called before the first frame update
	void Start()
    {
		LoadingFillBar = LoadingFillBar.GetComponent<Image>();
	}

	public void LoadScene(string scene)
	{
		StartCoroutine(LoadAsynchronously(scene));
	}

	IEnumerator LoadAsynchronously(string scene)
	{
		AsyncOperation operation = SceneManager.LoadSceneAsync(scene);
		Loading.SetActive(true);
		while (!operation.isDone)
		{
			// Unity's async load progress stops at 0.9 until the scene activates, so dividing by
			// 0.9 maps that range onto 0 to 1; for example, 0.45 becomes 0.5 and shows "50%".
			float progress = Mathf.Clamp01(operation.progress / 0.9f);
			if (progress < 1)
			{
				LoadingFillBar.fillAmount = progress;
				progresstext.text = Mathf.FloorToInt(progress * 100) + "%";
			}
			else if (scene == "MainMenu")
			{
			}

			// Waits one frame between progress updates.
			yield return null;
		}
	}
}
