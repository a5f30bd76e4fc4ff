/*
 * Slides a credits container sideways to open and close it, and fills its text on start. Start
 * records the container's anchored position as closed and derives the open position from
 * slideOffsetX. The button, OnPointerDown, OpenCredits and CloseCredits all go through
 * ToggleCredits, which starts a SlideTo coroutine and shows the click catcher only while open. One
 * stored coroutine handle blocks new toggles until the running slide finishes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class CreditsMenu : MonoBehaviour, IPointerDownHandler
{
    [Header("Contenedor (panel + botón)")]
    [SerializeField] private RectTransform creditsContainer;
    
    [Header("Botón")]
    [SerializeField] private Button creditsButton;

    [Header("ClickCatcher")]
    [SerializeField] private GameObject clickCatcher;

    [Header("Configuración")]
    [SerializeField] private float slideDuration = 0.4f;
    [SerializeField] private float slideOffsetX = -400f;

    [Header("Curva de animación")]
    [SerializeField] private AnimationCurve slideCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

    [Header("Contenido")]
    [SerializeField, TextArea(10, 30)]
    private string creditsText =
        "══════════════════════════════════════════════════════════════════════\n" +
        "                          CREDITS\n" +
        "══════════════════════════════════════════════════════════════════════\n\n" +
        "CHARACTERS\n" +
        "  Artist One · Artist Two · Mixamo\n\n" +
        "ENVIRONMENT & PROPS\n" +
        "  Artist Three · Artist Four · Artist Five · Artist Six\n\n" +
        "NATURE & SKY\n" +
        "  Artist Seven · Artist Eight · Artist Nine · Artist Ten\n" +
        "  Artist Eleven · Artist Twelve · Artist Thirteen · Artist Fourteen\n" +
        "  Artist Fifteen · Artist Sixteen · Artist Seventeen\n\n" +
        "──────────────────────────────────────────────────────────────────────\n\n" +
        "Game Design & Narrative    Dana Ferrer\n" +
        "Development                Dana Ferrer\n" +
        "Made with                  Unity 2020.3.49f1\n" +
        "Year                       2026\n\n" +
        "© 2026 Dana Ferrer / Northlight Studio\n" +
        "══════════════════════════════════════════════════════════════════════";

    [Header("Referencia al Text del panel")]
    [SerializeField] private TextMeshProUGUI creditsTextComponent;

    private Vector2 closedPosition;
    private Vector2 openPosition;

    private bool isOpen = false;
    private Coroutine currentAnimation;

    void Start()
    {
        // Escribir el texto al arrancar
        if (creditsTextComponent != null)
            creditsTextComponent.text = creditsText;

        if (creditsContainer != null)
        {
            // The container must already sit at its closed spot when Start runs; with slideOffsetX
            // -400 and a closed position of (100, 0), the open position is (-300, 0).
            closedPosition = creditsContainer.anchoredPosition;
            openPosition   = closedPosition + new Vector2(slideOffsetX, 0f);
            creditsContainer.anchoredPosition = closedPosition;
        }

        if (creditsButton != null)
        {
            // RemoveAllListeners clears only listeners added from script, leaving ToggleCredits as
            // the single script-added one; listeners set in the Inspector stay.
            creditsButton.onClick.RemoveAllListeners();
            creditsButton.onClick.AddListener(ToggleCredits);
        }

        if (clickCatcher != null)
            clickCatcher.SetActive(false);
    }

    public void ToggleCredits()
    {
        // Toggles are ignored while a slide is running; SlideTo clears the handle when it ends.
        if (currentAnimation != null) return;

        if (isOpen)
        {
            currentAnimation = StartCoroutine(SlideTo(openPosition, closedPosition));
            if (clickCatcher != null) clickCatcher.SetActive(false);
        }
        else
        {
            currentAnimation = StartCoroutine(SlideTo(closedPosition, openPosition));
            if (clickCatcher != null) clickCatcher.SetActive(true);
        }
    }

    private IEnumerator SlideTo(Vector2 from, Vector2 to)
    {
        // isOpen flips before the first yield, so it reports the destination state for the whole
        // slide.
        isOpen = !isOpen;
        float elapsed = 0f;

        while (elapsed < slideDuration)
        {
            elapsed += Time.deltaTime;
            // On the last frame t passes 1; Vector2.Lerp clamps it, and the assignment after the
            // loop lands exactly on the target. Halfway through a 0.4 s slide t is 0.5, which the
            // default ease-in-out curve maps to 0.5.
            float t = elapsed / slideDuration;
            float smoothT = slideCurve.Evaluate(t);

            if (creditsContainer != null)
                creditsContainer.anchoredPosition = Vector2.Lerp(from, to, smoothT);

            yield return null;
        }

        if (creditsContainer != null)
            creditsContainer.anchoredPosition = to;

        currentAnimation = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses only close the panel: while it is closed they are ignored, and presses on the
        // button or inside the container are left alone so the button's own click and the panel's
        // contents work. A press that hits no object also closes it.
        if (!isOpen) return;

        if (creditsButton != null)
        {
            GameObject clickedObject = eventData.pointerCurrentRaycast.gameObject;

            if (clickedObject != null)
            {
                if (clickedObject == creditsButton.gameObject ||
                    clickedObject.transform.IsChildOf(creditsButton.transform))
                    return;

                if (creditsContainer != null &&
                    clickedObject.transform.IsChildOf(creditsContainer.transform))
                    return;
            }
        }

        ToggleCredits();
    }

    public void OpenCredits()
    {
        // These only act when the panel is in the other state and no slide is running, so repeated
        // calls have no effect.
        if (!isOpen && currentAnimation == null) ToggleCredits();
    }

    public void CloseCredits()
    {
        if (isOpen && currentAnimation == null) ToggleCredits();
    }

    public bool IsOpen() { return isOpen; }
}
