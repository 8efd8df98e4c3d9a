/// <summary>
/// Flags of the power-ups in a run, set by the run's code and reset by BCObjeBar when a bar runs out.
/// </summary>
public class BCControll {
	public static int misost;
	public static int shidid;
	public static int maidst;
}
