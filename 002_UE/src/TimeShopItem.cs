/// <summary>
/// One time-shop row whose public fields are each tagged with a CSV column name through
/// CSVColumnAttributer.
/// </summary>
public class TimeShopItem
{

	[CSVColumnAttributer("id")]
	public int ID;

	[CSVColumnAttributer("gift")]
	public string Gift;

	[CSVColumnAttributer("name")]
	public string Name;

	[CSVColumnAttributer("icon")]
	public string Icon;

	[CSVColumnAttributer("lasttype")]
	public string Lasttype;

	[CSVColumnAttributer("type")]
	public string Type;

	[CSVColumnAttributer("count")]
	public string Count;

	/// <summary>
	/// The cost and count-of-buys columns map to ints, the rest to strings.
	/// </summary>
	[CSVColumnAttributer("lastcost")]
	public int Lastcost;

	[CSVColumnAttributer("nowcost")]
	public int Nowcost;

	[CSVColumnAttributer("buycount")]
	public int Buycount;
}
