/*
 * Copies four blend layers from inspector fields into the SpriteRenderer's material: multiply,
 * overlay, screen and overwrite, each a color plus an opacity from 0 to 1. This happens once, in
 * Awake, which ExecuteInEditMode also runs in the editor. The shader property IDs are static, so
 * every instance reuses them.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class TreeShader : MonoBehaviour
{
    /// <summary>
    /// Resolved once when the class initializes. The names must match the shader's property names
    /// exactly.
    /// </summary>
    private static int _multiplyColorProperty    = Shader.PropertyToID("_multiplyColor");
    private static int _multiplyOpacityProperty  = Shader.PropertyToID("_multiplyOpacity");
    private static int _overlayColorProperty     = Shader.PropertyToID("_overlayColor");
    private static int _overlayOpacityProperty   = Shader.PropertyToID("_overlayOpacity");
    private static int _screenColorProperty      = Shader.PropertyToID("_screenColor");
    private static int _screenOpacityProperty    = Shader.PropertyToID("_screenOpacity");
    private static int _overwriteColorProperty   = Shader.PropertyToID("_overwriteColor");
    private static int _overwriteOpacityProperty = Shader.PropertyToID("_overwriteOpacity");

    [SerializeField]
    private Color _multiplyColor;

    [SerializeField, Range(0, 1)]
    private float _multiplyOpacity;

    [SerializeField]
    private Color _overlayColor;

    [SerializeField, Range(0, 1)]
    private float _overlayOpacity;

    [SerializeField]
    private Color _screenColor;

    [SerializeField, Range(0, 1)]
    private float _screenOpacity;
    
    [SerializeField]
    private Color _overwriteColor;

    [SerializeField, Range(0, 1)]
    private float _overwriteOpacity;

    private Material _material;

    private void Awake()
    {
        try
        {
            // Renderer.material gives this renderer its own material instance, so the values set
            // here do not change other sprites that share the material asset.
            _material = GetComponent<SpriteRenderer>()?.material;
            // Values are applied only at this point. Later edits to the fields take effect only
            // when Awake runs again.
            UpdateMaterial();
        }
        catch
        {
            // Any exception is turned into a warning, so the object still loads without the
            // colors.
            Debug.LogWarning("ErrorInTreeShader");
        }
    }
    
    private void UpdateMaterial()
    {
        // Nothing happens when no renderer or material was found.
        if (_material == null)
        {
            return;
        }
        
        _material.SetColor(_multiplyColorProperty, _multiplyColor);
        _material.SetColor(_overlayColorProperty, _overlayColor);
        _material.SetColor(_screenColorProperty, _screenColor);
        _material.SetColor(_overwriteColorProperty, _overwriteColor);
        _material.SetFloat(_multiplyOpacityProperty, _multiplyOpacity);
        _material.SetFloat(_overlayOpacityProperty, _overlayOpacity);
        _material.SetFloat(_screenOpacityProperty, _screenOpacity);
        _material.SetFloat(_overwriteOpacityProperty, _overwriteOpacity);
    }

}
