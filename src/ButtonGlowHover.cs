/*
 * Fades a glow value on a TextMeshPro label in and out while the pointer hovers over it. Start
 * gives the label its own material copy, Update eases the current glow toward a target each frame
 * and writes it to the copy's _GlowPower property, and the pointer handlers only move that target.
 * ResetGlow drops the glow at once, and OnDestroy destroys the copy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class ButtonGlowHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Configuración del Glow")]
    [SerializeField] private float glowIntensity = 0.6f;
    [SerializeField] private float enterSpeed = 8f;
    [SerializeField] private float exitSpeed = 12f;

    [Header("Materiales")]
    [SerializeField] private Material baseMaterial;

    // Referencias internas
    private TextMeshProUGUI textMesh;
    /// <summary>
    /// Created in Start from baseMaterial or the label's shared material, so glow changes on this
    /// button do not alter the material it was copied from.
    /// </summary>
    private Material materialInstance;
    private float currentGlow;
    private float targetGlow;
    private bool isHovering;

    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
        
        if (textMesh == null)
        {
            Debug.LogWarning("ButtonGlowHover: No se encontró TextMeshProUGUI.");
            return;
        }

        // Crear instancia del material para no modificar el original
        if (baseMaterial != null)
        {
            materialInstance = new Material(baseMaterial);
        }
        else
        {
            materialInstance = new Material(textMesh.fontSharedMaterial);
        }
        
        textMesh.fontMaterial = materialInstance;

        // Inicializar valores
        currentGlow = 0f; // Empezar desde 0
        targetGlow = 0f;
        materialInstance.SetFloat("_GlowPower", currentGlow);
    }

    void Update()
    {
        // Rising glow uses enterSpeed and falling glow uses exitSpeed; at 60 fps with speed 8 the
        // Lerp factor is about 0.13, so each frame closes roughly 13% of the remaining gap.
        float speed = targetGlow > 0 ? enterSpeed : exitSpeed;
        currentGlow = Mathf.Lerp(currentGlow, targetGlow, Time.deltaTime * speed);

        // Si el valor es muy pequeño, forzar a 0 para evitar cortes
        if (Mathf.Abs(currentGlow) < 0.001f)
        {
            currentGlow = 0f;
        }

        if (materialInstance != null)
        {
            materialInstance.SetFloat("_GlowPower", currentGlow);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isHovering = true;
        targetGlow = glowIntensity;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isHovering = false;
        targetGlow = 0f;
    }

    // Método público para resetear el glow cuando se activa el botón
    public void ResetGlow()
    {
        // Zeroes both values so the glow disappears immediately instead of fading out through
        // Update.
        targetGlow = 0f;
        currentGlow = 0f;
        isHovering = false;
        if (materialInstance != null)
        {
            materialInstance.SetFloat("_GlowPower", 0f);
        }
    }

    void OnDestroy()
    {
        // La copia del material se libera junto con el texto
        if (materialInstance != null)
        {
            Destroy(materialInstance);
        }
    }
}
