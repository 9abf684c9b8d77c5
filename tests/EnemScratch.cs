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

        }
    [Fact]
    public void Dump2() {
        try { new EnemJobs().DoorsUnlockPassAndBump(); } catch (Exception x) { o.WriteLine(x.Message); }
        foreach (var l in Host.Log.Where(l => l.StartsWith("DBG"))) o.WriteLine(l);
    }
    void X() {
        EnemieScript e = UnityEngine.Object.FindObjectsOfType<EnemieScript>()[0];
        for (int i = 0; i < 20; i++) { Host.Seconds(0.25f); o.WriteLine(Time.timeSinceLevelLoad + " " + e.transform.position + " " + e.targetToMove.name + " " + e.animator.GetInteger("intPar") + " " + e.GetComponent<UnityEngine.AI.NavMeshAgent>().speed + " " + e.GetComponent<UnityEngine.AI.NavMeshAgent>().remainingDistance); }
        foreach (var x in Host.Exceptions.Take(5)) o.WriteLine(x.ToString());
    }
}
