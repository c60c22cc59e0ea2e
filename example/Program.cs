// Plays the game on the engine stand-in: one command a line on standard input (see README.md).
using System;

var session = new Session();
string line;
while ((line = Console.ReadLine()) != null)
{
    session.Run(line);
}
