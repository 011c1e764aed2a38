/*
 * Drives the animation components through the simulated clock and checks their state at chosen
 * times. Looping effects are checked for range and timing. One-shot effects are checked to restore
 * the transform and then remove themselves or their object. Engine.Frame advances one frame and
 * Engine.Run advances a span of seconds. Components whose fields must be set before they wake are
 * added to an inactive object first and activated afterwards.
 */
using com.Veltavex.Animations;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests : SceneTest
{
    static readonly Color Black = new Color(0, 0, 0, 1), Red = new Color(1, 0, 0, 1), Blue = new Color(0, 0, 1, 1);

    // Adds T to an inactive object, so that its fields can be set before it wakes.
    static T Asleep<T>() where T : Component => Make<T>(null, false);

    // Over the frames the value reaches 20 either side of 0 and goes no further.
    static void AssertSwings(int frames, System.Func<float> read)
    {
        // Both bounds start at 0, so the asserts also require the value to have crossed to each
        // side; the half-unit slack allows for the frame on which the peak is sampled.
        float min = 0, max = 0;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            min = System.Math.Min(min, read());
            max = System.Math.Max(max, read());
        }
        Assert.InRange(min, -20.5f, -19.5f);
        Assert.InRange(max, 19.5f, 20.5f);
    }

    [Fact]
    public void Job23_ColorChange()
    {
        Image image = Make<Image>();
        // The first frame must still show the start color; by 0.5 seconds red is near white's 1
        // and by 1 second it has fallen below 0.5 again, so the color keeps cycling rather than
        // stopping at the end color.
        image.gameObject.AddComponent<AniLoop_ColorChange>().SetStyle(Black, Color.white, 2);
        Engine.Frame();
        Assert.Equal(Black, image.color);
        Engine.Run(0.5f);
        Assert.True(image.color.r > 0.9f);
        Engine.Run(0.5f);
        Assert.True(image.color.r < 0.5f);
    }

    [Fact]
    public void Job24_LeftRight()
    {
        AniLoop_LeftRight ani = Make<AniLoop_LeftRight>();
        AssertSwings(200, () => ani.transform.localPosition.x);
        // Within 0.2 seconds of the push x passes 11, and 0.4 seconds later a single frame moves
        // it 0.4 units, the same step checked after the repeated call below.
        ani.OnRightDelay();
        Engine.Run(0.2f);
        Assert.True(ani.transform.localPosition.x > 11);
        Engine.Run(0.4f);
        float x = ani.transform.localPosition.x;
        Engine.Frame();
        Assert.Equal(0.4f, Mathf.Abs(ani.transform.localPosition.x - x), 3);
        // A second call within the half second must not keep the bounds and speed altered.
        ani.OnRightDelay();
        Engine.Run(0.2f);
        // A second push 0.2 seconds into the first; a second later the per-frame step must be 0.4
        // again and the swing back to plus or minus 20.
        ani.OnRightDelay();
        Engine.Run(1);
        x = ani.transform.localPosition.x;
        Engine.Frame();
        Assert.Equal(0.4f, Mathf.Abs(ani.transform.localPosition.x - x), 3);
        AssertSwings(200, () => ani.transform.localPosition.x);
    }

    [Fact]
    public void Job25_MarqueeUI()
    {
        Image image = Make<Image>();
        image.gameObject.AddComponent<AniLoop_MarqueeUI>();
        Engine.Frame();
        // The first frame sets x to 32.4, and 0.66 seconds later the image is back at the origin.
        Assert.Equal(32.4f, image.transform.localPosition.x, 3);
        Engine.Run(0.66f);
        Assert.Equal(Vector3.zero, image.transform.localPosition);
    }

    [Fact]
    public void Job26_RandomRotate()
    {
        AniLoop_RandomRotate ani = Make<AniLoop_RandomRotate>();
        Engine.Run(0.04f);
        Assert.InRange(ani.RotateSpeed, 0, 5);
        // After 0.04 seconds the rotation equals Direction times twice RotateSpeed, and
        // RotateSpeed lies between 0 and 5.
        Assert.Equal(ani.Direction * ani.RotateSpeed * 2, ani.transform.localEulerAngles);
    }

    [Fact]
    public void Job27_UpDown()
    {
        AniLoop_UpDown forever = Make<AniLoop_UpDown>(), limited = Asleep<AniLoop_UpDown>();
        // The limit is set while the object is still inactive, before the component wakes.
        limited.LimitTime = 2;
        limited.gameObject.SetActive(true);
        AssertSwings(250, () => forever.transform.localPosition.y);
        // After 250 frames the limited one sits at the origin and stays there, while the unlimited
        // one keeps moving.
        Assert.Equal(Vector3.zero, limited.transform.localPosition);
        Engine.Run(0.2f);
        Assert.Equal(Vector3.zero, limited.transform.localPosition);
        Assert.NotEqual(Vector3.zero, forever.transform.localPosition);
    }

    [Fact]
    public void Job28_CardDrop()
    {
        Transform card = Make<RectTransform>();
        card.localPosition = new Vector3(5, 5);
        card.gameObject.AddComponent<Ani_CardDrop>();
        Engine.Run(0.1f);
        // At 0.1 seconds the card is lifted above its start y of 5 and tilted to a negative z
        // angle; by 0.5 seconds it is back at (5, 5), level, and the component is gone.
        Assert.True(card.localPosition.y > 5);
        Assert.True(card.localEulerAngles.z < 0);
        Engine.Run(0.4f);
        Assert.Equal(new Vector3(5, 5), card.localPosition);
        Assert.Equal(Vector3.zero, card.localEulerAngles);
        Assert.Null(card.GetComponent<Ani_CardDrop>());
    }

    [Fact]
    public void Job29_Dolu()
    {
        Ani_Dolu ani = Make<Ani_Dolu>();
        Engine.Run(0.1f);
        // Narrower and taller at 0.1 seconds; back to scale one with the component gone by 1.4
        // seconds.
        Assert.True(ani.transform.localScale.x < 1 && ani.transform.localScale.y > 1);
        Engine.Run(1.3f);
        Assert.Equal(Vector3.one, ani.transform.localScale);
        Assert.Null(ani.GetComponent<Ani_Dolu>());
    }

    [Fact]
    public void Job30_Flash()
    {
        Image image = Make<Image>();
        image.gameObject.AddComponent<Ani_Flash>().SetStyle(3, 0.1f);
        Engine.Frame();
        // Hidden on the first frame, shown again 0.1 seconds later, and visible with the component
        // removed after 0.7 seconds.
        Assert.False(image.enabled);
        Engine.Run(0.1f);
        Assert.True(image.enabled);
        Engine.Run(0.6f);
        Assert.True(image.enabled);
        Assert.Null(image.GetComponent<Ani_Flash>());
    }

    [Fact]
    public void Job31_Flip()
    {
        Image image = Make<Image>();
        Sprite back = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        Ani_Flip ani = image.gameObject.AddComponent<Ani_Flip>();
        ani.SetSprite(back);
        ani.SetStyle(new Vector2(0, 1), 2, 6);
        Engine.Run(0.1f);
        // At 0.1 seconds the image has turned 108 degrees about y but still has no sprite; the
        // back sprite is set by 0.2 seconds, and by 0.5 seconds the rotation is cleared and the
        // component removed.
        Assert.Equal(108, image.transform.localEulerAngles.y, 2);
        Assert.Null(image.sprite);
        Engine.Run(0.1f);
        Assert.Equal(back, image.sprite);
        Engine.Run(0.3f);
        Assert.Equal(Vector3.zero, image.transform.localEulerAngles);
        Assert.Null(image.GetComponent<Ani_Flip>());
    }

    [Fact]
    public void Job32_Jump()
    {
        Ani_Jump ani = Make<Ani_Jump>();
        ani.SetStyle(new Vector2(1, 0), 10);
        ani.SetSpeed(5);
        Engine.Run(0.1f);
        // Along (1, 0) with 10 and speed 5, x is 4.8 after 0.1 seconds; 0.12 seconds later the
        // object is back at the origin and the component gone.
        Assert.Equal(4.8f, ani.transform.localPosition.x, 3);
        Engine.Run(0.12f);
        Assert.Equal(Vector3.zero, ani.transform.localPosition);
        Assert.Null(ani.GetComponent<Ani_Jump>());
    }

    [Fact]
    public void Job33_JumpScale()
    {
        Ani_JumpScale ani = Make<Ani_JumpScale>();
        ani.SetStyle(5, 2, 0.8f, 3);
        Engine.Frame();
        // The first frame gives x scale 2.4; new Vector3(3, 3) has z 0, so the final scale
        // expected is 3 on x and y and 0 on z.
        Assert.Equal(2.4f, ani.transform.localScale.x, 3);
        Engine.Run(0.3f);
        Assert.Equal(new Vector3(3, 3), ani.transform.localScale);
        Assert.Null(ani.GetComponent<Ani_JumpScale>());
    }

    [Fact]
    public void Job34_Shake()
    {
        RectTransform rect = Make<RectTransform>();
        rect.pivot = Vector2.zero;
        rect.sizeDelta = new Vector2(100, 50);
        rect.gameObject.AddComponent<Ani_Shake>().SetStyle(4, 10);
        Engine.Run(0.06f);
        // With the pivot at the corner and a 100 by 50 rect, the position at 0.06 seconds is (50,
        // -25) while the z angle wobbles within 10 degrees and is not zero; by 0.36 seconds the
        // rotation is level and the component removed.
        Assert.Equal(new Vector3(50, -25), rect.localPosition);
        Assert.InRange(rect.localEulerAngles.z, -10, 10);
        Assert.NotEqual(0, rect.localEulerAngles.z);
        Engine.Run(0.3f);
        Assert.Equal(Vector3.zero, rect.localEulerAngles);
        Assert.Null(rect.GetComponent<Ani_Shake>());
    }

    [Fact]
    public void Job35_UIDisappear()
    {
        Image image = Make<Image>(null, false);
        Ani_UIDisappear ani = image.gameObject.AddComponent<Ani_UIDisappear>();
        // The alpha stays 1 through the 0.2 second delay, is partway at 0.4 seconds, and by 0.8
        // seconds the object has been destroyed, so it compares false.
        ani.Delay = 0.2f;
        ani.Second = 0.4f;
        image.gameObject.SetActive(true);
        Engine.Run(0.1f);
        Assert.Equal(1, image.color.a);
        Engine.Run(0.3f);
        Assert.InRange(image.color.a, 0.1f, 0.9f);
        Engine.Run(0.4f);
        Assert.False(image.gameObject);
    }

    [Fact]
    public void Job36_Alpha()
    {
        bool called = false;
        Image shown = Make<Image>(), hidden = Make<Image>();
        SpriteRenderer sprite = Make<SpriteRenderer>();
        Material material = new Material();
        shown.gameObject.AddComponent<Play_Alpha>().Play(shown, 0, 1, 0.2f, 0, () => called = true);
        // With the last argument true, the image is expected to end inactive once it reaches alpha
        // 0.
        hidden.gameObject.AddComponent<Play_Alpha>().Play(hidden, 1, 0, 0.2f, 0, true);
        Make<Play_Alpha>().Play(material, 1, 0.5f, 0.2f);
        Play_Alpha ani = Make<Play_Alpha>();
        // Delay 0.1: the sprite is still at alpha 0 at 0.1 seconds, and by 0.4 seconds every fade
        // is done and this component's object is destroyed.
        ani.Play(sprite, 0, 1, 0.2f, 0.1f);
        Assert.Equal(0, shown.color.a);
        Engine.Run(0.1f);
        Assert.Equal(0, sprite.color.a);
        Engine.Run(0.3f);
        Assert.True(called);
        Assert.Equal(1, shown.color.a);
        Assert.True(shown.gameObject.activeInHierarchy);
        Assert.True(hidden.color.a == 0 && !hidden.gameObject.activeInHierarchy);
        Assert.Equal(0.5f, material.color.a);
        Assert.Equal(1, sprite.color.a);
        Assert.False(ani);
    }

    [Fact]
    public void Job37_Color()
    {
        Image image = Make<Image>();
        Material material = new Material();
        Make<Play_Color>().Play(image, Black, Red, 0.2f);
        // The material run waits 0.1 seconds, so it still shows red then, while the image shows
        // black at once.
        Make<Play_Color>().Play(material, Red, Blue, 0.2f, 0.1f);
        Assert.Equal(Black, image.color);
        Engine.Run(0.1f);
        Assert.Equal(Red, material.color);
        Engine.Run(0.3f);
        Assert.Equal(Red, image.color);
        Assert.Equal(Blue, material.color);
    }

    [Fact]
    public void Job38_ColorToSprite()
    {
        bool called = false;
        Image image = Make<Image>();
        image.rectTransform.sizeDelta = new Vector2(100, 100);
        image.gameObject.AddComponent<Play_ColorToSprite>().Play(image, Red, Blue, 0.4f, 0, true, () => called = true);
        // Play makes the image clear and builds a child mask sized like the image that hides its
        // own graphic and holds a red child image.
        Assert.Equal(Color.clear, image.color);
        Transform mask = image.transform.GetChild(0);
        Assert.False(mask.GetComponent<Mask>().showMaskGraphic);
        Assert.Equal(new Vector2(100, 100), mask.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(Red, mask.GetChild(0).GetComponent<Image>().color);
        Engine.Run(0.6f);
        // By 0.6 seconds the image is white, the mask is gone and the callback has run.
        Assert.Equal(Color.white, image.color);
        Assert.Equal(0, image.transform.childCount);
        Assert.True(called);
    }

    [Fact]
    public void Job39_Invoke()
    {
        bool called = false;
        Make<Play_Invoke>().Play(0.5f, () => called = true);
        Engine.Run(0.4f);
        Assert.False(called);
        Engine.Run(0.2f);
        Assert.True(called);
    }

    [Fact]
    public void Job40_MoveTo()
    {
        bool called = false;
        Play_MoveTo line = Make<Play_MoveTo>(), curve = Make<Play_MoveTo>(), cut = Make<Play_MoveTo>();
        line.Play(new Vector3(10, 0), 5);
        curve.Play(new Vector3(0, 10), new Vector3(10, 0), 5);
        // Speed 1 with both flags false; SpecialDestroy below must place it at (10, 0) at once and
        // run the callback, and the object is gone after the following frames.
        cut.Play(new Vector3(10, 0), 1, 0, false, false, () => called = true);
        Engine.Run(0.1f);
        Assert.Equal(0, line.transform.localPosition.y);
        Assert.True(curve.transform.localPosition.y > 4);
        // The straight move is sent on to (20, 0): it lies between 10 and 19.9 at 0.28 seconds and
        // arrives by 0.38.
        line.SetAgainAndTarget(new Vector3(20, 0));
        cut.SpecialDestroy();
        Assert.True(called);
        Assert.Equal(new Vector3(10, 0), cut.transform.localPosition);
        Engine.Run(0.18f);
        Assert.InRange(line.transform.localPosition.x, 10, 19.9f);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(20, 0), line.transform.localPosition);
        Assert.Equal(new Vector3(10, 0), curve.transform.localPosition);
        Assert.False(cut);
    }

    [Fact]
    public void Job41_RotateTo()
    {
        Play_RotateTo line = Make<Play_RotateTo>(), curve = Make<Play_RotateTo>();
        line.Play(new Vector3(0, 0, 90), 5);
        curve.Play(Vector3.zero, new Vector3(0, 0, 180), new Vector3(0, 0, 90), 5, 0, true);
        Engine.Run(0.1f);
        // The curve through z 180 has turned further at 0.1 seconds than the straight turn to 90;
        // by 0.3 seconds the straight one rests at 90 and the curve's object, passed true, is
        // destroyed.
        Assert.True(curve.transform.localEulerAngles.z > line.transform.localEulerAngles.z);
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(0, 0, 90), line.transform.localEulerAngles);
        Assert.False(curve.gameObject);
    }

    [Fact]
    public void Job42_ScaleTo()
    {
        Play_ScaleTo ani = Make<Play_ScaleTo>();
        ani.Play(new Vector3(2, 2, 2), 5);
        Engine.Run(0.16f);
        // Restarted 0.16 seconds in; 0.16 seconds later the scale is only partway, and 0.1 seconds
        // after that it reaches 2 with the component gone.
        ani.Restart();
        Engine.Run(0.16f);
        Assert.InRange(ani.transform.localScale.x, 1.2f, 1.9f);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(2, 2, 2), ani.transform.localScale);
        Assert.False(ani);
    }

    [Fact]
    public void Job43_SetActive()
    {
        Play_SetActive hide = Make<Play_SetActive>(), destroy = Make<Play_SetActive>(), asleep = Asleep<Play_SetActive>();
        hide.Play(0.2f);
        destroy.PlayDestory(0.2f);
        // Called on a component whose object is inactive; the test expects that component gone at
        // 0.1 seconds, while the other two still exist and wait out their 0.2 seconds.
        asleep.Play(0.2f);
        Engine.Run(0.1f);
        Assert.True(hide.gameObject.activeInHierarchy && destroy.gameObject && !asleep);
        Engine.Run(0.2f);
        Assert.False(hide.gameObject.activeInHierarchy);
        Assert.False(destroy.gameObject);
    }
}
