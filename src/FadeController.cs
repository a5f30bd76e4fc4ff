/*
 * Drives the alpha of a CanvasGroup used as a fade overlay through one instance that survives
 * scene loads. Awake keeps the first instance and destroys later ones. Start makes the overlay
 * fully transparent, so FadeOut raises alpha to 1 to cover the screen and FadeIn lowers it to 0.
 */
using UnityEngine;
using System.Collections;

public class FadeController : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup fadeGroup;
    
    [SerializeField]
    private float defaultDuration = 1.5f;
    
    public static FadeController Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        if (fadeGroup == null)
        {
            fadeGroup = GetComponent<CanvasGroup>();
        }

        if (fadeGroup != null)
        {
            fadeGroup.alpha = 0f;
        }
    }

    public void FadeTo(float targetAlpha, float duration)
    {
        StartCoroutine(FadeCoroutine(targetAlpha, duration));
    }

    public void FadeIn(float duration = -1f)
    {
        // A negative duration, the default, means defaultDuration.
        if (duration < 0) duration = defaultDuration;
        StartCoroutine(FadeCoroutine(0f, duration));
    }

    public void FadeOut(float duration = -1f)
    {
        if (duration < 0) duration = defaultDuration;
        StartCoroutine(FadeCoroutine(1f, duration));
    }

    private IEnumerator FadeCoroutine(float targetAlpha, float duration)
    {
        if (fadeGroup == null) 
        {
            yield break;
        }

        // Each fade starts from the current alpha, and earlier fades are not stopped, so
        // overlapping calls all write alpha until they end; a duration of 0 sets the target at
        // once.
        float startAlpha = fadeGroup.alpha;
        float elapsed = 0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float t = elapsed / duration;
            fadeGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, t);
            yield return null;
        }

        fadeGroup.alpha = targetAlpha;
    }
}
