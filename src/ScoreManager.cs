/// <summary>
/// Holds one static score for the whole process, which Engine.Load does not reset.
/// </summary>
public class ScoreManager {

	public static int score;
}
