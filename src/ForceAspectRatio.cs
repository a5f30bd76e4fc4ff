/*
 * Shrinks the camera's viewport to keep a fixed aspect ratio, adding bars above and below or at
 * the sides and centring the picture. Start saves the camera's original rect, points the listed
 * Screen Space - Camera canvases at this camera, and can apply the ratio at once. Update can
 * reapply it each frame so window resizes are followed.
 */
using UnityEngine;

public class ForceAspectRatio : MonoBehaviour
{
    [Header("Configuración")]
    [SerializeField] private bool enableAspectRatio = true;
    [SerializeField] private AspectRatioMode aspectMode = AspectRatioMode._16_9;
    [SerializeField] private float customAspect = 1.777f;
    [SerializeField] private bool applyOnStart = true;
    [SerializeField] private bool applyOnUpdate = true;
    
    [Header("UI (opcional)")]
    [SerializeField, Tooltip("Canvas que se renderizarán en esta cámara (se ajustarán automáticamente)")]
    private Canvas[] uiCanvases;
    
    private Camera cam;
    /// <summary>
    /// Restored when the effect is disabled or reset.
    /// </summary>
    private Rect originalRect;
    
    void Start()
    {
        cam = GetComponent<Camera>();
        
        if (cam == null)
        {
            Debug.LogError("❌ ForceAspectRatio: No se encontró componente Camera.");
            return;
        }
        
        originalRect = cam.rect;
        
        // Asignar este Camera a los Canvas
        AssignCameraToCanvases();
        
        if (applyOnStart)
        {
            ApplyAspectRatio();
        }
    }
    
    void Update()
    {
        if (applyOnUpdate)
        {
            ApplyAspectRatio();
        }
    }
    
    void ApplyAspectRatio()
    {
        if (cam == null) return;
        
        if (!enableAspectRatio)
        {
            cam.rect = originalRect;
            return;
        }
        
        float targetAspect = GetAspectValue(aspectMode);
        float screenAspect = (float)Screen.width / Screen.height;
        // Below 1 the screen is narrower than the target: a 4:3 screen (1.333) with a 16:9 target
        // (1.778) gives 0.75, so height 0.75 and y 0.125, leaving bars above and below.
        float scaleHeight = screenAspect / targetAspect;
        
        Rect rect = cam.rect;
        
        if (scaleHeight < 1f)
        {
            // La pantalla es más estrecha, centrar verticalmente
            rect.width = 1f;
            rect.height = scaleHeight;
            rect.x = 0f;
            rect.y = (1f - scaleHeight) / 2f;
        }
        else
        {
            // La pantalla es más ancha, centrar horizontalmente
            float scaleWidth = 1f / scaleHeight;
            // A 21:9 screen (2.333) with the 16:9 target gives 1.3125, so the width is about 0.762
            // and x about 0.119.
            rect.width = scaleWidth;
            rect.height = 1f;
            rect.x = (1f - scaleWidth) / 2f;
            rect.y = 0f;
        }
        
        cam.rect = rect;
    }
    
    void AssignCameraToCanvases()
    {
        if (uiCanvases == null || uiCanvases.Length == 0)
        {
            return;
        }
        
        foreach (Canvas canvas in uiCanvases)
        {
            // Only canvases in Screen Space - Camera mode use worldCamera; others are skipped.
            if (canvas != null && canvas.renderMode == RenderMode.ScreenSpaceCamera)
            {
                canvas.worldCamera = cam;
                Debug.Log($"✅ ForceAspectRatio: Canvas '{canvas.name}' asignado a la cámara.");
            }
        }
    }
    
    float GetAspectValue(AspectRatioMode mode)
    {
        switch (mode)
        {
            case AspectRatioMode._4_3: return 4f / 3f;
            case AspectRatioMode._5_4: return 5f / 4f;
            case AspectRatioMode._16_10: return 16f / 10f;
            case AspectRatioMode._16_9: return 16f / 9f;
            case AspectRatioMode.Custom: return customAspect;
            // Unlisted modes fall back to 16:9.
            default: return 16f / 9f;
        }
    }
    
    public void SetAspectRatio(AspectRatioMode newMode)
    {
        aspectMode = newMode;
        ApplyAspectRatio();
    }
    
    public void SetCustomAspect(float newAspect)
    {
        customAspect = newAspect;
        // Switches to Custom so GetAspectValue actually reads the new value.
        aspectMode = AspectRatioMode.Custom;
        ApplyAspectRatio();
    }
    
    public void SetEnabled(bool enabled)
    {
        enableAspectRatio = enabled;
        ApplyAspectRatio();
    }
    
    public void ResetAspectRatio()
    {
        // This restores the rect only once; with applyOnUpdate on, the next Update applies the
        // ratio again.
        if (cam != null)
        {
            cam.rect = originalRect;
        }
    }
}
