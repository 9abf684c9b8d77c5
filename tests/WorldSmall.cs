// The small scene scripts, each from its Start and Update on the main scene.
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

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
        Vector3 c = first.distinctIndices.Aggregate(Vector3.zero, (s, i) => s + plane.vertices[i]) / 4f;
        Assert.True(Mathf.Abs(p.x - c.x) <= 1f && Mathf.Abs(p.z - c.z) <= 1f);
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
    public void SpinnerTurnsFromShowUntilHide()
    {
        panelLoadingScript panel = MenuMain.Instance.loadingSceneMenu.GetComponent<panelLoadingScript>();
        LoadingAnimScript anim = panel.loadAnimGO.GetComponent<LoadingAnimScript>();
        anim.speed1 = 5; anim.speed2 = -3; anim.speed3 = 2;
        panel.gameObject.SetActive(true);
        Host.Frame(3);
        Assert.Equal(0f, anim.rObjGO1.transform.eulerAngles.z, 3);
        panel.show();
        Host.Frame(4);
        Assert.Equal(20f, anim.rObjGO1.transform.eulerAngles.z, 2);
        Assert.Equal(348f, anim.rObjGO2.transform.eulerAngles.z, 2);
        panel.hide();
        Host.Frame(4);
        Assert.Equal(8f, anim.rObjGO3.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void OrthographicSizeGrowsOnlyOnNarrowScreens()
    {
        float Size(int w, int h)
        {
            Host.SetScreen(w, h);
            GameObject g = new GameObject("cam");
            g.SetActive(false);
            g.AddComponent<Camera>().orthographicSize = 5;
            g.AddComponent<CameraResize>();
            g.SetActive(true);
            Host.Frame();
            return g.GetComponent<Camera>().orthographicSize;
        }
        Assert.Equal(6.667f, Size(1024, 768), 3);
        Assert.Equal(5f, Size(2048, 576), 3);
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
        Assert.Same(canvas, Object.FindObjectsOfType<DoNotDestroyOnLoad>().Single());
        Assert.Same(managers, Object.FindObjectsOfType<DoNotDestroyOnLoad2>().Single());
    }
}
