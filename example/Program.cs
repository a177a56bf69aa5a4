// The start: plays Unity's part with the scenes built in code, then reads the host's typed commands.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Boot();
        Console.WriteLine(Host.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = Host.Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }
}
