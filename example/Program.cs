// The start: plays Unity's part for one scene; each line typed names a vegetable for the bin.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

public static class Program
{
    public static void Main()
    {
        Bin bin = BuildScene();
        // Nothing calls Start on its own here, so the host sends it, and before the first Print,
        // since the order board's texts are filled by the bin's Start.
        bin.gameObject.SendMessage("Start");
        Print(bin);
        string line;
        // ReadLine gives null at the end of input, which ends the loop.
        while ((line = ReadLine()) != null)
        {
            // Ignores case and surrounding spaces, so " potato " finds Potato; an unknown name
            // leaves veg null.
            Vegetable veg = bin.plotManager.vegetableTypes.FirstOrDefault(v => v.name.ToLower() == line.Trim().ToLower());
            if (veg == null)
                WriteLine(line + " isn't a vegetable.");
            else
            {
                Drop(bin, veg);
                Print(bin);
            }
        }
    }

    // The scene before Start: the bin with its rocket and emitters, the order board and the plot.
    public static Bin BuildScene()
    {
        // ScoreTracker plays every sound through the AudioSource on its own object, so it fails
        // without this one.
        ScoreTracker tracker = new GameObject("ScoreTracker").AddComponent<ScoreTracker>();
        tracker.gameObject.AddComponent<AudioSource>();
        PlotManager plot = new GameObject("PlotManager").AddComponent<PlotManager>();
        plot.vegetableTypes = new[] { Prefab("Carrot", 2), Prefab("Potato", 3), Prefab("Turnip", 5) };

        // These names matter: Print and the tests find the texts by paths such as
        // "Order_Projector/Text_Order_Requestor".
        Transform board = new GameObject("Order_Projector").transform;
        Child<Text>("Text_Order_Requestor", board);
        Child<Text>("Text_Order_TypeQuantities", board);
        Child<Image>("Image_Order_1", board);
        Child<Image>("Image_Order_2", board);

        Bin bin = new GameObject("Bin").AddComponent<Bin>();
        bin.requireCertainVeggies = true;
        bin.requiredVeggies = new List<VegetableModel3D>();
        bin.acceptedVeggies = new List<VegetableModel3D>();
        bin.scoreTracker = tracker;
        bin.plotManager = plot;
        bin.gameObject.AddComponent<Rocket>();
        // Dust sits under Hex, so GetComponentsInChildren on the bin lists Hex before Dust.
        ParticleSystem emitter = Child<ParticleSystem>("Hex", bin.transform);
        Child<ParticleSystem>("Dust", emitter.transform);
        return bin;
    }

    public static T Child<T>(string name, Transform parent) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child.AddComponent<T>();
    }

    // Makes an instance of the vegetable's prefab and lets it fall into the bin.
    public static VegetableModel3D Drop(Bin bin, Vegetable veg)
    {
        // The copy is named like "Carrot(Clone)" and keeps the prefab's score modifier; its
        // Collider goes to the bin as in a trigger hit.
        VegetableModel3D instance = Object.Instantiate(veg.vegetableModel3D);
        bin.gameObject.SendMessage("OnTriggerEnter", instance.GetComponent<Collider>());
        return instance;
    }

    /// <summary>
    /// The 2D sprite carries the type's name, which the tests compare with the order images.
    /// </summary>
    static Vegetable Prefab(string name, int scoreModifier)
    {
        VegetableModel3D model3D = new GameObject(name).AddComponent<VegetableModel3D>();
        model3D.scoreModifier = scoreModifier;
        model3D.gameObject.AddComponent<Collider>();
        VegetableModel2D model2D = new GameObject(name + "2D").AddComponent<VegetableModel2D>();
        model2D.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return new Vegetable { name = name, scoreModifier = scoreModifier, vegetableModel2D = model2D, vegetableModel3D = model3D };
    }

    public static string Text(string path)
    {
        // A path that matches no live object gives null from Find, and this line then throws.
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    static void Print(Bin bin)
    {
        WriteLine("Order from " + Text("Order_Projector/Text_Order_Requestor") + ":");
        Write(Text("Order_Projector/Text_Order_TypeQuantities"));
        // The height shown is the bin's own, which the Rocket on the same object raises.
        WriteLine("Gardener's score: " + bin.scoreTracker.GetScore("Gardener") + ", rocket at " + bin.transform.position.y);
    }
}
