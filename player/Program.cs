using System;

/// <summary>
/// Starts the game and reads commands from the console until quit, the end of input, or the
/// game quits itself.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        GlobalData.host = "127.0.0.1";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--fast")
            {
                Host.fast = true;
            }
            else if (args[i] == "--server" && i + 1 < args.Length)
            {
                string[] address = args[++i].Split(':');
                GlobalData.host = address[0];
                GlobalData.port = int.Parse(address[1]);
            }
        }
        Host.Start();
        string line;
        while (!UnityEngine.Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Host.Execute(line);
            if (output == null)
            {
                break;
            }
            if (output != string.Empty)
            {
                Console.WriteLine(output);
            }
        }
        return 0;
    }
}
