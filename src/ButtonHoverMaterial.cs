/*
 * Swaps a TextMeshPro label between a normal and a hover material as the pointer enters and leaves
 * it, putting the normal material on in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class ButtonHoverMaterial : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [Header("Materiales")]
    [SerializeField] private Material normalMaterial;
    [SerializeField] private Material hoverMaterial;

    private TextMeshProUGUI textMesh;

    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
        
        if (textMesh == null)
        {
            Debug.LogWarning("ButtonHoverMaterial: No se encontró TextMeshProUGUI en " + gameObject.name);
            return;
        }

        // Asignar material normal al inicio
        if (normalMaterial != null)
        {
            textMesh.fontMaterial = normalMaterial;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Both handlers do nothing if Start found no label or if the matching material is
        // unassigned.
        if (textMesh != null && hoverMaterial != null)
        {
            textMesh.fontMaterial = hoverMaterial;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (textMesh != null && normalMaterial != null)
        {
            textMesh.fontMaterial = normalMaterial;
        }
    }
}
