// The example host: it does the Unity player's part (frames, touches, the screen as text).
public static class HostProgram
{
    public static int Main(string[] args)
    {
        System.Console.WriteLine("The start comes with issue 4.");
        return 0;
    }
}
