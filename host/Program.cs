using System;

// Starts the game on the title screen, then reads one command a line until input ends.
Host.realTime = true;
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
    Host.Run(line);
