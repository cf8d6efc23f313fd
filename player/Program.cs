// The Unity player's part: starts the game and feeds it the commands typed on standard input (see README).
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] Args)
        {
            GameHost.Start();
            string Line;
            while ((Line = Console.In.ReadLine()) != null)
            {
                if (!GameHost.Execute(Line))
                {
                    break;
                }
            }
            Console.Out.Flush();
            return 0;
        }
    }
}
