/*
 * Adds a glow pass to the camera it sits on. Before culling, a hidden camera copies this camera
 * and renders the scene with a replacement shader into a reduced-size texture. That texture is
 * then blurred in separate vertical and horizontal passes. OnRenderImage composites it over the
 * frame, or shows it alone when debugGlow is set. The materials and the effect camera are created
 * on first use and destroyed with the component.
 */
using UnityEngine;

public class ReplacementGlow : MonoBehaviour
{
    public bool debugGlow;
    public float sepBlurSpread = 1.5f;
    public Shader shaderReplacement;
    public Shader shaderComposite;
    public Shader shaderBlur;
    public int blurIterations = 3; //how often

    private Camera effectCamera;
    private Material materialComposite;
    private Material materialBlur;
    protected RenderTexture renderTextureGlow;

    /// <summary>
    /// Pushed to shaders as the global _ReplacementGlowExtraGlow just before the replacement
    /// render.
    /// </summary>
    public float extraGlow = 10;
    /// <summary>
    /// Fraction of the screen size used for the glow textures: 0.5 on a 1024x576 screen gives
    /// 512x288.
    /// </summary>
    public float glowResolution = 0.5f;

    public void OnPreCull()
    {

        // renderTextureGlow must stay alive from OnPreCull until OnRenderImage in the same frame,
        // so it is released at the start of the next OnPreCull, or at destroy.
        if (renderTextureGlow != null)
        {
            //currently render textures are not allowed to resize, so do it manualy.
            RenderTexture.ReleaseTemporary(renderTextureGlow);
            renderTextureGlow = null;
        }

        int glowWidth = (int)(Screen.width * glowResolution);
        int glowHeight = (int)(Screen.height * glowResolution);
        //allocate new textures
        renderTextureGlow = RenderTexture.GetTemporary(glowWidth, glowHeight, 16, RenderTextureFormat.Default);
        // Scratch target for the two-way blur; it is released at the end of this method.
        RenderTexture temporaryRenderTextureGlow = RenderTexture.GetTemporary(glowWidth, glowHeight, 16, RenderTextureFormat.Default);

        //setup the effect camera from the current main camera settings
        Camera effectCamera = GetEffectCamera();
        // Copied every frame so the effect camera follows this camera's transform and settings.
        // The clear is then set to transparent black, so pixels the replacement pass does not draw
        // stay black with zero alpha.
        effectCamera.CopyFrom(camera);
        effectCamera.backgroundColor = new Color(0, 0, 0, 0);
        effectCamera.clearFlags = CameraClearFlags.SolidColor;

        //make it render replacement for bloom
        Shader.SetGlobalFloat("_ReplacementGlowExtraGlow", extraGlow);
        effectCamera.targetTexture = renderTextureGlow;
        // Objects are drawn only when their shader's RenderGlow tag matches a subshader in
        // shaderReplacement.
        effectCamera.RenderWithShader(shaderReplacement, "RenderGlow");

        // Do the blur passes
        Material blurMaterial = GetBlurMaterial();

        // Each iteration blurs vertically into the scratch texture, then horizontally back, so the
        // result always ends in renderTextureGlow. The offset is sepBlurSpread texels, e.g. 1.5 /
        // 288 in UV on a 288-pixel-high texture. With blurIterations 0 the glow stays unblurred.
        for (int i = 0; i < blurIterations; i++)
        {
            blurMaterial.SetVector("offsets", new Vector4(0, sepBlurSpread * 1.0f / renderTextureGlow.height, 0, 0));
            Graphics.Blit(renderTextureGlow, temporaryRenderTextureGlow, blurMaterial);

            blurMaterial.SetVector("offsets", new Vector4(sepBlurSpread * 1.0f / renderTextureGlow.width, 0, 0, 0));
            Graphics.Blit(temporaryRenderTextureGlow, renderTextureGlow, blurMaterial);
        }

        //free render textures
        RenderTexture.ReleaseTemporary(temporaryRenderTextureGlow);
    }

    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (debugGlow)
        {
            // Shows the raw glow buffer in place of the scene.
            Graphics.Blit(renderTextureGlow, destination);
            return;
        }

        Material composite = GetCompositeMaterial();
        composite.SetTexture("_GlowTex", renderTextureGlow);
        // The composite strength is fixed at 1.5 here.
        composite.SetFloat("intensity", 1.5f);
        Graphics.Blit(source, destination, composite);
    }

    protected Material GetCompositeMaterial()
    {
        if (materialComposite == null)
        {
            materialComposite = new Material(shaderComposite);
        }

        return materialComposite;
    }

    protected Material GetBlurMaterial()
    {
        if (materialBlur == null)
        {
            materialBlur = new Material(shaderBlur);
        }

        return materialBlur;
    }

    protected Camera GetEffectCamera()
    {
        if (effectCamera == null)
        {
            GameObject go = new GameObject("Effect Camera");
            // Hidden and not saved with the scene. Disabled so it renders only through the
            // explicit RenderWithShader call in OnPreCull.
            go.hideFlags = HideFlags.HideAndDontSave;

            effectCamera = go.AddComponent<Camera>();
            effectCamera.enabled = false;
        }

        return effectCamera;
    }

    public void OnDestroy()
    {
        // Frees what the lazy getters created and the glow texture from the last frame.
        if (effectCamera != null) Destroy(effectCamera.gameObject);
        if (materialComposite != null) Destroy(materialComposite);
        if (materialBlur != null) Destroy(materialBlur);
        if (renderTextureGlow != null) RenderTexture.ReleaseTemporary(renderTextureGlow);
    }
}
