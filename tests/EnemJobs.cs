// Enemies (J14-J24, J7): the enemy built as its prefab holds it, its EnemieData for the difficulty, on the zone.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityStandIn;
using Xunit;
using T = GameSettings.GameStateEnemieType;

public class EnemJobs : TestBase
{
    static readonly BindingFlags P = BindingFlags.NonPublic | BindingFlags.Instance;
    static Transform[] pts;

    // The enemy prefab: body and hit colliders, kinematic body, agent (off until its start), Animator, sounds, hodit script.
    static GameObject Prefab(T t, Action<EnemieData> tune)
    {
        GameObject p = Host.Prefab("enemie" + t);
        p.layer = 9;
        p.AddComponent<Rigidbody>().isKinematic = true;
        NavMeshAgent a = p.AddComponent<NavMeshAgent>();
        a.enabled = false;
        BoxCollider body = p.AddComponent<BoxCollider>();
        body.size = new Vector3(0.6f, 1.8f, 0.6f);
        body.center = new Vector3(0, 0.9f, 0);
        p.AddComponent<ZoneIndScript>();
        EnemieScript e = p.AddComponent<EnemieScript>();
        typeof(EnemieScript).GetField("navMeshAgent", P).SetValue(e, a);
        e.animator = p.AddComponent<Animator>();
        e.audioSorse = p.AddComponent<AudioSource>();
        e.colMain = body;
        e.offset = new Vector3(0, 1.5f, 0);
        foreach (FieldInfo f in typeof(EnemieScript).GetFields().Where(f => f.FieldType == typeof(AudioClip))) f.SetValue(e, Host.Asset<AudioClip>(f.Name));
        GameObject hit = Zone.Go("hitCol", p);
        hit.layer = 10;
        hit.tag = "hitEnemieTag";
        e.colArrow = hit.AddComponent<BoxCollider>();
        ((BoxCollider)e.colArrow).size = new Vector3(0.4f, 1.6f, 0.4f);
        ((BoxCollider)e.colArrow).center = body.center;
        hit.AddComponent<ArrowHitEnemie>().mainParent = p;
        GameObject hodit = Zone.Go("hodit", p);
        hodit.AddComponent<AudioSource>();
        e.enemieHoditBehaviour = t == T.dementor ? hodit.AddComponent<DementorHoditScript>() : t == T.venom ? (EnemiHoditBasicScript)hodit.AddComponent<VenomHoditScript>() : hodit.AddComponent<ShivaHoditScript>();
        Host.Fill(e.enemieHoditBehaviour);
        e.data = Host.Asset<EnemieData>("enemieData" + t);
        e.data.type = t;
        if (tune != null) tune(e.data);
        e.pointIndZone = new int[3];
        e.transparentDeadPrefab = Host.Prefab("enemieDead");
        e.transparentDeadPrefab.AddComponent<EnemieDeadTransparentFade>().animator = e.transparentDeadPrefab.AddComponent<Animator>();
        return p;
    }

    /// <summary>A trigger box (layer Ignore Raycast) with that tag, an optional zone number.</summary>
    static GameObject Box(string tag, Vector3 pos, GameObject parent = null, float size = 1)
    {
        GameObject g = Zone.Go(tag, parent);
        g.tag = tag;
        g.layer = 2;
        g.transform.position = pos;
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.isTrigger = true;
        b.size = new Vector3(size, 3, size);
        g.AddComponent<ZoneIndScript>();
        return g;
    }

    // The level: spawn at (10,0,-10), start point (10,0,-5), move points 0..3 (0, 1 main; 0 leads to 2).
    static void Level(LocationScript1 loc, Action<EnemieData> tune)
    {
        loc.enemiePrefabDementor = Prefab(T.dementor, tune);
        loc.enemiePrefabVenom = Prefab(T.venom, tune);
        loc.enemiePrefabShiva = Prefab(T.shiva, tune);
        loc.enemieSpawnPositionGO = Zone.Go("enemieSpawn", loc.gameObject);
        loc.enemieSpawnPositionGO.transform.position = new Vector3(10, 0, -10);
        loc.enemieStartMovePointGO = Box("enemieStartMovePoint", new Vector3(10, 0, -5)).transform;
        Vector3[] at = { new Vector3(10, 0, 5), new Vector3(-10, 0, 5), new Vector3(14, 0, 9), new Vector3(-14, 0, 9) };
        pts = new Transform[at.Length];
        for (int i = 0; i < at.Length; i++)
        {
            GameObject g = Zone.Go("movePoint" + i);
            g.tag = "enemieMovePoint";
            g.transform.position = at[i];
            g.AddComponent<ZoneIndScript>();
            enemieMovePoint m = g.AddComponent<enemieMovePoint>();
            m.pointInd = i;
            m.IsMainPoint = i < 2;
            m.nearMovePoints = new[] { i + 2 };
            pts[i] = g.transform;
        }
        typeof(LocationScript1).GetField("movePointsEnemie", P).SetValue(loc, pts);
        typeof(LocationScript1).GetField("mainMovePointsEnemie", P).SetValue(loc, new[] { pts[0], pts[1] });
    }

    static EnemieScript[] Enemies() { return UnityEngine.Object.FindObjectsOfType<EnemieScript>(); }
    static int[] Sounds() { return SoundManager.Instance.GetComponents<AudioSource>().SelectMany(a => a.PlayedOneShots).Select(c => int.Parse(c.name.Substring(1))).ToArray(); }
    static int Par(GameObject g) { return g.GetComponent<Animator>().GetInteger("intPar"); }

    [Fact]
    public void J14SpawnWithCutInByTheSlotsType()
    {
        Zone.Start(0, (int)T.venomShiva, 2, loc => Level(loc, null));
        LocationScript1 loc = Zone.Loc;
        Host.Seconds(15);
        Assert.Empty(Enemies());
        Host.Seconds(1.5f);
        Assert.Equal(new[] { "enemievenom(Clone)" }, Enemies().Select(e => e.name));
        Assert.Equal(0, loc.currControlMode);
        Assert.Equal(1, Par(MenuMain.Instance.EnemieSpawnPanelGO));
        Assert.True(loc.cameraSpawnEnemieGO.enabled);
        Assert.Contains(99, Sounds());
        Host.Seconds(12);
        Assert.Equal(1, loc.currControlMode);
        Assert.False(loc.cameraSpawnEnemieGO.gameObject.activeSelf);
        Assert.True(GameObject.Find("MainCameraHero").GetComponent<Camera>().enabled);
        Assert.Equal(2, Par(MenuMain.Instance.EnemieSpawnPanelGO));
        Assert.Equal(new[] { "enemieshiva(Clone)", "enemievenom(Clone)" }, Enemies().Select(e => e.name).OrderBy(n => n));
        Assert.All(Enemies(), e => Assert.False(e.GetComponent<NavMeshAgent>().isStopped));
        Assert.Empty(Host.Exceptions);
    }
}
