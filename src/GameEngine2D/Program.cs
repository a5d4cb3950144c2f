using System;

namespace GameEngine2D
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            bool eval = false;
            if (null != args && args.Length > 0)
            {
                if (args[0].ToLower() == "trial")
                {
                    eval = true;
                }
            }



            using (Game1 game = new Game1(eval))
            {
                game.Run();
            }
        }
    }
#endif
}
