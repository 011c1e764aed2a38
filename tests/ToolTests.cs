/*
 * Tests the UI helpers against the stub engine: coin bursts, money and message tips, screen shake
 * and the store reward from PlayHold_Tools, plus scene fades, click effects, the fixed canvas, the
 * HP bar, pointer raise, version text, the tiled image and the UI trail. Most tests set up through
 * Tools or Make, call the helper, and advance the clock with Engine.Run or Engine.Frame to check
 * the state partway and at the end.
 */
using System.Collections.Generic;
using com.Veltavex.Baseclass;
using com.Veltavex.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ToolTests : SceneTest
{
    /// <summary>
    /// Reads the position of one vertex from a rebuilt mesh.
    /// </summary>
    static Vector3 Vertex(VertexHelper vh, int i)
    {
        UIVertex v = default;
        vh.PopulateUIVertex(ref v, i);
        return v.position;
    }

    [Fact]
    public void Job10_CoinBurst()
    {
        PlayHold_Tools tools = Tools();
        Vector3 landed = Vector3.zero;
        // The callback records where the last coin under NormalGroup sits when it fires; six coins
        // are spawned for a count of 2, and all are gone after 2 seconds.
        tools.PlayMoney(new Vector2(100, 200), 2, () => landed = tools.NormalGroup.GetChild(tools.NormalGroup.childCount - 1).localPosition);
        Assert.Equal(6, tools.NormalGroup.childCount);
        Assert.True(AudioManager.instance.SoundSource.isPlaying);
        Engine.Run(2);
        Assert.Equal(new Vector3(100, 200), landed);
        Assert.Equal(0, tools.NormalGroup.childCount);
    }

    [Fact]
    public void Job11_MoneyTip()
    {
        PlayHold_Tools tools = Tools();
        tools.TipGroup.localPosition = new Vector3(1, 1);
        tools.PlayMoneyTip(1234, new Vector3(5, 6));
        // With TipGroup at (1, 1), the copy placed with false sits at (4, 5), the point less the
        // group's offset, while the default copy keeps (5, 6); 1234 is shown with a thousands
        // separator.
        tools.PlayMoneyTip(1, new Vector3(5, 6), false);
        Text copy = tools.TipGroup.GetChild(0).GetComponent<Text>();
        Assert.Equal("+$1,234", copy.text);
        Assert.Equal(new Vector3(5, 6), copy.transform.localPosition);
        Assert.Equal(new Vector3(4, 5), tools.TipGroup.GetChild(1).localPosition);
        // Without a position the tip object itself shows the text; after 3.1 seconds it is hidden
        // and the copies are gone.
        tools.PlayMoneyTip(50);
        Assert.Equal("+$50", tools.Tip.text);
        Assert.True(tools.Tip.gameObject.activeInHierarchy);
        Engine.Run(3.1f);
        Assert.Equal(0, tools.TipGroup.childCount);
        Assert.False(tools.Tip.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Job12_Shake()
    {
        PlayHold_Tools tools = Tools();
        Transform a = Make<RectTransform>(), b = Make<RectTransform>();
        b.localPosition = new Vector3(10, 10);
        tools.SetShake(new List<Transform> { a });
        tools.AddShake(b);
        tools.PlayShake(0.2f, 5);
        // The longer, stronger second call must not replace the running shake: each frame both
        // objects share one offset whose x and y sizes sum to 5, and afterwards both are back
        // where they started.
        tools.PlayShake(10, 100);
        for (int i = 0; i < 5; i++)
        {
            Vector3 d = b.localPosition - new Vector3(10, 10);
            Assert.Equal(5, Mathf.Abs(d.x) + Mathf.Abs(d.y));
            Assert.Equal(d, a.localPosition);
            Engine.Frame();
        }
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, a.localPosition);
        Assert.Equal(new Vector3(10, 10), b.localPosition);
    }

    [Fact]
    public void Job13_MessageTip()
    {
        PlayHold_Tools tools = Tools();
        tools.PlayTip("hello");
        Assert.True(tools.ShowTextRect.gameObject.activeInHierarchy);
        Assert.Null(tools.ShowTextRect.played);
        tools.PlayTip("again");
        // The first tip only shows the rect; the second, while it is shown, plays PageStart and
        // replaces the text.
        Assert.Equal("PageStart", tools.ShowTextRect.played);
        Assert.Equal("again", tools.ShowText.text);
    }

    [Fact]
    public void Job14_StoreReward()
    {
        PlayHold_Tools tools = Tools();
        Number number = Make<Text>().gameObject.AddComponent<Number>();
        number.GetComponent<Text>().text = "100";
        GameObject close = Make<Image>().gameObject;
        tools.SetStoreItem(new Vector3(0, 800), number, new[] { close });
        tools.PlayStore(500, 2);
        Assert.False(close.activeInHierarchy);
        Assert.Equal("+$500", tools.Tip.text);
        Assert.Equal(6, tools.NormalGroup.childCount);
        // At 1.04 seconds the number is counting, between 101 and 999; it ends at 1000 with the
        // coins gone by 2.04.
        Engine.Run(1.04f);
        Assert.InRange(int.Parse(number.GetComponent<Text>().text), 101, 999);
        Engine.Run(1);
        Assert.Equal("1000", number.GetComponent<Text>().text);
        Assert.Equal(0, tools.NormalGroup.childCount);
    }

    [Fact]
    public void Job15_SceneChange()
    {
        Image panel = Make<Image>(null, false);
        Make<SceneTransform>().UIPanel = panel;
        SceneTransform.LoadScene("Game");
        Assert.True(panel.gameObject.activeInHierarchy);
        Assert.Equal(0, panel.color.a);
        // The panel appears at alpha 0, the scene changes by 0.6 seconds, the panel is opaque at
        // 2.5 and hidden by 3.5.
        Engine.Run(0.6f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Engine.Run(1.9f);
        Assert.Equal(1, panel.color.a);
        Engine.Run(1);
        Assert.False(panel.gameObject.activeInHierarchy);
        // With false no panel shows; with true the fade runs again and the active scene stays
        // Game.
        SceneTransform.RestartCurrentScene(false);
        Assert.False(panel.gameObject.activeInHierarchy);
        SceneTransform.RestartCurrentScene(true);
        Engine.Run(0.6f);
        Assert.Equal(1, panel.color.a);
        Engine.Run(3);
        Assert.False(panel.gameObject.activeInHierarchy);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job16_ClickEffect()
    {
        AudioManager audio = Audio();
        audio.A_Click = Clip(1);
        ClickEffect click = Make<ClickEffect>();
        click.ClickObject = Make<Animator>();
        click.Proxy = Make<Animator>();
        click.OnClickPlayClickAudio();
        Assert.True(audio.SoundSource.isPlaying);
        Input.mousePosition = new Vector3(600, 1000);
        click.OnClick();
        // The click object is expected at (60, 40) for a mouse at (600, 1000), with animation "0"
        // played.
        Assert.Equal(new Vector3(60, 40), click.ClickObject.transform.localPosition);
        Assert.Equal("0", click.ClickObject.played);
        click.OnClickProxy("Boom");
        Assert.Equal("Boom", click.Proxy.played);
    }

    [Fact]
    public void Job17_FixedCanvas()
    {
        Screen.width = 1440;
        FixedCanvas canvas = Make<FixedCanvas>();
        Engine.Frame();
        Screen.width = 1080;
        // The frame at width 1440 sets the x scale to 4/3, the ratio of 1440 to 1080, and removes
        // the component.
        Assert.Equal(new Vector3(4f / 3, 1, 1), canvas.transform.localScale);
        Assert.Null(canvas.GetComponent<FixedCanvas>());
    }

    [Fact]
    public void Job18_HPBar()
    {
        HPBar bar = Make<HPBar>();
        bar.SetValue(40);
        Assert.Equal(40, bar.slider.value);
        bar.Play(100, 1);
        Engine.Run(0.5f);
        Assert.InRange(bar.slider.value, 41, 99);
        bar.SetValue(80);
        // While the animation runs SetValue does not jump the slider; the bar ends at 80 with
        // isAnimation false.
        Assert.NotEqual(80, bar.slider.value);
        Engine.Run(1);
        Assert.Equal(80, bar.slider.value);
        Assert.False(bar.isAnimation);
    }

    [Fact]
    public void Job19_PointerRaise()
    {
        PointerActive pointer = Make<PointerActive>();
        pointer.transform.localPosition = new Vector3(0, 10);
        pointer.OnPointerEnter(new PointerEventData());
        Engine.Run(0.5f);
        // Over 0.5 seconds the pointer rises 50 units, from y 10 to 60.
        Assert.Equal(new Vector3(0, 60), pointer.transform.localPosition);
    }

    [Fact]
    public void Job20_VersionText()
    {
        Application.version = "2.1";
        Text text = Make<Text>();
        text.gameObject.AddComponent<VersionCode>();
        Engine.Frame();
        Assert.Equal("目前版本: 2.1", text.text);
    }

    [Fact]
    public void Job21_TiledImage()
    {
        Canvas canvas = Make<Canvas>();
        canvas.scaleFactor = 2;
        TiledImage tiled = Make<TiledImage>(canvas.transform);
        tiled.texture = new Texture2D(128, 64);
        tiled.rectTransform.sizeDelta = new Vector2(512, 256);
        // With scaleFactor 2, 512 * 2 / 128 = 8 and 256 * 2 / 64 = 8 repeats across and down.
        Assert.Equal(new Rect(0, 0, 8, 8), tiled.uvRect);
    }

    [Fact]
    public void Job22_UITrail()
    {
        UITrailRenderer trail = Make<UITrailRenderer>();
        trail.GetComponent<TrailRenderer>().startWidth = 10;
        for (int x = 0; x <= 60; x += 30)
        {
            trail.transform.localPosition = new Vector3(x, 0);
            Engine.Frame();
        }
        // One stamp for the first point, three along the 30 units to the next.
        Assert.Equal(16, trail.mesh.currentVertCount);
        // Sixteen vertices are four quads of four; vertex 4 is the first corner of the second
        // stamp.
        Assert.Equal(new Vector3(-70, -10), Vertex(trail.mesh, 4));
        trail.isStretch = true;
        Engine.Frame();
        // Stretched, the trail is two quads whose shared edge repeats vertices 3 and 2 as 4 and 5.
        Assert.Equal(8, trail.mesh.currentVertCount);
        Assert.Equal(Vertex(trail.mesh, 3), Vertex(trail.mesh, 4));
        Assert.Equal(Vertex(trail.mesh, 2), Vertex(trail.mesh, 5));
    }

    [Fact]
    public void UITrail_StampsFollowWidthCurveAndSegment()
    {
        UITrailRenderer trail = Make<UITrailRenderer>();
        TrailRenderer emitter = trail.GetComponent<TrailRenderer>();
        emitter.startWidth = 8;
        emitter.widthCurve = AnimationCurve.Linear(0, 1, 1, 0.25f);
        for (int y = 0; y <= 60; y += 30)
        {
            trail.transform.localPosition = new Vector3(0, y);
            Engine.Frame();
        }
        // Widths 6 then 4 on the curve: one stamp for the first point, seven along the next 30 units.
        Assert.Equal(32, trail.mesh.currentVertCount);
        Vector3 firstSide = Vertex(trail.mesh, 1) - Vertex(trail.mesh, 0);
        Vector3 lastSide = Vertex(trail.mesh, 29) - Vertex(trail.mesh, 28);
        // Sides of 12 and 8 are twice the widths 6 and 4, and run across the vertical path with no
        // y part.
        Assert.Equal(-12, firstSide.x, 3);
        Assert.Equal(-8, lastSide.x, 3);
        Assert.Equal(0, lastSide.y, 3);
    }
}
