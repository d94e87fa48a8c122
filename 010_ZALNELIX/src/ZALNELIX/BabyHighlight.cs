/*
 * Fades a renderer's _TintColor in and out over 0.33 seconds and keeps at most one highlight shown
 * at a time. Every instance registers in a static list on Start. Show hides every registered
 * highlight, itself included, before marking itself shown. Update then ramps elapsed toward time
 * or toward zero, and disables the renderer once it has fully faded out.
 */
using UnityEngine;
using System.Collections.Generic;
namespace ZALNELIX
{
public class BabyHighlight : MonoBehaviour
{
	private float time = 0.33f;
    private Renderer meshRenderer;
    private Color defaultColor;
    private float elapsed;
    private static List<BabyHighlight> highlights;
    public bool isShow;
    private void Start()
    {
        if(highlights == null) { highlights = new List<BabyHighlight>(); }
        highlights.Add(this);
        this.meshRenderer = GetComponent<Renderer>();
        // Remembers the full tint, then starts transparent so the first Show fades in from zero.
        this.defaultColor = this.meshRenderer.material.GetColor("_TintColor");
        this.meshRenderer.material.SetColor("_TintColor", defaultColor * 0f);
    }
    
    private void OnDestroy()
    {
        highlights.Remove(this);
    }

    public void Show()
    {
        foreach (BabyHighlight highlight in highlights)
        {
            highlight.Hide();
        }
        isShow = true;
    }

    public void Hide()
    {
        this.isShow = false;
    }

    public static void HideAll()
    {
        if (highlights == null) { return; }
        foreach (BabyHighlight highlight in highlights)
        {
            highlight.Hide();
        }
    }

    private void Update()
    {
        if (this.elapsed == 0f && !this.isShow)
        {
            if (this.meshRenderer.enabled) { this.meshRenderer.enabled = false; }
            return;
        }
        // The exact comparisons hold because elapsed is clamped to exactly 0 or to time below.
        if (this.elapsed == this.time && this.isShow)
        {
            if (!this.meshRenderer.enabled) { this.meshRenderer.enabled = true; }
            return;
        }
        if (!this.meshRenderer.enabled)
        {
            this.meshRenderer.enabled = true;
        }
        if (this.isShow)
        {
            this.elapsed += Time.deltaTime;
            this.elapsed = Mathf.Min(this.time, this.elapsed);
        }
        else
        {
            this.elapsed -= Time.deltaTime;
            this.elapsed = Mathf.Max(0f, this.elapsed);
        }
        // Example: 0.165 seconds into a fade-in gives opacity 0.5.
        var opacity = this.elapsed / this.time;
        this.meshRenderer.material.SetColor("_TintColor", this.defaultColor * opacity);
    }
}
}
