// The small scene scripts, each from its Start and Update on the main scene.
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>
/// Each test runs the scene's own scripts through Host frames and timed seconds, then checks what
/// they leave on scene objects rather than calling their methods.
/// </summary>
public class WorldSmallTests : TestBase
{
    [Fact]
    public void NearestFaceTurnsBlueAndThePreviousWhite()
    {
        GameObject mover = new GameObject("mover");
        mover.AddComponent<HighlightNearestFace>();
        Host.Frame();
        pb_Object plane = Object.FindObjectsOfType<pb_Object>().Single();
        pb_Face first = plane.faces.Single(f => f.color == Color.blue);
        Vector3 p = plane.transform.InverseTransformPoint(mover.transform.position);
        // The face's local centre is the mean of its four distinct vertices; the mover's position
        // is taken into the plane's local space so both points compare on x and z.
        Vector3 c = first.distinctIndices.Aggregate(Vector3.zero, (s, i) => s + plane.vertices[i]) / 4f;
        Assert.True(Mathf.Abs(p.x - c.x) <= 1f && Mathf.Abs(p.z - c.z) <= 1f);
        // Caps the wait at 3000 frames so the test ends even if the blue face never moves; the
        // loop stops as soon as the first face changes colour.
        for (int i = 0; i < 3000 && first.color == Color.blue; i++) Host.Frame();
        Assert.Equal(Color.white, first.color);
        Assert.Single(plane.faces, f => f.color == Color.blue);
    }

    [Fact]
    public void ImageSwapsEverySecond()
    {
        GameObject g = new GameObject("img");
        Image img = g.AddComponent<Image>();
        Sprite a = Host.Asset<Sprite>("a"), b = Host.Asset<Sprite>("b");
        // The object is inactive while the component is added, so Unity holds back its Awake and
        // OnEnable until SetActive(true), after imageAr is set.
        g.SetActive(false);
        g.AddComponent<ChangeImageByTimer>().imageAr = new[] { a, b };
        g.SetActive(true);
        Host.Frame();
        Assert.Same(b, img.sprite);
        Host.Seconds(1.05f);
        Assert.Same(a, img.sprite);
        Host.Seconds(1.05f);
        Assert.Same(b, img.sprite);
    }

    [Fact]
    public void SpinnerTurnsWhileASceneLoadsAndStopsAfter()
    {
        GameObject loading = MenuMain.Instance.loadingSceneMenu;
        LoadingAnimScript anim = loading.GetComponent<panelLoadingScript>().loadAnimGO.GetComponent<LoadingAnimScript>();
        Assert.Equal(0f, anim.rObjGO1.transform.eulerAngles.z);
        MenuMain.Instance.backFromZone();
        Host.Frame(2);
        Assert.True(loading.activeSelf);
        // eulerAngles come back in the range 0 to 360, so 352 is a turn of minus 8 degrees.
        Assert.Equal(new[] { 12f, 352f, 6f }, new[] { anim.rObjGO1, anim.rObjGO2, anim.rObjGO3 }.Select(g => Mathf.Round(g.transform.eulerAngles.z)));
        Host.Seconds(2);
        Assert.False(loading.activeSelf);
        float z = anim.rObjGO1.transform.eulerAngles.z;
        Host.Frame(3);
        Assert.Equal(z, anim.rObjGO1.transform.eulerAngles.z);
    }

    [Fact]
    public void FirstKeptObjectsSurviveLoadsAndCopiesGo()
    {
        DoNotDestroyOnLoad canvas = Object.FindObjectOfType<DoNotDestroyOnLoad>();
        DoNotDestroyOnLoad2 managers = Object.FindObjectOfType<DoNotDestroyOnLoad2>();
        SceneManager.LoadScene("scene1");
        Host.Frame(2);
        Assert.True(canvas && managers);
        SceneManager.LoadScene("sceneMain");
        Host.Frame(2);
        // Loading sceneMain again brings fresh copies of both kept objects; Single with Same shows
        // that only the first ones remain.
        Assert.Same(canvas, Object.FindObjectsOfType<DoNotDestroyOnLoad>().Single());
        Assert.Same(managers, Object.FindObjectsOfType<DoNotDestroyOnLoad2>().Single());
    }
}
