/// <summary>
/// One of PlotManager's vegetable types, with its 2D model for the moles' plot and its 3D prefab.
/// </summary>
[System.Serializable]
public class Vegetable
{
    public string name;
    public int scoreModifier;
    public VegetableModel2D vegetableModel2D;
    public VegetableModel3D vegetableModel3D;
}
