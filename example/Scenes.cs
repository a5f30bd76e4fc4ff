/*
 * Builds the two scenes in code and records their objects in static fields for the host and the
 * tests. Register adds Menu as index 0 and Zone as index 1. SceneManager calls the matching build
 * action after destroying every object that is not kept. BuildMenu calls BuildZone first, so the
 * menu holds everything the zone has. Loading Zone leaves the menu-only fields holding destroyed
 * objects, which compare equal to null. Private serialized fields are written by reflection, using
 * their names.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the two scenes: creates their objects, sets the serialized fields as a
/// scene file would, and wires the buttons as the inspector would. The latest objects stay here
/// so that the host can deliver what a player does.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every load overwrites these fields. A field that the latest build doesn't fill still refers
    /// to a destroyed object.
    /// </summary>
    public static Camera Camera;
    public static Canvas CameraCanvas;
    public static Canvas OverlayCanvas;
    public static CanvasGroup Fader;
    public static GameManager Manager;
    public static Button RestartButton;
    public static Button QuitButton;
    public static TextMeshProUGUI GlowText;
    public static TextMeshProUGUI PlainGlowText;
    public static TextMeshProUGUI MaterialText;
    public static Material GlowBase;
    public static Material Normal;
    public static Material Hover;
    public static CreditsMenu Credits;
    public static RectTransform Container;
    public static TextMeshProUGUI CreditsText;
    public static Button CreditsButton;
    public static GameObject Catcher;
    public static GameObject Zone;
    public static AudioSource Music;
    public static Collider BoatCollider;

    public static void Register()
    {
        // The order of these calls sets the build indices: Menu 0, Zone 1.
        SceneManager.AddSceneToBuild("Menu", BuildMenu);
        SceneManager.AddSceneToBuild("Zone", BuildZone);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The step is fixed, so 60 frames are one simulated second however long they take to
            // run.
            Engine.Frame(1f / 60f);
        }
    }

    // The menu scene: the zone scene with the camera, the fader and the menu texts added.
    private static void BuildMenu()
    {
        // The zone comes first, so the menu's Manager, buttons, music zone and boat are all
        // created by BuildZone.
        BuildZone();

        Camera = new GameObject("Main Camera").AddComponent<Camera>();
        CameraCanvas = new GameObject("Canvas Camara").AddComponent<Canvas>();
        CameraCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        OverlayCanvas = new GameObject("Canvas Overlay").AddComponent<Canvas>();
        // Both canvases go into uiCanvases. Only the first is set to ScreenSpaceCamera; the
        // overlay keeps the default RenderMode, ScreenSpaceOverlay, the enum's first value.
        Set(Camera.gameObject.AddComponent<ForceAspectRatio>(), "uiCanvases", new[] { CameraCanvas, OverlayCanvas });

        Fader = new GameObject("Fader").AddComponent<CanvasGroup>();
        // The FadeController sits on the same object as the CanvasGroup; the Fader field keeps the
        // group, not the controller.
        Fader.gameObject.AddComponent<FadeController>();

        GlowBase = new Material("Glow");
        // A null parent makes the text a root object.
        GlowText = Text("Jugar", null);
        Set(GlowText.gameObject.AddComponent<ButtonGlowHover>(), "baseMaterial", GlowBase);
        PlainGlowText = Text("Opciones", null);
        PlainGlowText.gameObject.AddComponent<ButtonGlowHover>();
        Normal = new Material("Normal");
        Hover = new Material("Hover");
        MaterialText = Text("Salir", null);
        ButtonHoverMaterial hoverMaterial = MaterialText.gameObject.AddComponent<ButtonHoverMaterial>();
        Set(hoverMaterial, "normalMaterial", Normal);
        Set(hoverMaterial, "hoverMaterial", Hover);

        Credits = new GameObject("Creditos").AddComponent<CreditsMenu>();
        Container = new GameObject("Contenedor").AddComponent<RectTransform>();
        Container.SetParent(Credits.transform);
        CreditsText = Text("Texto", Container);
        // The credits button is a text inside the container, so it is part of the panel's
        // hierarchy.
        CreditsButton = Text("Boton Creditos", Container).gameObject.AddComponent<Button>();
        // The catcher has no components besides its Transform; it is used only as a press target.
        Catcher = new GameObject("ClickCatcher");
        Catcher.transform.SetParent(Credits.transform);
        Set(Credits, "creditsContainer", Container);
        Set(Credits, "creditsButton", CreditsButton);
        Set(Credits, "clickCatcher", Catcher);
        Set(Credits, "creditsTextComponent", CreditsText);
    }

    // The zone scene: the game manager with its buttons, the music zone and the boat.
    private static void BuildZone()
    {
        Manager = new GameObject("GameManager").AddComponent<GameManager>();
        RestartButton = new GameObject("Reiniciar").AddComponent<Button>();
        // The listeners are bound to this Manager instance, and each load wires new buttons to its
        // new manager.
        RestartButton.onClick.AddListener(Manager.RestartGame);
        QuitButton = new GameObject("Salir").AddComponent<Button>();
        QuitButton.onClick.AddListener(Manager.QuitGame);

        Zone = new GameObject("Zona Musica");
        Zone.AddComponent<Collider>();
        Music = Zone.AddComponent<AudioSource>();
        // The tests expect the zone script to start from 0 after Start and to reach this value
        // while the boat is inside.
        Music.volume = 0.8f;
        GameObject boat = new GameObject("Bote");
        // The collider is on a child, "Casco", so trigger messages carry a collider whose object
        // is not the boat object itself.
        BoatCollider = new GameObject("Casco").AddComponent<Collider>();
        BoatCollider.transform.SetParent(boat.transform);
        ZoneMusicTrigger trigger = Zone.AddComponent<ZoneMusicTrigger>();
        // These fields are public and are set directly, without Set.
        trigger.musicSource = Music;
        trigger.boatObject = boat;
    }

    private static TextMeshProUGUI Text(string name, Transform parent)
    {
        TextMeshProUGUI text = new GameObject(name).AddComponent<TextMeshProUGUI>();
        text.transform.SetParent(parent);
        return text;
    }

    private static void Set(object target, string field, object value)
    {
        // GetField finds only non-public instance fields of the runtime type. A misspelled, public
        // or base-class-private name gives null, and SetValue then throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
