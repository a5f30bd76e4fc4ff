/*
 * Checks the example scripts' behaviour through the objects that Scenes builds. xUnit creates a
 * new instance for each test, so the constructor gives every test a fresh menu load at 1920x1080,
 * after one frame has run every Start. The static constructor registers the scenes once per run.
 * Parallel runs are disabled because the engine stubs, SceneManager and Scenes all hold static
 * state that every test shares. Timings assume Scenes.Frames steps 1/60 s, so 60 frames are one
 * second.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the example's menu scene at 1920x1080 and drives it as the start
/// does: frames at 60 fps, pointer events, triggers and button clicks.
/// </summary>
public class JobTests
{
    static JobTests()
    {
        // Registering once matters because AddSceneToBuild appends each call to the build list.
        Scenes.Register();
    }

    public JobTests()
    {
        // The fader kept by an earlier test's run goes too, as it would on a new start.
        if (FadeController.Instance != null)
        {
            // The check uses the engine's equality, so an instance that is already destroyed is
            // skipped.
            UnityEngine.Object.Destroy(FadeController.Instance.gameObject);
        }
        Screen.SetResolution(1920, 1080, false);
        SceneManager.LoadScene(0);
        // One frame runs Start on every new behaviour before the test begins.
        Scenes.Frames(1);
    }

    // Hover glow

    [Fact]
    public void GlowRisesOnEnterFallsFasterOnExitAndResetsAtOnce()
    {
        ButtonGlowHover glow = Scenes.GlowText.GetComponent<ButtonGlowHover>();
        Func<float> power = () => Scenes.GlowText.fontMaterial.GetFloat("_GlowPower");

        glow.OnPointerEnter(null);
        Scenes.Frames(1);
        // rose is the share of the 0.6 top value gained in the first frame; for example, 0.06
        // after one frame gives 0.1.
        float rose = power() / 0.6f;
        Scenes.Frames(59);
        Assert.InRange(power(), 0.59f, 0.6f);
        // The base material's own value must stay 0 while the text glows.
        Assert.Equal(0f, Scenes.GlowBase.GetFloat("_GlowPower"));

        glow.OnPointerExit(null);
        float before = power();
        Scenes.Frames(1);
        // The first exit frame must remove a larger share of the current glow than the first enter
        // frame added of 0.6. With rose 0.1, more than 10% of before must go.
        Assert.True((before - power()) / before > rose);
        Scenes.Frames(59);
        Assert.Equal(0f, power());

        glow.OnPointerEnter(null);
        Scenes.Frames(10);
        // ResetGlow is called mid-rise, and one frame later the glow must read 0, without a fade.
        glow.ResetGlow();
        Scenes.Frames(1);
        Assert.Equal(0f, power());
    }

    // Hover material

    [Fact]
    public void HoverMaterialSwapsInOnEnterAndBackOnExit()
    {
        ButtonHoverMaterial hover = Scenes.MaterialText.GetComponent<ButtonHoverMaterial>();
        // Assert.Same checks identity, so the swap must assign these exact instances rather than
        // copies.
        Assert.Same(Scenes.Normal, Scenes.MaterialText.fontMaterial);
        hover.OnPointerEnter(null);
        Assert.Same(Scenes.Hover, Scenes.MaterialText.fontMaterial);
        hover.OnPointerExit(null);
        Assert.Same(Scenes.Normal, Scenes.MaterialText.fontMaterial);
    }

    // Credits panel

    [Fact]
    public void CreditsButtonOpensThePanelAndAPressOutsideClosesIt()
    {
        Scenes.CreditsButton.onClick.Invoke();
        Scenes.Frames(30);
        // Open means -400 on x after 30 frames, half a second.
        Assert.Equal(-400f, Scenes.Container.anchoredPosition.x);
        Assert.True(Scenes.Catcher.activeSelf);
        Assert.Contains("CREDITS", Scenes.CreditsText.text);

        Press(Scenes.Catcher);
        Scenes.Frames(30);
        Assert.Equal(0f, Scenes.Container.anchoredPosition.x);
        Assert.False(Scenes.Catcher.activeSelf);
    }

    [Fact]
    public void CreditsIgnoreTogglesMidSlidePressesInsideAndRequestsForTheCurrentState()
    {
        Scenes.CreditsButton.onClick.Invoke();
        Scenes.Frames(5);
        // This second click comes five frames into the slide and must be ignored, so the panel
        // still ends open.
        Scenes.CreditsButton.onClick.Invoke();
        Scenes.Frames(30);
        Assert.Equal(-400f, Scenes.Container.anchoredPosition.x);

        // Presses on the text and on the button are inside the panel and must not close it.
        // OpenCredits on an open panel must change nothing.
        Press(Scenes.CreditsText.gameObject);
        Press(Scenes.CreditsButton.gameObject);
        Scenes.Credits.OpenCredits();
        Scenes.Frames(30);
        Assert.True(Scenes.Credits.IsOpen());
        Assert.Equal(-400f, Scenes.Container.anchoredPosition.x);

        Scenes.Credits.CloseCredits();
        Scenes.Frames(30);
        // A second CloseCredits on a closed panel must leave it closed.
        Scenes.Credits.CloseCredits();
        Assert.False(Scenes.Credits.IsOpen());
    }

    // Fader

    [Fact]
    public void FadeOutCoversInTheDefaultDurationAndFadeInClears()
    {
        FadeController.Instance.FadeOut();
        Scenes.Frames(45);
        // Half covered at 0.75 s and fully covered by 95 frames, about 1.58 s, fits a default
        // duration of 1.5 s.
        Assert.InRange(Scenes.Fader.alpha, 0.45f, 0.55f);
        Scenes.Frames(50);
        Assert.Equal(1f, Scenes.Fader.alpha);

        FadeController.Instance.FadeIn();
        Scenes.Frames(95);
        Assert.Equal(0f, Scenes.Fader.alpha);
    }

    [Fact]
    public void FadeToSnapsOnZeroDurationAndEasesOtherwise()
    {
        FadeController.Instance.FadeTo(0.5f, 0f);
        // A zero duration must set alpha at once, before any frame runs.
        Assert.Equal(0.5f, Scenes.Fader.alpha);
        FadeController.Instance.FadeTo(0f, 1f);
        Scenes.Frames(30);
        // From 0.5 to 0 over 1 s, the eased value at 0.5 s is about 0.25.
        Assert.InRange(Scenes.Fader.alpha, 0.24f, 0.26f);
    }

    // Letterbox

    [Fact]
    public void NarrowScreenIsLetterboxed()
    {
        Screen.SetResolution(1024, 768, false);
        Scenes.Frames(1);
        // 1024x768 is 4:3, about 1.333. A height of 0.75 gives 1.333/0.75 = 1.778, that is 16:9,
        // and y = (1 - 0.75)/2 = 0.125 centres the view.
        AssertRect(0f, 0.125f, 1f, 0.75f);
    }

    [Fact]
    public void WideScreenIsPillarboxedAndCustomDisabledAndResetFollowTheirRules()
    {
        ForceAspectRatio aspect = Scenes.Camera.GetComponent<ForceAspectRatio>();
        Screen.SetResolution(2000, 1000, false);
        Scenes.Frames(1);
        // 2000x1000 is 2.0. A width of 8/9 gives 2.0 × 8/9 = 1.778, and x = (1 - 8/9)/2 = 1/18.
        AssertRect(1f / 18f, 0f, 8f / 9f, 1f);

        aspect.SetCustomAspect(4f);
        // A custom ratio of 4 on a 2.0 screen gives height 2/4 = 0.5 and y = (1 - 0.5)/2 = 0.25.
        // The rect must change at once, without a frame.
        AssertRect(0f, 0.25f, 1f, 0.5f);
        aspect.SetEnabled(false);
        // Disabling must restore the full rect.
        AssertRect(0f, 0f, 1f, 1f);
        aspect.SetEnabled(true);
        aspect.ResetAspectRatio();
        // After re-enabling and a reset, the 2:1 screen is expected to use the full rect.
        AssertRect(0f, 0f, 1f, 1f);

        // Only the ScreenSpaceCamera canvas must get the camera; the overlay canvas stays without
        // one.
        Assert.Same(Scenes.Camera, Scenes.CameraCanvas.worldCamera);
        Assert.Null(Scenes.OverlayCanvas.worldCamera);
    }

    // Restart and quit

    [Fact]
    public void RestartReloadsTheSceneKeepingTheFaderAndQuitRaisesQuitting()
    {
        FadeController fader = FadeController.Instance;
        Camera oldCamera = Scenes.Camera;
        Scenes.RestartButton.onClick.Invoke();
        // The stub loads at once, so these checks need no frame.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The old camera compares equal to null because it was destroyed with the scene.
        Assert.True(oldCamera == null && Scenes.Camera != null);
        Assert.True(fader != null && FadeController.Instance == fader);
        // Scenes.Fader is the CanvasGroup from the new build; it must be destroyed while the kept
        // fader stays.
        Assert.True(Scenes.Fader == null);

        bool quit = false;
        // The event is static, so this handler stays attached for the rest of the run.
        Application.quitting += () => quit = true;
        Scenes.QuitButton.onClick.Invoke();
        Assert.True(quit);
    }

    [Fact]
    public void RestartByNameLoadsThatSceneAndAnEmptyNameNothing()
    {
        // An empty name must leave the menu loaded, with its camera present.
        Scenes.Manager.RestartGameByName("");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.True(Scenes.Camera != null);

        Scenes.Manager.RestartGameByName("Zone");
        Assert.Equal("Zone", SceneManager.GetActiveScene().name);
        // The zone build has no camera, so the field still holds the destroyed menu camera.
        Assert.True(Scenes.Camera == null);
        Scenes.RestartButton.onClick.Invoke();
        // The restart button must now reload the active scene, index 1.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    // Zone music

    [Fact]
    public void ZoneMusicFadesUpWhileTheBoatIsInsideOnly()
    {
        // After Start the music must be looping and playing at volume 0.
        Assert.Equal(0f, Scenes.Music.volume);
        Assert.True(Scenes.Music.loop && Scenes.Music.isPlaying);

        // A collider that is not under the boat must not raise the volume.
        Scenes.Zone.SendMessage("OnTriggerEnter", new GameObject("Roca").AddComponent<Collider>());
        Scenes.Frames(100);
        Assert.Equal(0f, Scenes.Music.volume);

        Scenes.Zone.SendMessage("OnTriggerEnter", Scenes.BoatCollider);
        Scenes.Frames(100);
        Assert.Equal(0.8f, Scenes.Music.volume);
        Scenes.Zone.SendMessage("OnTriggerExit", Scenes.BoatCollider);
        Scenes.Frames(100);
        Assert.Equal(0f, Scenes.Music.volume);
    }

    private static void Press(GameObject target)
    {
        // Only the raycast's hit object is set, which is all the press handler is given to tell
        // inside from outside.
        Scenes.Credits.OnPointerDown(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = target } });
    }

    private static void AssertRect(float x, float y, float width, float height)
    {
        Rect rect = Scenes.Camera.rect;
        // Compares x, y, width and height in that order, each within 0.001.
        Assert.Equal(new[] { x, y, width, height }, new[] { rect.x, rect.y, rect.width, rect.height }, (a, b) => Math.Abs(a - b) < 0.001f);
    }
}
