// Shared by every test: the stand-in host is one static world, so tests run one at a time, and each
// test starts on a freshly started main scene with its own PlayerPrefs file.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected TestBase()
    {
        Restart();
    }

    /// <summary>
    /// Starts the game again on the same PlayerPrefs file, as a second launch (device: the device's screen and
    /// language). The game's private statics that a new process has fresh are cleared first, as all tests share one.
    /// </summary>
    protected void Restart(Action device = null)
    {
        MainScene.Start(PrefsPath, () =>
        {
            const BindingFlags S = BindingFlags.NonPublic | BindingFlags.Static;
            typeof(DoNotDestroyOnLoad).GetField("created", S).SetValue(null, false);
            typeof(DoNotDestroyOnLoad2).GetField("created", S).SetValue(null, false);
            ((IDictionary)typeof(EventManager).GetField("eventDictionary", S).GetValue(null)).Clear();
            foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" }) typeof(InAppPurchaseManager).GetField(f, S).SetValue(null, null);
            if (device != null) device();
        });
    }

    public void Dispose()
    {
        File.Delete(PrefsPath);
    }
}
