/// <summary>
/// Three kinds of locale: city, suburbs and countryside.
/// </summary>
public enum eLocale
{
	CITY,
	SUBURBS,
	COUNTRYSIDE
}
