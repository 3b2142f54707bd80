/*
 * Holds the vegetable types that the example and the tests look up by name.
 */
using UnityEngine;

public class PlotManager : MonoBehaviour
{
    public Vegetable[] vegetableTypes;
}
