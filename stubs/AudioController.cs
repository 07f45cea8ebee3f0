// Stand-in for Audio Toolkit's AudioController: keeps the music and the category volumes and logs
// what plays; no sound is made.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController {
    private static string music;
    private static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

    public static void PlayMusic(string name) {
        music = name;
        Debug.Log("Music: " + name);
    }

    public static void Play(string name) {
        Debug.Log("Sound: " + name);
    }

    public static bool IsPlaying(string name) {
        return music == name;
    }

    public static float GetCategoryVolume(string category) {
        float volume;
        return volumes.TryGetValue(category, out volume) ? volume : 1f;
    }

    public static void SetCategoryVolume(string category, float volume) {
        volumes[category] = volume;
        Debug.Log(category + " volume: " + volume);
    }
}
