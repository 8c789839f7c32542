using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Resets the shared world before a test: engine, prefs folder, the game's statics and the captured log.
static class World
{
    public static StringWriter Log;

    public static void Reset()
    {
        Engine.Reset();
        Engine.SetDataPath(Path.Combine(Path.GetTempPath(), "pet-tests", Guid.NewGuid().ToString("N")));
        Game.PetName = null;
        Game.CurrentAccessory = null;
        Game.TotalScore = 0;
        Game.GameInstance = null;
        Game.CurrentPetType = Game.PetType.Cat;
        LeaderboardServices.AttemptedSignOn = false;
        LeaderboardServices.Instance = null;
        Scenes.Register();
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    // Loads a scene and runs its first frames, as the player would see it.
    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Step(0.1f);
    }

    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    public static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
