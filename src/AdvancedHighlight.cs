/*
 * Adds a timed gradient glow on top of the base highlight. When highlighting starts, each renderer
 * in Renderers gets _advancedMaterial, with its tiling and offset fitted so that one gradient
 * spans the whole _boundingRenderer area. A coroutine then sweeps the gradient offset upward from
 * time to time. The static ConcurrentGlows counter is shared by all instances and limits how many
 * sweeps may begin. Stopping the highlight stops the coroutine, gives back its counter slot if a
 * sweep was running, and puts HighlightMaterial back on each renderer.
 */
using System.Buffers;
using System.Collections;
using Level;
using UnityEngine;

public class AdvancedHighlight : Highlight
{
    public static int ConcurrentGlows = 0;

    [SerializeField] private Material _advancedMaterial;
    [SerializeField] private Renderer _boundingRenderer;
    [SerializeField] private float _gradientOpacity;
    [SerializeField] private Vector2 _gradientTiling;
    [SerializeField] private float _gradientRotation;

    private Coroutine _glowCoroutine;
    /// <summary>
    /// True only while this instance holds a ConcurrentGlows slot, so an interrupted sweep gives
    /// its slot back exactly once.
    /// </summary>
    private bool _glow = false;
    private static readonly int Offset = Shader.PropertyToID("_Offset");
    private static readonly int Opacity = Shader.PropertyToID("_Opacity");
    private static readonly int GradientTiling = Shader.PropertyToID("_Gradient_tiling");
    private static readonly int GradienOffset = Shader.PropertyToID("_Gradien_offset");
    private static readonly int Rotation = Shader.PropertyToID("_Rotation");
    private static readonly int Tiling = Shader.PropertyToID("_Tiling");

    protected override void Awake()
    {
        base.Awake();
    }

    private void ShowAdvancedMaterial()
    {
        Vector4 gradientOffset = new Vector4(0, -10, 0, 0);
        UpdateGlow(gradientOffset);
        _glowCoroutine = StartCoroutine(Glow());
    }

    private void HideAdvancedMaterial()
    {
        if (_glow)
        {
            ConcurrentGlows--;
            _glow = false;
        }
        StopCoroutine(_glowCoroutine);
        foreach (var spriteRenderer in Renderers)
        {
            spriteRenderer.material = HighlightMaterial;
        }
    }

    IEnumerator Glow()
    {
        WaitForSeconds wait = new WaitForSeconds(15.0f);
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        
        // A random delay of 5 to 30 seconds spreads instances out. After it, a sweep begins only
        // once the counter is three or less, and the counter is rechecked every 15 seconds.
        yield return new WaitForSeconds(Random.Range(5f, 30f));

        while (ConcurrentGlows > 3)
        { 
            yield return wait;
        }
        
        ConcurrentGlows++;
        _glow = true;
        
        
        Vector4 gradientOffset = new Vector4(0, -10, 0, 0);
        // Offset y runs from -10 to 10 in steps of 0.4, one step per frame, so a sweep takes about
        // 50 frames.
        while (gradientOffset.y < 10)
        {
            yield return waitForEndOfFrame;
            gradientOffset.y += 0.4f;
            UpdateGlow(gradientOffset);
        }
        _glow = false;
        ConcurrentGlows--;

        yield return new WaitForSeconds(Random.Range(20f, 30f));
        // Each cycle starts a fresh Glow and stores its handle, so HideAdvancedMaterial stops the
        // latest cycle rather than the finished one.
        _glowCoroutine = StartCoroutine(Glow());
    }

    private void UpdateGlow(Vector4 gradientOffset)
    {
        foreach (var spriteRenderer in Renderers)
        {
            spriteRenderer.material = _advancedMaterial;
            
            Bounds boundingBounds = _boundingRenderer.bounds;
            Bounds spriteBounds = spriteRenderer.bounds;

            Vector2 tiling;
            // Tiling is the sprite's share of the bounding box, and the offset centres that window
            // and then shifts it by the difference between the centres. Example: sprite width 2
            // and bounding width 4 give tiling.x 0.5 and a base offset of 0.25. If the bounding
            // centre sits 1 unit right of the sprite's, 0.25 is taken off, leaving offset.x at 0.
            tiling.x = spriteBounds.size.x / boundingBounds.size.x;
            tiling.y = spriteBounds.size.y / boundingBounds.size.y;

            spriteRenderer.material.SetVector(Tiling, tiling);
            Vector2 offset;
            offset.x = (1 - tiling.x) / 2 ;
            offset.y = (1 - tiling.y) / 2 ;
            offset.x -= ((_boundingRenderer.bounds.center.x - spriteBounds.center.x) / spriteBounds.size.x) * tiling.x;
            offset.y -= ((_boundingRenderer.bounds.center.y - spriteBounds.center.y) / spriteBounds.size.y) * tiling.y;
            
            spriteRenderer.material.SetVector(Offset, offset);
            spriteRenderer.material.SetFloat(Opacity, _gradientOpacity);
            spriteRenderer.material.SetVector(GradientTiling, _gradientTiling);
            spriteRenderer.material.SetVector(GradienOffset, gradientOffset);
            spriteRenderer.material.SetFloat(Rotation, _gradientRotation);
        }
    }
    
    protected override void StartHighlight()
    {
        base.StartHighlight();
        ShowAdvancedMaterial();
    }

    protected override void StopHighlight()
    {
        HideAdvancedMaterial();
        base.StopHighlight();
    }
}
