/*
 * Makes a set of objects glow in single pulses. DoPulse arms a rise from the normal glow level to
 * a peak. Update then ramps the intensity up and back down at the given rate per second and
 * returns to the steady level. Start must run first to collect the materials that expose
 * _GlowIntensity, and every frame writes the current intensity to those materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPulse : MonoBehaviour {

    protected enum PulseState
    {
        Normal,
        PulseUp,
        PulseDown
    }

    protected PulseState state;
    protected float glowIntensity;
    /// <summary>
    /// Taken from renderer.material, so each entry is that renderer's own material instance.
    /// </summary>
    protected Material[] materials;

    public GameObject[] effectedObjects;

    public float glowLevelNormal = 0.2f;
    protected float glowPulseSpeedFactor = 1f;
    protected float glowLevelPulse = 1f;

    /// <summary>
    /// Ignored while a pulse is running, so overlapping calls neither restart nor stretch it. level
    /// must exceed glowLevelNormal and speed must exceed 0.01, or the call only logs an error.
    /// </summary>
    public void DoPulse(float level, float speed)
    {
        if (level <= glowLevelNormal)
        {
            Debug.LogError("Glow level normal lower then max level");
            return;
        }
        if (speed <= 0.01f)
        {
            Debug.LogError("Glow level speed less then 0.01f");
            return;
        }
        if (state == PulseState.Normal)
        {
            this.glowPulseSpeedFactor = speed;
            this.glowLevelPulse = level;
            state = PulseState.PulseUp;
        }
    }

	// Use this for initialization
	public void Start () {
        glowIntensity = glowLevelNormal;

        List<Material> mats = new List<Material>();

        foreach (GameObject go in effectedObjects)
        {

            // Only the first MeshRenderer and the first SkinnedMeshRenderer under each object are
            // considered, and only if their material has _GlowIntensity.
            MeshRenderer mr = go.GetComponentInChildren<MeshRenderer>();
            if (mr != null)
            {
                if (mr.material.HasProperty("_GlowIntensity"))
                {
                    mats.Add(mr.material);
                }
            }
            SkinnedMeshRenderer smr = go.GetComponentInChildren<SkinnedMeshRenderer>();
            if (smr != null)
            {
                if (smr.material.HasProperty("_GlowIntensity"))
                {
                    mats.Add(smr.material);
                }
            }
        }
        materials = mats.ToArray();
	}

	// Update is called once per frame
	public void Update () {
        if (state == PulseState.Normal)
        {
            SetMaterialGlow(glowLevelNormal);
            return;
        }
        if (state == PulseState.PulseUp)
        {
            // Intensity changes by speed units per second. From 0.2 to a level of 1 at speed 2
            // takes 0.4 s up, then about the same time back down.
            glowIntensity = glowIntensity + Time.deltaTime * glowPulseSpeedFactor;
            if (glowIntensity >= glowLevelPulse)
            {
                state = PulseState.PulseDown;
            }
            SetMaterialGlow(glowIntensity);
            return;
        }
        if (state == PulseState.PulseDown)
        {
            glowIntensity = glowIntensity - Time.deltaTime * glowPulseSpeedFactor;
            // The last step may overshoot below the normal level. From the next frame, the Normal
            // branch writes glowLevelNormal again.
            if (glowIntensity <= glowLevelNormal)
            {
                state = PulseState.Normal;
            }
            SetMaterialGlow(glowIntensity);
            return;
        }
	}

    protected void SetMaterialGlow(float intensity)
    {
        foreach (Material m in materials)
        {
            // The texture alpha gets the raw intensity and _GlowIntensity gets twice it, so the
            // normal level 0.2 writes 0.2 and 0.4.
            m.SetFloat("_GlowTexAlpha", intensity);
            m.SetFloat("_GlowIntensity", intensity * 2f);
        }
    }
}
