/// <summary>
/// Wraps a list of Achievement objects in a single object.
/// </summary>
public class AchievementsData
{
	public System.Collections.Generic.List<Achievement> achievements;
}
