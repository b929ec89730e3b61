/*
 * Switches scenes behind a loading overlay. GotoScene stores the target and the wait in statics
 * and adds the loading scene. That scene's object fades in, survives a single-mode load of the
 * blank scene, waits, loads the target, fades out and destroys itself. IsLoading rejects new
 * requests until the fade-out finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour 
{	
	public static bool IsLoading = false;
	
	private static float sLoadingWait = 1f;
	private static string sNextScene = string.Empty;
    
	public static void GotoScene(string toSceneKey, string loadingSceneName = "LoadingScene", float loadingWait = 1f)
	{
		if (IsLoading)
			return;
		
		sLoadingWait = loadingWait;
		sNextScene = toSceneKey;
		IsLoading = true;
		SceneManager.LoadSceneAsync(loadingSceneName, LoadSceneMode.Additive);
	}

	private LoadingFade mLoadingFadeFunction;
	
	private void Awake()
	{
		mLoadingFadeFunction = this.gameObject.GetComponent<LoadingFade>();

		if (mLoadingFadeFunction)
		{
			mLoadingFadeFunction.Init();
		}
		else 
		{
			Debug.LogError("需要在此处挂上 LoadingFade 接口来实现切场景动画!");
		}
	}	

	private void Start()
	{
		// WaitForSeconds below runs on scaled time, so a timeScale left at 0 would stall the
		// loading.
		Time.timeScale = 1f;
        DontDestroyOnLoad(this.gameObject);
        mLoadingFadeFunction.FadeIn(delegate() {
          StartCoroutine(LoadNextScene());
        });

    }

	IEnumerator LoadNextScene()
	{
		yield return SceneManager.LoadSceneAsync("LoadingBlankScene");

        yield return new WaitForSeconds(sLoadingWait);

        yield return SceneManager.LoadSceneAsync(sNextScene);

        mLoadingFadeFunction.FadeOut(delegate() {
			IsLoading = false;
			DestroyImmediate(this.gameObject, true);
		});		
	}
}
