/*
 * Checks the mole script on objects built like the game's moles: moving one tile per input on its
 * own axis, being stopped by a Collider2D, biting a touched vegetable until its HP runs out, and
 * turning round on meeting another mole. Input is set before the FixedUpdate steps that read it
 * and cleared after.
 */
using UnityEngine;
using Xunit;

public class MoleTests : SceneTests
{
    /// <summary>
    /// Two AudioSources, as the tests expect the first to play on a bite and the second when the
    /// vegetable is eaten; the suffix picks axes such as "Horizontal_P1".
    /// </summary>
    static Mole Mole(string name, float x, string suffix = "_P1")
    {
        GameObject go = new GameObject(name) { tag = "Mole" };
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioSource>();
        Mole mole = go.AddComponent<Mole>();
        mole.inputSuffix = suffix;
        go.SendMessage("Start");
        return mole;
    }

    static VegetableModel2D Carrot(Mole mole)
    {
        GameObject go = new GameObject("Carrot") { tag = "Vegetable" };
        VegetableModel2D veg = go.AddComponent<VegetableModel2D>();
        veg.HP = 2;
        veg.scoreModifier = 4;
        veg.scoreTracker = new GameObject("ScoreTracker").AddComponent<ScoreTracker>();
        // The mole learns of the carrot through OnCollisionEnter2D, as from a physics contact.
        mole.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = go });
        return veg;
    }

    static void Step(Mole mole, int steps)
    {
        for (int i = 0; i < steps; i++) mole.gameObject.SendMessage("FixedUpdate");
    }

    /// <summary>
    /// GetButtonDown here stays true until cleared, so the button is released after one step to
    /// count as one press.
    /// </summary>
    static void Press(Mole mole)
    {
        Input.SetButtonDown("Action_P1", true);
        Step(mole, 1);
        Input.SetButtonDown("Action_P1", false);
    }

    [Fact]
    public void MoleTunnelsOneTileTheWayItIsTold()
    {
        Mole mole = Mole("Mole1", 0);
        Input.SetAxis("Horizontal_P1", 1);
        Step(mole, 1);
        Input.SetAxis("Horizontal_P1", 0);
        Assert.Equal(1, mole.GetComponent<Animator>().GetFloat("DirX"));
        // One step sets the heading and the axis is cleared; four more steps still finish the move
        // to x = 1.
        Step(mole, 4);
        Assert.Equal(1, mole.transform.position.x);
    }

    [Fact]
    public void MoleStaysForAnotherMolesInputOrAWall()
    {
        Mole mole = Mole("Mole1", 0);
        Input.SetAxis("Horizontal_P2", 1);
        Step(mole, 5);
        Assert.Equal(0, mole.transform.position.x);
        // A one-unit box centred at x = 1 blocks the tile the mole would enter.
        new GameObject("Wall").AddComponent<Collider2D>().transform.position = new Vector3(1, 0, 0);
        Input.SetAxis("Horizontal_P1", 1);
        Step(mole, 5);
        Assert.Equal(0, mole.transform.position.x);
    }

    [Fact]
    public void MoleEatsTheVegetableItTouches()
    {
        Mole mole = Mole("Mole1", 0);
        VegetableModel2D veg = Carrot(mole);
        AudioSource[] sources = mole.GetComponents<AudioSource>();
        Press(mole);
        // The first bite takes HP from 2 to 1; the second eats it and credits 4 to "Mole1".
        Assert.Equal(1, veg.HP);
        Assert.True(sources[0].isPlaying);
        Assert.False(sources[1].isPlaying);
        Press(mole);
        Assert.Equal(4, veg.scoreTracker.GetScore("Mole1"));
        Assert.False(veg);
        Assert.True(sources[1].isPlaying);
    }

    [Fact]
    public void PressAfterLeavingTheVegetableEatsNothing()
    {
        Mole mole = Mole("Mole1", 0);
        VegetableModel2D veg = Carrot(mole);
        mole.gameObject.SendMessage("OnCollisionExit2D", new Collision2D { gameObject = veg.gameObject });
        Press(mole);
        Assert.Equal(2, veg.HP);
        Assert.False(mole.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MeetingAnotherMoleTurnsTheMoleRound()
    {
        Mole mole = Mole("Mole1", 3);
        Input.SetAxis("Horizontal_P1", -1);
        Step(mole, 1);
        Assert.Equal(-1, mole.GetComponent<Animator>().GetFloat("DirX"));
        // Mole2 touches Mole1 while it heads left, and the heading flips to +1.
        mole.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Mole("Mole2", 6, "_P2").gameObject });
        Assert.Equal(1, mole.GetComponent<Animator>().GetFloat("DirX"));
    }
}
