/*
 * Scores vegetables that enter this bin's trigger, in one of three modes chosen by two flags:
 * filling a random order, matching a rotating accepted vegetable, or taking anything. Start sets
 * up the mode, building two random orders and replacing requiredVeggies with their vegetables, or
 * picking a first accepted vegetable. OnTriggerEnter checks each vegetable against the mode, and
 * HandleScoring reports points and sounds to the ScoreTracker. In order mode, UpdateOrder counts
 * down quantities and UpdateOrderBoard redraws the projector text and icons. Finishing every order
 * scores once and launches the Rocket on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public class Bin : MonoBehaviour
{
    /// <summary>
    /// Factor applied to each vegetable's scoreModifier outside order mode.
    /// </summary>
    public int multiplier = 1;
    /// <summary>
    /// Factor applied to the summed order score when every order is filled.
    /// </summary>
    public int requiredMultiplier = 6;
    public int hexBurst = 20;
    public int dustBurst = 500;
    public bool acceptCertainVeggies = false;
    public List<VegetableModel3D> acceptedVeggies = null;
    public bool requireCertainVeggies = false;
    public List<VegetableModel3D> requiredVeggies = null;
    /// <summary>
    /// Names of vegetables delivered toward orders; Start replaces any value set here.
    /// </summary>
    public List<string> currentVeggies = null;
    public ScoreTracker scoreTracker;
    public PlotManager plotManager;
    /// <summary>
    /// Counts Update calls rather than seconds, so the swap interval depends on frame rate.
    /// </summary>
    public int randomizedVegTimer;
    public int randomizedVegTimeLimit;
    public AudioClip overridePointClip;
    public AudioClip overridePointClip2;
    public AudioClip overrideNoPointClip;


    private TextMesh scoreText = null;
    private int binScore = 0;
    private ParticleSystem emitter = null;
    private ParticleSystem subEmitter = null;
    private Rocket rocket = null;
    private Text orderRequestor = null;
    private Text orderText = null;
    private List<Image> orderIcons = null;
    private List<Order> orders = null;
    private List<string> requestors = null;

    private void Start()
    {
        // requiredVeggies is read here in every mode, so it must be non-null even when orders are
        // off.
        currentVeggies = new List<string>(requiredVeggies.Count);
        rocket = transform.GetComponent<Rocket>();
        emitter = transform.GetComponentInChildren<ParticleSystem>();
        // GetComponentsInChildren includes the emitter's own object, so index 1 is the next
        // particle system below it; at least two must exist.
        subEmitter = emitter.transform.GetComponentsInChildren<ParticleSystem>()[1];

        if (requireCertainVeggies)
        {
            orderRequestor = GameObject.Find("Order_Projector/Text_Order_Requestor").GetComponent<Text>();
            orderText = GameObject.Find("Order_Projector/Text_Order_TypeQuantities").GetComponent<Text>();
            orderIcons = GameObject.Find("Order_Projector").GetComponentsInChildren<Image>().ToList();

            requestors = new List<string>() {
                "Zapp Brannigan", "Thanks Obama", "Chewbacca", "Anakin", "Olivia N. John", "Kanye West", "Ada Lovelace", "Hodor", "Sirius Black", "Gandalf",
                "Gwyneth Paltrow", "Dumbledore", "Joe Biden", "Drumpf", "2pac", "Juicy J", "Martha Stewart", "Ina Garten", "Guy Fieri", "The Jetsons",
                "Charlie's Angels", "Sandy Cheeks", "Squidward", "John Lennon", "Elvis", "Pennywise", "Sia", "Kermit", "Buzz Lightyear", "Tina Belcher",
                "Stewie", "Dr. Evil", "Bjork", "Madonna", "Borat", "Rowan Pike", "Tess Marlow", "Quinn Hadley", "Kim Jong-il", "Anthony Weiner", "Mini me",
                "Barbie", "Oprah and Gayle", "Miss J", "Tim Gunn", "Beyonce", "Rihanna", "Simon Cowell", "Howard Stern", "Larry David", "Debbie Downer", "Uma Thurman",
                "Lady Gaga", "David Bowie", "Freddie Mercury", "Prince", "Buffy", "Willow", "Paris Hilton", "Perez Hilton", "Susan Sarandon", "Bette Midler", "Meatloaf", "Abby and Ilana"};

            orders = GenerateOrders(2);
            // The random orders replace whatever required list was set up, so IsRequired only
            // matches ordered vegetables.
            requiredVeggies = orders.Select((order) => order.veg.vegetableModel3D).ToList();
        }

        if (acceptCertainVeggies)
        {
            // Random.Range with ints excludes the upper bound, giving 4500 to 5999 frames between
            // swaps.
            randomizedVegTimeLimit = Random.Range(4500, 6000);
            UpdateAcceptedVeggie();
        }
    }

    private void Update()
    {
        if (acceptCertainVeggies)
        {
            if (randomizedVegTimer > randomizedVegTimeLimit)
            {
                UpdateAcceptedVeggie();
                randomizedVegTimer = 0;
            }
            else
            {
                randomizedVegTimer++;
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<VegetableModel3D>())
        {
            VegetableModel3D veg = col.gameObject.GetComponent<VegetableModel3D>();

            if (requireCertainVeggies)
            {
                if (IsRequired(veg))
                {
                    // Taken before the update so the launch and final score happen only on the
                    // delivery that completes the orders, not on later matching ones.
                    bool wasDone = orders.All(o => o.quantity == 0);
                    UpdateOrder(veg);

                    bool allDone = orders.All(o => o.quantity == 0);
                    if (allDone && !wasDone)
                    {
                        // Calculate final score
                        HandleScoring(orders.Sum(o => o.veg.scoreModifier), requiredMultiplier);

                        // Launch!
                        StartCoroutine(rocket.ManualLaunch());
                    }

                    // A required vegetable is still vaporized after all orders are full, but it no
                    // longer changes any quantity.
                    Vaporize(veg.gameObject);
                }
                else
                {
                    scoreTracker.PlayBadScoreAudio();
                    Debug.Log(veg.name + " isn't required.");
                    Destroy(veg.gameObject);
                }

            }
            else if (acceptCertainVeggies)
            {
                if (IsAccepted(veg))
                {
                    HandleScoring(veg.scoreModifier, multiplier);
                    Vaporize(veg.gameObject);
                }
                else
                {
                    scoreTracker.PlayBadScoreAudio();
                    Debug.Log(veg.name + " isn't accepted.");
                    Destroy(veg.gameObject);
                }
            }
            else
            {
                HandleScoring(veg.scoreModifier, multiplier);
                Vaporize(veg.gameObject);
            }
        }
    }

    private void UpdateAcceptedVeggie()
    {
        // Replaces the accepted list with exactly one vegetable, so acceptedVeggies must already
        // be non-null.
        Vegetable veg = ChooseRandomVeg();

        acceptedVeggies.Clear();
        acceptedVeggies.Add(veg.vegetableModel3D);

        // Finds the projector by building the name "Grinder", this object's name, then
        // "_Projector".
        Image image = GameObject.Find("Grinder" + this.gameObject.name + "_Projector").GetComponentInChildren<Image>();
        image.sprite = veg.vegetableModel2D.GetComponent<SpriteRenderer>().sprite;

        Text text = GameObject.Find("Grinder" + this.gameObject.name + "_Projector").GetComponentInChildren<Text>();
        text.text = veg.name;
    }

    /// <summary>
    /// A base score of zero or less plays the no-points clip, but it is still multiplied and added
    /// to the tracker and binScore.
    /// </summary>
    private void HandleScoring(int baseScore, int multiplier)
    {
        // play sound
        if (baseScore > 0)
        {
            scoreTracker.PlayScoreAudio(overridePointClip, overridePointClip2);
        }
        else
        {
            scoreTracker.PlayNoPointsAudio(overrideNoPointClip);
        }

        int score = baseScore * multiplier;
        scoreTracker.AddScore(score, "Gardener");
        binScore = binScore + score;
    }

    private bool IsRequired(VegetableModel3D veg)
    {
        // Matching uses IsPrefabOf, so spawned copies compare against the listed prefabs; an empty
        // list accepts nothing.
        return ( (requiredVeggies.Count > 0) && requiredVeggies.Exists(v => veg.IsPrefabOf(v)) );
    }

    private bool IsAccepted(VegetableModel3D veg)
    {
        return ((acceptedVeggies.Count > 0) && acceptedVeggies.Exists(v => veg.IsPrefabOf(v)));
    }

    private void Vaporize(GameObject go = null)
    {
        // Particles are emitted before the object is destroyed.
        emitter.Emit(hexBurst);
        subEmitter.Emit(dustBurst);
        Destroy(go);
    }

    private List<Order> GenerateOrders(int orderCount = 1)
    {
        List<Order> orders = new List<Order>();
        // The same vegetable type can be drawn for more than one order.
        for (int i = 0; i < orderCount; i++)
        { 
            Vegetable veg = ChooseRandomVeg();
            // Gives 1 or 2, since the upper bound is excluded.
            int quantity = Random.Range(1, 3);

            orders.Add(new Order(quantity, veg));
        }

        // requestors must be filled first, because it is read here and Start calls this only after
        // building it.
        string requestor = requestors[Random.Range(0, requestors.Count)];

        UpdateOrderBoard(orders, requestor);

        return orders;
    }

    private Vegetable ChooseRandomVeg()
    {
        int randomIndex = Random.Range(0, plotManager.vegetableTypes.Length);
        return plotManager.vegetableTypes[randomIndex];
    }

    private void UpdateOrder(VegetableModel3D veg)
    {
        scoreTracker.PlayScoreAudio(null, null);
        currentVeggies.Add(veg.name);

        // Only the first matching order that still needs some is decremented, so duplicate orders
        // fill one after the other.
        foreach (Order order in orders)
        {
            if (veg.IsPrefabOf(order.veg.vegetableModel3D) && order.quantity > 0)
            {
                order.quantity--;
                break;
            }
        }

        UpdateOrderBoard(orders);
    }

    private void UpdateOrderBoard(List<Order> orders, string requestor = null)
    {
        // Rebuilt from scratch each time, one line per order such as "2 " plus the vegetable name.
        orderText.text = string.Empty;

        for (int i = 0; i < orders.Count; i++)
        {
            orderText.text = orderText.text + orders[i].quantity + " " + orders[i].veg.name + " \n";
            // Expects at least as many Images under the projector as there are orders.
            orderIcons[i].sprite = orders[i].veg.vegetableModel2D.GetComponent<SpriteRenderer>().sprite;
            // A null requestor keeps the current text; since this runs inside the loop, an empty
            // order list leaves it unchanged.
            orderRequestor.text = requestor == null ? orderRequestor.text : requestor;
        }
    }


}
