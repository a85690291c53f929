// Stand-in for the analytics service: prints the events it was sent, and does nothing else.
public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    public void pSetEventStr(string name) { System.Console.WriteLine("Analytics: " + name); }

    public void pSetEventKeyVal(string key, string value) { System.Console.WriteLine("Analytics: " + key + "=" + value); }
}
