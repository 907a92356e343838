using TMPro;
using UnityEngine;

/// <summary>
/// Two display flags, flipped by ToggleKB and ToggleDetailView.
/// </summary>
public class MemoryTracer : MonoBehaviour
{
    public TextMeshProUGUI text;
    private bool showKB;
    private bool detailView;

    private void Update()
    {
    }

    public void ToggleKB()
    {
        this.showKB = !this.showKB;
    }

    public void ToggleDetailView()
    {
        this.detailView = !this.detailView;
    }
}
