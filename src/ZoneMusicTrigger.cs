/*
 * Fades looping music in while a boat is inside this trigger zone and out when it leaves. Start
 * records the source's volume as the full level, mutes it and starts playback, so the triggers
 * only change the volume.
 */
using System.Collections;
using UnityEngine;

public class ZoneMusicTrigger : MonoBehaviour
{
    [Header("Audio Source de la música")]
    public AudioSource musicSource; 

    [Header("Fundido")]
    public float fadeInTime = 1.5f;
    public float fadeOutTime = 1.5f;

    [Header("Referencia al bote")]
    public GameObject boatObject;

    private float originalVolume;

    private void Start()
    {
        if (musicSource == null)
        {
            return;
        }

        originalVolume  = musicSource.volume;
        musicSource.volume = 0f;
        musicSource.loop   = true;
        musicSource.Play();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Matches any collider whose hierarchy root is boatObject, so colliders on child objects
        // count and boatObject must be a root object.
        if (other.transform.root.gameObject == boatObject)
        {
            // Stopping the running fade keeps two fades from fighting; the new one starts from the
            // current volume.
            StopAllCoroutines();
            StartCoroutine(FadeVolume(originalVolume, fadeInTime));
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.root.gameObject == boatObject)
        {
            StopAllCoroutines();
            StartCoroutine(FadeVolume(0f, fadeOutTime));
        }
    }

    private IEnumerator FadeVolume(float targetVolume, float duration)
    {
        float startVolume = musicSource.volume;
        float elapsed     = 0f;

        while (elapsed < duration)
        {
            elapsed            += Time.deltaTime;
            musicSource.volume  = Mathf.Lerp(startVolume, targetVolume, elapsed / duration);
            yield return null;
        }

        musicSource.volume = targetVolume;
    }
}
