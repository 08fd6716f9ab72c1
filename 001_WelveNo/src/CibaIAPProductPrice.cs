/// <summary>
/// Price data for one product id; symbol and unit stay empty strings unless the product is
/// configured.
/// </summary>
public class CibaIAPProductPrice
{
	public string 	id;
	public float 	price;
    public string priceSymbol = "";
    public string priceUnitStr = "";
}
