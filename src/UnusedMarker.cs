/// <summary>
/// Internal class with only an empty constructor and no state.
/// </summary>
internal class UnusedMarker
{
	public UnusedMarker()
	{
	}
}
