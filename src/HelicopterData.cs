/// <summary>
/// One helicopter: its fuel and the globe location it is at.
/// </summary>
[System.Serializable]
public class HelicopterData
{
	public float m_fuel = 0.0f;
	public float m_maxFuel = 100.0f;
	public int m_locationID = 0;

	public int GetLocationID()
	{
		return m_locationID;
	}

	public void FillFuel()
	{
		m_fuel = m_maxFuel;
	}
}
