/// <summary>
/// Holds the last run's distance, star and total scores in static fields shared by the screens;
/// Init zeroes all three.
/// </summary>
public static class Score {
	public static int distance;
	public static int star;
	public static int total;
	
	public static void Init(){
		distance = 0;
		star = 0;
		total = 0;
	}
}
