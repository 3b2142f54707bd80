using UnityEngine;

public class VegetableModel2D : MonoBehaviour
{
    public int HP = 3;
    public int scoreModifier;
    public ScoreTracker scoreTracker;

    // The mole called eater ate it: credit the eater and remove the vegetable.
    public void EatenBy(string eater)
    {
        scoreTracker.AddScore(scoreModifier, eater);
        Destroy(gameObject);
    }
}
