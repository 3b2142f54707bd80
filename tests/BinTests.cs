/*
 * Drives the bin through the example's scene and checks a drop in each mode: taking anything,
 * taking only a rotating pick shown on the grinder projector, and taking only ordered types until
 * the orders are filled. Tests judge by the Gardener's score, the clips the tracker recorded, the
 * emitters' counts and whether the dropped copy still lives.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BinTests : SceneTests
{
    readonly AudioClip point = new AudioClip(), point2 = new AudioClip(), bad = new AudioClip();

    // The example's scene, with the bin in the mode given and the grinder's projector beside it.
    Bin Start(bool orders, bool rotating)
    {
        Bin bin = Program.BuildScene();
        bin.requireCertainVeggies = orders;
        bin.acceptCertainVeggies = rotating;
        // Built before Start, because the rotating bin's pick is read from its Name and Icon right
        // after Start.
        Transform projector = new GameObject("GrinderBin_Projector").transform;
        Program.Child<Image>("Icon", projector);
        Program.Child<Text>("Name", projector);
        bin.scoreTracker.pointClip = point;
        bin.scoreTracker.pointClip2 = point2;
        bin.scoreTracker.badScoreClip = bad;
        bin.gameObject.SendMessage("Start");
        return bin;
    }

    static Vegetable Type(Bin bin, string name) => bin.plotManager.vegetableTypes.First(v => v.name == name);
    static int Score(Bin bin) => bin.scoreTracker.GetScore("Gardener");
    static List<AudioClip> Played(Bin bin) => bin.scoreTracker.GetComponent<AudioSource>().played;

    [Fact]
    public void AcceptsAnythingScoresItAndBurstsBothEmitters()
    {
        Bin bin = Start(false, false);
        bin.multiplier = 3;
        VegetableModel3D veg = Program.Drop(bin, Type(bin, "Potato"));
        // Potato's modifier 3 times the multiplier 3 gives 9.
        Assert.Equal(9, Score(bin));
        Assert.Equal(new[] { point, point2 }, Played(bin));
        Assert.Equal(new[] { 20, 500 }, bin.GetComponentsInChildren<ParticleSystem>().Select(e => e.particleCount));
        // The copy counts as false once destroyed, through Object's bool conversion.
        Assert.False(veg);
    }

    [Fact]
    public void ZeroScorePlaysTheBinsNoPointsClip()
    {
        Bin bin = Start(false, false);
        bin.overrideNoPointClip = new AudioClip();
        Vegetable carrot = Type(bin, "Carrot");
        // Instantiate copies this field to the dropped copy, so it scores 0.
        carrot.vegetableModel3D.scoreModifier = 0;
        Program.Drop(bin, carrot);
        Assert.Equal(new[] { bin.overrideNoPointClip }, Played(bin));
        Assert.Equal(0, Score(bin));
    }

    [Fact]
    public void RotatingBinScoresItsPickAndPicksAgainAfterTheLimit()
    {
        // Seed 1 fixes the picks this test expects: Carrot, then Potato.
        Random.InitState(1);
        Bin bin = Start(false, true);
        Assert.Equal("Carrot", Program.Text("GrinderBin_Projector/Name"));
        Assert.Equal("Carrot", GameObject.Find("GrinderBin_Projector/Icon").GetComponent<Image>().sprite.name);
        Program.Drop(bin, Type(bin, "Carrot"));
        Assert.Equal(2, Score(bin));
        bin.randomizedVegTimeLimit = 2;
        // With a limit of 2, three Updates keep Carrot and the fourth changes the pick.
        for (int i = 0; i < 3; i++) bin.gameObject.SendMessage("Update");
        Assert.Equal("Carrot", Program.Text("GrinderBin_Projector/Name"));
        bin.gameObject.SendMessage("Update");
        Assert.Equal("Potato", Program.Text("GrinderBin_Projector/Name"));
        Program.Drop(bin, Type(bin, "Carrot"));
        // Carrot is no longer the pick, so the score stays 2.
        Assert.Equal(2, Score(bin));
    }

    [Fact]
    public void FillingTheOrdersScoresThemAndLaunchesTheRocket()
    {
        Bin bin = Start(true, false);
        Assert.NotEmpty(Program.Text("Order_Projector/Text_Order_Requestor"));
        // Each line reads "quantity name", e.g. "2 Carrot" becomes ["2", "Carrot"]; the empty part
        // after the last newline is dropped.
        string[][] orders = Program.Text("Order_Projector/Text_Order_TypeQuantities").Split('\n').Where(l => l != "").Select(l => l.Split(' ')).ToArray();
        Assert.Equal(orders.Select(o => o[1]), GameObject.Find("Order_Projector").GetComponentsInChildren<Image>().Select(i => i.sprite.name));
        // One name per unit ordered; all but the first are delivered next, which scores nothing
        // and leaves the rocket down.
        List<string> deliveries = orders.SelectMany(o => Enumerable.Repeat(o[1], int.Parse(o[0]))).ToList();
        foreach (string name in deliveries.Skip(1)) Program.Drop(bin, Type(bin, name));
        Assert.Equal(0, Score(bin));
        Assert.Equal(0, bin.transform.position.y);
        Program.Drop(bin, Type(bin, deliveries[0]));
        Assert.Matches("^0 \\w+ \n0 \\w+ \n$", Program.Text("Order_Projector/Text_Order_TypeQuantities"));
        Program.Drop(bin, Type(bin, deliveries[0]));
        // The ordered types' modifiers summed, times 6; with Carrot and Turnip that is (2 + 5) * 6
        // = 42.
        Assert.Equal(orders.Sum(o => Type(bin, o[1]).scoreModifier) * 6, Score(bin));
        // 100 is the Rocket's default launchHeight.
        Assert.Equal(100, bin.transform.position.y);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void RestrictedBinRefusesOtherVegetables(bool orders)
    {
        Bin bin = Start(orders, !orders);
        string shown = Program.Text("Order_Projector/Text_Order_TypeQuantities") + Program.Text("GrinderBin_Projector/Name");
        // Takes the first type named on neither board, so it is neither ordered nor the pick.
        VegetableModel3D veg = Program.Drop(bin, bin.plotManager.vegetableTypes.First(v => !shown.Contains(v.name)));
        Assert.Equal(0, Score(bin));
        Assert.Equal(new[] { bad }, Played(bin));
        Assert.False(veg);
    }
}
