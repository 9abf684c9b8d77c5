// Shared by every test: the stand-in host is one static world, so tests run one at a time, and each
// test starts on a freshly started main scene with its own PlayerPrefs file.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    protected readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected TestBase()
    {
        MainScene.Start(PrefsPath);
    }

    /// <summary>Starts the game again on the same PlayerPrefs file, as a second launch.</summary>
    protected void Restart()
    {
        MainScene.Start(PrefsPath);
    }

    public void Dispose()
    {
        File.Delete(PrefsPath);
    }
}
