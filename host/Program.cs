/*
 * Prints the first screen, then each command's screen, until input ends, a line reads quit or the
 * game asks to quit.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Player player = new Player();
        Console.Write(player.Screen());

        string line;

        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(player.Command(line));
        }
    }
}
