using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scene in the stand-in host, with its own save folder.
public abstract class GameTest : IDisposable {
    /// <summary>
    /// Each test gets its own folder name, so a save written by one test is never read by another.
    /// </summary>
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Game statics, the save path and Host are shared by the whole process, which is why parallel
    /// test runs are switched off above.
    /// </summary>
    protected GameTest() {
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        Fresh();
    }

    // a new run of the game, with no save file
    protected void Fresh() {
        foreach (string file in Directory.GetFiles(dataDir)) File.Delete(file);
        GameManager.skinStates = null;
        GameManager.hapticsDisabled = false;
        VoodooSauce.playerCohort = null;
        VoodooSauce.rewardedVideoAvailable = true;
        // A fixed seed puts the randomly placed level pieces at the same spots on every run.
        UnityEngine.Random.InitState(7);
        Host.Reset();
    }

    public void Dispose() {
        Host.Reset();
        Directory.Delete(dataDir, true);
    }

    protected static void Start(int level = 0) {
        Scene.Start();
        // Level indexes count from 0, so Start(1) plays the level titled LEVEL 2.
        if (level > 0) Do("press GameManager CheatUnlockLevel " + level, "press GameManager CheatConfirmLevel");
        Do("wait 0.5");
    }

    protected static void Do(params string[] lines) { foreach (string line in lines) Program.Do(line); }
    protected static string Screen { get { return Program.Screen(); } }
    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject Obj(string name) { return GameObject.Find(name); }
    protected static string TextOf(string name) { return Obj(name).GetComponent<UnityEngine.UI.Text>().text; }
    protected static GameManager Game { get { return Find<GameManager>(); } }
    protected static Vector3 Head { get { return GameObject.FindWithTag("Player").transform.position; } }

    // the first level: a plain loop that one swipe clears
    protected static void ClearLoop() { Do("swipe right", "wait 11"); }

    // the second level's junctions: a figure of eight whose end runs into the body
    protected static void RunIntoBody() {
        Do("swipe up", "swipe left", "wait 0.8", "swipe right", "wait 1.6", "swipe down", "wait 0.3", "swipe up", "wait 3");
    }
}
