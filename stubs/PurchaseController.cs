// Stand-in for the app store's billing service. It knows the store's product list (title and US
// dollar price of each product) but reaches no store: every purchase comes back unpaid, unless a
// test's own call to SetPaysForTest(true) makes it pay.
public class PurchaseController
{
	public delegate void PurchaseCallback(Purchases.eProduct product, bool success);

	// Indexed by Purchases.eProduct.
	private static readonly string[] g_titles =
	{
		"A few pieces", "Serious impact", "Contender", "Game changer", "Epic bundle", "Ultimate",
		"Starting out", "Pocket money", "Allowance", "Nice salary", "Bags o' cash", "Printing money",
		"Lab Assistant", "Scientist", "Brainiac", "The Einstein",
		"Special item 1", "Special item 2"
	};
	private static readonly float[] g_prices =
	{
		0.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f,
		0.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f,
		0.99f, 4.99f, 9.99f, 19.99f,
		4.99f, 4.99f
	};

	private static PurchaseController g_instance = null;
	public static PurchaseController Instance()
	{
		if (g_instance == null)
		{
			g_instance = new PurchaseController();
		}
		return g_instance;
	}

	private bool m_paysForTest = false;

	public void SetPaysForTest(bool pays)
	{
		m_paysForTest = pays;
	}

	public string GetCurrencySymbol()
	{
		return "$";
	}

	public float GetProductPrice(Purchases.eProduct product)
	{
		return g_prices[(int)product];
	}

	public string GetProductTitle(Purchases.eProduct product)
	{
		return g_titles[(int)product];
	}

	public void Purchase(Purchases.eProduct product, PurchaseCallback callback)
	{
		if (m_paysForTest)
		{
			Purchases.Instance().ProcessPurchaseComplete(product, null);
		}
		callback(product, m_paysForTest);
	}
}
