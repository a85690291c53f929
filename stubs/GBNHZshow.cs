// Stand-in for the ad service: prints the placement it was asked to show, and does nothing else.
public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement) { System.Console.WriteLine("Ad: " + placement); }
}
