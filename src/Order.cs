/// <summary>
/// A vegetable type paired with a quantity, both set by the constructor.
/// </summary>
public class Order
{
    public int quantity;
    public Vegetable veg;

    public Order(int quantity, Vegetable veg)
    {
        this.quantity = quantity;
        this.veg = veg;
    }
}
