using UnityEngine;
using Xunit;

// The engine stand-in's scene, clock and keys are shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the tests do in a scene, as the example's commands do.</summary>
static class Play
{
    public static T Get<T>(string name) where T : Component => Scenes.Find(name).GetComponent<T>();
    public static bool Exists(string name) => GameObject.Find(name) != null;
    public static void Touch(string a, string b) => Host.Touch(Scenes.Col(a), Scenes.Col(b));
    public static void Part(string a, string b) => Host.Part(Scenes.Col(a), Scenes.Col(b));
    public static void Press(params KeyCode[] keys) { foreach (KeyCode k in keys) Host.Press(k); }
    public static void Release(params KeyCode[] keys) { foreach (KeyCode k in keys) Host.Release(k); }
    public static Vector3 At(string name) => Scenes.Find(name).transform.position;
    public static string Anim(string player) => Scenes.Find(player).GetComponentInChildren<Animator>().state;
    public static int Played(string sound) => Get<AudioSource>(sound).playCount;
}
