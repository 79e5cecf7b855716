/*
 * Waits mPlaySceneInSeconds after the object starts, then loads the scene whose build index is
 * mNextScene, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartNextScene : MonoBehaviour 
{
	public int mNextScene = 1;
	public float mPlaySceneInSeconds = 6f;

	void Start()
	{
		StartCoroutine(PlayScene());
	}

	IEnumerator PlayScene()
	{
		yield return new WaitForSeconds(mPlaySceneInSeconds);
		SceneManager.LoadScene(mNextScene);
	}

}
