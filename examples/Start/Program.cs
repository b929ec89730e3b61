// The program's start: does the engine's part and no more. It creates the entry object as the first scene
// would, loads the title page's scene under the game's own name for it, runs frames and prints the log.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 180;

        GameObject entry = new GameObject("WJApplication");
        entry.AddComponent<WJApplication>();
        Debug.Log("entry object: " + WJApplication.AppInstance.name);

        SceneManager.LoadScene(PBaseScene.GetSceneName(PageNumber.P050));

        FrameRunner.RunFrames(frames);
        Debug.Log("ran " + Time.frameCount + " frames, " + Time.time.ToString("F2") + " s; active scene: " + SceneManager.GetActiveScene().name);
        return 0;
    }
}
