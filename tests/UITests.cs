/*
 * Tests for a UI animation component, driven frame by frame through Engine.RunFrame at 0.25 s per
 * frame. xUnit builds a fresh instance for each test, so the constructor rebuilds the shared scene
 * every time: an 800x600 canvas with a CUIManager, a panel carrying a CUIAnimator, and a
 * one-second slide that enters from off screen on the left. Each test then starts an animation
 * with RunAnim or StartLoop, advances frames and checks the panel's pose and callbacks.
 */
using GartaLio.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class UITests
{
    private readonly RectTransform _canvas;
    private readonly RectTransform _panel;
    private readonly CUIAnimator _animator;
    /// <summary>
    /// Tests change this shared animation in place before running it, which stays local to one test
    /// only because each test gets its own instance.
    /// </summary>
    private readonly CUIAnimation _slide = ScriptableObject.CreateInstance<CUIAnimation>();

    public UITests()
    {
        Engine.Clear();
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>();
        _canvas = (RectTransform)canvas.transform;
        // The 800 width is where the -800 off-screen origin in the assertions comes from.
        _canvas.sizeDelta = new Vector2(800, 600);
        canvas.AddComponent<CUIManager>();
        GameObject panel = new GameObject("Panel");
        panel.transform.SetParent(_canvas);
        _animator = panel.AddComponent<CUIAnimator>();
        _animator.Configure(new CUIAnimator.Config { originScale = Vector3.one });
        _panel = (RectTransform)panel.transform;
        _slide.translate.enabled = true;
        _slide.translate.length = 1;
        _slide.translate.fromOutOfScreen = true;
        _slide.translate.direction = Direction.Left;
        // One frame runs before any test body, so every test starts after that first 0.25 s step.
        RunFrames(1);
    }

    /// <summary>
    /// Each frame is 0.25 s, so four frames make the slide's one-second length.
    /// </summary>
    private static void RunFrames(int aCount)
    {
        for (int i = 0; i < aCount; i++)
        {
            Engine.RunFrame(0.25f);
        }
    }

    [Fact]
    public void SlideComesInFromTheLeftAndGoesOutAgain()
    {
        // The in-slide starts a full canvas width to the left straight away, at x = -800.
        _animator.RunAnim(new CUIAnimationState(_slide, true), false, null, null);
        Assert.Equal(new Vector2(-800, 0), _panel.anchoredPosition);
        // Six frames is 1.5 s, past the 1 s length, so the slide has settled at the origin.
        RunFrames(6);
        Assert.Equal(new Vector2(0, 0), _panel.anchoredPosition);

        _animator.RunAnim(new CUIAnimationState(_slide, false), false, null, null);
        // Two frames is 0.5 s, halfway through the out-slide, so x must lie strictly between the
        // ends.
        RunFrames(2);
        Assert.InRange(_panel.anchoredPosition.x, -799, -1);
        RunFrames(4);
        Assert.Equal(new Vector2(-800, 0), _panel.anchoredPosition);
    }

    [Fact]
    public void OffScreenOriginFollowsAChangeOfDimensions()
    {
        _animator.RunAnim(new CUIAnimationState(_slide, true), false, null, null);
        // Widening the canvas after the start must move the off-screen origin as well: after one
        // 0.25 s frame the expected x is -1000 times (1 - curve(0.25)), not a value based on -800.
        _canvas.sizeDelta = new Vector2(1000, 600);
        RunFrames(1);
        Assert.Equal(-1000 * (1 - _slide.translate.timeCurve.Evaluate(0.25f)), _panel.anchoredPosition.x, 3);
    }

    [Fact]
    public void RunAnimEndsOnTheTargetAndThenFiresBothCallbacks()
    {
        _slide.translate.enabled = false;
        _slide.fade.enabled = true;
        _slide.fade.length = 0.5f;
        _slide.fade.type = AnimType.Fade;
        _slide.scale.enabled = true;
        _slide.scale.length = 0.5f;
        _slide.scale.type = AnimType.Scale;
        UnityEvent onEnd = new UnityEvent();
        int ended = 0;
        int called = 0;
        onEnd.AddListener(() => ended++);
        _animator.RunAnim(new CUIAnimationState(_slide, true), false, onEnd, () => called++);
        // Fade and scale start from zero alpha and zero scale before any frame runs.
        Assert.Equal(0, _panel.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.zero, _panel.localScale);

        // Two frames equal the 0.5 s length: the targets are reached, but the callbacks fire only
        // on the next frame, once each.
        RunFrames(2);
        Assert.Equal(1, _panel.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.one, _panel.localScale);
        Assert.Equal(0, ended + called);
        RunFrames(1);
        Assert.Equal(1, ended);
        Assert.Equal(1, called);
    }

    [Fact]
    public void InstantRunEndsAtOnceAndADisabledTrackKeepsTheRestPose()
    {
        _slide.translate.enabled = false;
        _slide.translate.position = new Vector3(0, 50, 0);
        _slide.rotate.enabled = true;
        _slide.rotate.type = AnimType.Rotate;
        _slide.rotate.position = new Vector3(0, 0, 90);
        int called = 0;
        // An instant run calls back synchronously. Translate is off, so its (0, 50, 0) offset is
        // not applied, while rotate still reaches 90 on z.
        _animator.RunAnim(new CUIAnimationState(_slide, false), true, null, () => called++);

        Assert.Equal(1, called);
        Assert.Equal(new Vector2(0, 0), _panel.anchoredPosition);
        Assert.Equal(90, _panel.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void RightSlideOutRunTwiceEndsWhereItDidTheFirstTime()
    {
        _slide.translate.direction = Direction.Right;
        CUIAnimationState state = new CUIAnimationState(_slide, false);
        _animator.RunAnim(state, true, null, null);
        // A second identical out-run must not add another offset: it ends at +800, not 1600.
        _animator.RunAnim(state, true, null, null);
        Assert.Equal(new Vector2(800, 0), _panel.anchoredPosition);
    }

    [Fact]
    public void LoopStartsTheStateAgainAfterItEnds()
    {
        _slide.translate.length = 0.5f;
        _animator.StartLoop(new CUIAnimationState(_slide, true));
        // With a 0.5 s length, two frames finish the slide, and the third frame restarts it from
        // -800.
        RunFrames(2);
        Assert.Equal(new Vector2(0, 0), _panel.anchoredPosition);
        RunFrames(1);
        Assert.Equal(new Vector2(-800, 0), _panel.anchoredPosition);
    }

    [Fact]
    public void ClickOnAButtonPlaysItsKickFromAProxyAtItsPlace()
    {
        GameObject buttonObject = new GameObject("Button");
        // The button stays inactive until its private kick field is set by name, so activation
        // sees the kick.
        buttonObject.SetActive(false);
        buttonObject.transform.SetParent(_canvas);
        CUIAnimation kick = ScriptableObject.CreateInstance<CUIAnimation>();
        kick.translate.enabled = true;
        kick.translate.length = 0.5f;
        kick.translate.position = new Vector3(0, 20, 0);
        Engine.SetField(buttonObject.AddComponent<CUIButton>(), "_onClickAnimationKick", kick);
        RectTransform button = (RectTransform)buttonObject.transform;
        button.anchoredPosition = new Vector2(100, 50);
        buttonObject.SetActive(true);

        // Activation inserts a proxy at sibling index 1 and moves the button to index 2, after the
        // panel at 0.
        Assert.Equal(1, Object.FindObjectOfType<CUIButtonProxy>().transform.GetSiblingIndex());
        Assert.Equal(2, button.GetSiblingIndex());
        buttonObject.GetComponent<Button>().onClick.Invoke();
        // The click applies the kick's (0, 20) offset at once, and four frames (past 0.5 s) bring
        // the button back to (100, 50).
        Assert.Equal(new Vector2(100, 70), button.anchoredPosition);
        RunFrames(4);
        Assert.Equal(new Vector2(100, 50), button.anchoredPosition);
    }

    [Fact]
    public void AnimatorWithoutAManagerAddsOneOnTheCanvasScaler()
    {
        GameObject canvas = new GameObject("Other canvas");
        canvas.AddComponent<CanvasScaler>();
        GameObject panel = new GameObject("Panel");
        panel.transform.SetParent(canvas.transform);
        panel.AddComponent<CUIAnimator>();
        // This animator has no canvas above it. The test checks only that the canvas with a scaler
        // gains a manager.
        new GameObject("Loose").AddComponent<CUIAnimator>();

        Assert.NotNull(canvas.GetComponent<CUIManager>());
    }
}
