/// <summary>
/// An amount and its currency. ToString joins them with a space, so 50 and Token give "50 Token".
/// </summary>
public class PriceDTO
{
    public int amount;
    public Currency currency;

    public PriceDTO(int amount, Currency currency)
    {
        this.amount = amount;
        this.currency = currency;
    }

    public override string ToString()
    {
        return amount + " " + currency;
    }
}
