/// <summary>
/// Holds the chosen mode for the whole run: 0 until the mode select sets Farming 1, Dairy 2 or
/// Vegetation 3.
/// </summary>
public class GameManager {

	public static readonly GameManager Instance = new GameManager ();

	public int level;
}
