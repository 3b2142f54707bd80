using UnityEngine;

public class VegetableModel3D : MonoBehaviour
{
    public int scoreModifier;

    /// <summary>
    /// Unity names a prefab's instances "Name(Clone)", so the names are compared without it.
    /// </summary>
    public bool IsPrefabOf(VegetableModel3D prefab)
    {
        return name.Replace("(Clone)", "") == prefab.name;
    }
}
