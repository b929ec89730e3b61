/*
 * Frees unreferenced assets and forces a garbage collection as the blank scene wakes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingBlankScene : MonoBehaviour
{
	
	private void Awake()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
