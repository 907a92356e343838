/*
 * Shows the Mono heap memory in use on a TextMeshPro label every frame, in MB or KB, optionally
 * followed by the reserved heap size. ToggleKB and ToggleDetailView flip these two display
 * options.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Profiling;

public class MemoryTracer : MonoBehaviour
{
    public TextMeshProUGUI text;
    private bool showKB;
    private bool detailView;

    private void Update()
    {
        float divisor = showKB ? 1024f : 1024f * 1024f;
        string unit = showKB ? " KB" : " MB";
        string memory = (Profiler.GetMonoUsedSizeLong() / divisor).ToString("0.0") + unit;
        if (detailView)
        {
            memory += " / " + (Profiler.GetMonoHeapSizeLong() / divisor).ToString("0.0") + unit + " reserved";
        }
        text.text = memory;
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
