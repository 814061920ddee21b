// Stand-in for the AppLovin SDK: initializing only prints a Debug.Log line.
using UnityEngine;

public static class AppLovin
{
    public static void InitializeSdk()
    {
        Debug.Log("AppLovin: SDK initialized");
    }
}
