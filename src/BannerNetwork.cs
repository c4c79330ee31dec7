/// <summary>
/// Banner ad networks, where NULL is the only member and has value zero.
/// </summary>
public enum BannerNetwork
{
	NULL,
}
