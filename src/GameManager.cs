/*
 * Provides quit and scene-reload actions, each logging before it acts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public void QuitGame()
    {
        Debug.Log("👋 Saliendo del juego...");
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void RestartGame()
    {
        Debug.Log("🔄 Reiniciando el juego...");
        // Reloading by build index needs the active scene to be in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void RestartGameByName(string sceneName)
    {
        Debug.Log($"🔄 Reiniciando el juego: {sceneName}");
        
        if (!string.IsNullOrEmpty(sceneName))
        {
            SceneManager.LoadScene(sceneName);
        }
        else
        {
            Debug.LogWarning("⚠️ No se especificó un nombre de escena válido.");
        }
    }
}
