// Stand-in for the Everyplay SDK (static class Everyplay): recording and face-cam state kept, every call printed.
using UnityEngine;

public static class Everyplay
{
    static bool recording, paused, hasRecording, faceCamSession;

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        EngineHooks.Reset += () => { recording = paused = hasRecording = faceCamSession = false; };
    }

    /// <summary>
    /// Always true, whereas the real SDK reports whether the device can record; no call here
    /// records or shows anything, they only log and set flags.
    /// </summary>
    public static bool IsRecordingSupported() { return true; }
    public static bool IsRecording() { return recording; }
    public static bool IsPaused() { return paused; }

    public static void StartRecording()
    {
        Debug.Log("Everyplay: start recording");
        recording = true;
        paused = false;
    }

    public static void StopRecording()
    {
        Debug.Log("Everyplay: stop recording");
        if (recording) hasRecording = true;
        recording = false;
        paused = false;
    }

    public static void PauseRecording()
    {
        Debug.Log("Everyplay: pause recording");
        if (recording) paused = true;
    }

    public static void ResumeRecording()
    {
        Debug.Log("Everyplay: resume recording");
        paused = false;
    }

    public static void ShowSharingModal()
    {
        Debug.Log(hasRecording ? "Everyplay: sharing modal for the last recording" : "Everyplay: sharing modal, nothing recorded");
    }

    public static void SetMetadata(string key, object val)
    {
        Debug.Log("Everyplay: metadata " + key + " = " + val);
    }

    /// <summary>
    /// Always true as well.
    /// </summary>
    public static bool FaceCamIsVideoRecordingSupported() { return true; }
    public static bool FaceCamIsSessionRunning() { return faceCamSession; }

    public static void FaceCamStartSession()
    {
        Debug.Log("Everyplay: face cam session started");
        faceCamSession = true;
    }

    public static void FaceCamStopSession()
    {
        Debug.Log("Everyplay: face cam session stopped");
        faceCamSession = false;
    }
}
