/*
 * Swaps a renderer's materials for one of three highlight sets and can restore them afterwards.
 * ChangeMaterial, MotionMaterial and BadMaterial are matched by index to ReferenceMaterial. The
 * Get methods map an array of existing materials onto one set by name, while the Set methods
 * replace a renderer's whole material array and remember what it had, for ReturnOldMaterial to put
 * back.
 */
using UnityEngine;

public class ShaderChange : MonoBehaviour {

    /// <summary>
    /// Set in Awake; when several instances exist, the last one awakened wins.
    /// </summary>
    public static ShaderChange Instance;
    private Renderer Renderer;
    /// <summary>
    /// Only one renderer and its saved materials are tracked at a time, and each Set call replaces
    /// them.
    /// </summary>
    private Material[] OldMaterial;

    [SerializeField]
    private Material[] ChangeMaterial;
    [SerializeField]
    private Material[] MotionMaterial;
    [SerializeField]
    private Material[] BadMaterial;
    [SerializeField]
    private Material[] ReferenceMaterial;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Each old material takes the motion material at the index of a reference whose name its own
    /// name contains; because the loop does not break, the last matching reference wins. Example: a
    /// material named "Barrel (Instance)" matches a reference named "Barrel".
    /// </summary>
    public Material[] GetMotionMaterial(Material[] oldMaterial)
    {
        Material[] newMaterial = new Material[oldMaterial.Length];

        for (int i = 0; i < oldMaterial.Length; i++)
        {
            int index = -1;
            for (int j = 0; j < ReferenceMaterial.Length; j++)
            {
                if (oldMaterial[i].name.Contains(ReferenceMaterial[j].name))
                {
                    index = j;
                    newMaterial[i] = MotionMaterial[j];
                }
            }
            // Unmatched entries stay null in the returned array; the gap is only logged.
            if (index == -1)
            {
                Debug.LogWarning("material " + oldMaterial[i].name + "missing");
            }
        }
        return newMaterial;
    }

    public Material[] GetChangeMaterial(Material[] oldMaterial)
    {
        Material[] newMaterial = new Material[oldMaterial.Length];

        for (int i = 0; i < oldMaterial.Length; i++)
        {
            int index = -1;
            for (int j = 0; j < ReferenceMaterial.Length; j++)
            {
                if (oldMaterial[i].name.Contains(ReferenceMaterial[j].name))
                {
                    index = j;
                    newMaterial[i] = ChangeMaterial[j];
                }
            }
            if (index == -1)
            {
                Debug.LogWarning("material " + oldMaterial[i].name + "missing");
            }
        }
        return newMaterial;
    }

    public Material[] GetBadMaterial(Material[] oldMaterial)
    {
        Material[] newMaterial = new Material[oldMaterial.Length];

        for (int i = 0; i < oldMaterial.Length; i++)
        {
            int index = -1;
            for (int j = 0; j < ReferenceMaterial.Length; j++)
            {
                if (oldMaterial[i].name.Contains(ReferenceMaterial[j].name))
                {
                    index = j;
                    newMaterial[i] = BadMaterial[j];
                }
            }
            if (index == -1)
            {
                Debug.LogWarning("material " + oldMaterial[i].name + "missing");
            }
        }
        return newMaterial;
    }

    /// <summary>
    /// Assigns the whole ChangeMaterial array whatever the renderer's own material count.
    /// </summary>
    public void SetClickableMaterial(Renderer rend)
    {
        Renderer = rend;
        OldMaterial = Renderer.materials;
        Renderer.materials = ChangeMaterial;
    }

    public void SetMotionMaterial(Renderer rend)
    {
        // The saved materials are kept when the renderer is already tracked, so clickable followed
        // by motion on the same renderer still restores the originals.
        if (rend != Renderer)
            OldMaterial = rend.materials;
        Renderer = rend;
        Renderer.materials = MotionMaterial;
    }

    /// <summary>
    /// Does nothing until one of the Set methods has recorded a renderer.
    /// </summary>
    public void ReturnOldMaterial()
    {
        if (Renderer != null && OldMaterial != null)
            Renderer.materials = OldMaterial;
    }

    public void SetBadMaterial(Renderer rend)
    {
        Renderer = rend;
        OldMaterial = Renderer.materials;
        Renderer.materials = BadMaterial;
    }   
}
