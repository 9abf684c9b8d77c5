using System;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;
using Xunit.Abstractions;
public class EnemScratch : TestBase
{
    readonly ITestOutputHelper o;
    public EnemScratch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dump()
    {
        Zone.Start(0, 4, 2, loc => typeof(EnemJobs).GetMethod("Level", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Static).Invoke(null, new object[]{loc, null}));
        o.WriteLine("slot type " + MenuMain.Instance.sloteOnStartGame.enemieType + " diff " + MenuMain.Instance.sloteOnStartGame.difficulty + " scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " mode " + Zone.Loc.currControlMode);
        Host.Seconds(14f);
        var loc = Zone.Loc; var F = System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance;
        o.WriteLine("queue " + ((System.Collections.IList)typeof(LocationScript1).GetField("enemieNeddAdd", F).GetValue(loc)).Count + " last " + typeof(LocationScript1).GetField("lastaAddEnemieTime", F).GetValue(loc) + " tsl " + Time.timeSinceLevelLoad + " t " + Time.time + " paused " + InventoryManager.Instance.isPaused + " mode " + loc.currControlMode);
        foreach (var e in Host.Exceptions.Take(5)) o.WriteLine(e.ToString());
        foreach (var l in Host.Log.Where(l => !l.StartsWith("doorStete") && !l.Contains(" 1")).TakeLast(30)) o.WriteLine(l);
    }
}
