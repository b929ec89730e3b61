// The program's start: does the engine's part and no more. It creates the entry object as the first scene
// would, runs frames on the engine stand-in and prints the log.
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 180;

        GameObject entry = new GameObject("WJApplication");
        entry.AddComponent<WJApplication>();
        Debug.Log("entry object: " + WJApplication.AppInstance.name);

        FrameRunner.RunFrames(frames);
        Debug.Log("ran " + Time.frameCount + " frames, " + Time.time.ToString("F2") + " s");
        return 0;
    }
}
