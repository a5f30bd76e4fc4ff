/*
 * Runs the example scenes from a console host in seven printed stages: letterbox, hover, credits,
 * fader, zone music, restart and quit. Each stage does what a player or the platform would do: it
 * changes the screen size, sends pointer events, clicks buttons or sends trigger messages. It then
 * advances time with Scenes.Frames at 1/60 s a frame and prints the values the behaviours changed.
 * Objects are reached through Scenes' static fields, and every scene load overwrites them, so
 * after a restart they refer to the new copies. Scenes.Register has to run before the first
 * LoadScene, because it fills the build list.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part. It loads the menu scene, runs frames at 60 fps and delivers
/// the screen sizes, pointer events and triggers that a player would cause.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Environment.Exit ends the process from inside the handler, so once Application.quitting
        // is raised, nothing after the raising call runs.
        Application.quitting += () =>
        {
            Console.WriteLine("Application.quitting: fin de la ejecución");
            Environment.Exit(0);
        };
        Scenes.Register();
        // Index 0 is "Menu" because Register adds it first.
        SceneManager.LoadScene(0);
        // This frame runs Start on every new behaviour before any stage reads or changes it.
        Scenes.Frames(1);

        Console.WriteLine("1. Letterbox");
        // Each size change is followed by a frame, so the camera's behaviours get an Update with
        // the new size before the rect is printed.
        Screen.SetResolution(1024, 768, false);
        Scenes.Frames(1);
        Console.WriteLine($"   4:3  camera rect {Scenes.Camera.rect}");
        // 2560/1097 is about 2.33, wider than 16:9 (about 1.78).
        Screen.SetResolution(2560, 1097, false);
        Scenes.Frames(1);
        Console.WriteLine($"   21:9 camera rect {Scenes.Camera.rect}");
        // The null checks use the engine's equality, so a destroyed camera would also print false.
        Console.WriteLine($"   camera given to: Screen Space - Camera canvas {Scenes.CameraCanvas.worldCamera != null}, overlay canvas {Scenes.OverlayCanvas.worldCamera != null}");

        Console.WriteLine("2. Hover");
        Hover(Scenes.GlowText.GetComponent<ButtonGlowHover>(), () => Scenes.GlowText.fontMaterial.GetFloat("_GlowPower").ToString("0.000"));
        // GlowBase is the material handed to the script as baseMaterial; printing its own
        // _GlowPower shows whether the hover left it unchanged.
        Console.WriteLine($"   base material _GlowPower still {Scenes.GlowBase.GetFloat("_GlowPower")}");
        // The host assigns no baseMaterial to this text's ButtonGlowHover, so this run shows the
        // script with that field left as it is.
        Hover(Scenes.PlainGlowText.GetComponent<ButtonGlowHover>(), () => Scenes.PlainGlowText.fontMaterial.GetFloat("_GlowPower").ToString("0.000"));
        Hover(Scenes.MaterialText.GetComponent<ButtonHoverMaterial>(), () => Scenes.MaterialText.fontMaterial.name);

        Console.WriteLine("3. Credits");
        Scenes.CreditsButton.onClick.Invoke();
        Scenes.Frames(30);
        // Split('\n')[1] takes the second line of the credits text, so the text needs at least one
        // line break.
        Console.WriteLine($"   opened: container x {Scenes.Container.anchoredPosition.x}, catcher shown {Scenes.Catcher.activeSelf}, text '{Scenes.CreditsText.text.Split('\n')[1].Trim()}'");
        // The raycast hit is the credits text, a child of the container, so this is a press inside
        // the panel.
        Scenes.Credits.OnPointerDown(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = Scenes.CreditsText.gameObject } });
        Scenes.Frames(30);
        Console.WriteLine($"   press inside the panel: open {Scenes.Credits.IsOpen()}, container x {Scenes.Container.anchoredPosition.x}");
        // The catcher is the hit, which counts as a press outside the panel.
        Scenes.Credits.OnPointerDown(new PointerEventData { pointerCurrentRaycast = new RaycastResult { gameObject = Scenes.Catcher } });
        Scenes.Frames(30);
        Console.WriteLine($"   press outside: open {Scenes.Credits.IsOpen()}, container x {Scenes.Container.anchoredPosition.x}, catcher shown {Scenes.Catcher.activeSelf}");

        Console.WriteLine("4. Fader");
        FadeController.Instance.FadeOut();
        // At 1/60 s a frame, 45 frames are 0.75 s and 90 frames are 1.5 s, which are the times in
        // the printed labels.
        Scenes.Frames(45);
        Console.WriteLine($"   FadeOut, 0.75 s: alpha {Scenes.Fader.alpha:0.000}");
        Scenes.Frames(45);
        Console.WriteLine($"   FadeOut, 1.5 s: alpha {Scenes.Fader.alpha:0.000}");
        FadeController.Instance.FadeIn();
        Scenes.Frames(90);
        Console.WriteLine($"   FadeIn, 1.5 s: alpha {Scenes.Fader.alpha:0.000}");

        Console.WriteLine("5. Zone music");
        // SendMessage calls OnTriggerEnter on every behaviour of the zone object. The collider
        // passed is the boat's hull, a child of the object that was given to the trigger as
        // boatObject.
        Scenes.Zone.SendMessage("OnTriggerEnter", Scenes.BoatCollider);
        Scenes.Frames(45);
        Console.WriteLine($"   boat inside, 0.75 s: volume {Scenes.Music.volume:0.000}");
        Scenes.Frames(45);
        Console.WriteLine($"   boat inside, 1.5 s: volume {Scenes.Music.volume:0.000}");
        Scenes.Zone.SendMessage("OnTriggerExit", Scenes.BoatCollider);
        Scenes.Frames(90);
        Console.WriteLine($"   boat gone, 1.5 s: volume {Scenes.Music.volume:0.000}, loop {Scenes.Music.loop}, playing {Scenes.Music.isPlaying}");

        Console.WriteLine("6. Restart");
        // The instance is saved before the restart so that it can be compared with
        // FadeController.Instance after the reload.
        FadeController fader = FadeController.Instance;
        Scenes.RestartButton.onClick.Invoke();
        Scenes.Frames(1);
        // Scenes.Fader now holds the CanvasGroup created by the new menu build, so the last figure
        // shows whether that second copy was destroyed.
        Console.WriteLine($"   active scene {SceneManager.GetActiveScene().buildIndex} '{SceneManager.GetActiveScene().name}', fader kept {FadeController.Instance == fader && fader != null}, new fader copy gone {Scenes.Fader == null}");
        Scenes.Manager.RestartGameByName("");
        Console.WriteLine($"   active scene '{SceneManager.GetActiveScene().name}'");
        Scenes.Manager.RestartGameByName("Zone");
        // A frame runs Start on the new zone's behaviours before the music is read.
        Scenes.Frames(1);
        Console.WriteLine($"   active scene '{SceneManager.GetActiveScene().name}', volume {Scenes.Music.volume}, playing {Scenes.Music.isPlaying}");

        Console.WriteLine("7. Quit");
        Scenes.QuitButton.onClick.Invoke();
    }

    // Pointer enter, frames, pointer exit, frames, printing the figure that the hover changes.
    private static void Hover(MonoBehaviour text, Func<string> figure)
    {
        // The behaviour passed in must implement both pointer interfaces, or the casts throw. The
        // first figure is taken before the enter; each later figure comes after 10 frames, a sixth
        // of a second.
        Console.Write($"   {text.name}: {figure()}");
        ((IPointerEnterHandler)text).OnPointerEnter(new PointerEventData());
        for (int i = 0; i < 3; i++)
        {
            Scenes.Frames(10);
            Console.Write($" -> {figure()}");
        }
        ((IPointerExitHandler)text).OnPointerExit(new PointerEventData());
        for (int i = 0; i < 3; i++)
        {
            Scenes.Frames(10);
            Console.Write($" -> {figure()}");
        }
        Console.WriteLine();
    }
}
