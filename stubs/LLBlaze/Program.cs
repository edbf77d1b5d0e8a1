// Stand-in for the game, LLBlaze.exe, with BepInEx: loads the plug-in and plays one match from its input.
using System;
using System.IO;
using BepInEx.Bootstrap;
using LLBML.Math;
using UnityEngine;

namespace LLBlaze
{
    public static class Program
    {
        public static void Main() => Play(Console.In);

        // A fixed frame a line: "seconds x y team" (team "-": nobody has hit), or "seconds -": no ball.
        public static void Play(TextReader input)
        {
            var plugin = Chainloader.LoadPlugin(typeof(LLBMidiMaker.LLBMidiMaker));
            World.instance = new World { stageMax = new Vector2f { x = 100, y = 100 } };
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string[] frame = line.Split(' ');
                Time.time = float.Parse(frame[0]);
                World.instance.balls.Clear();
                if (frame[1] != "-")
                    World.instance.balls.Add(new BallEntity
                    {
                        entityData = { position = new Vector2f { x = float.Parse(frame[1]), y = float.Parse(frame[2]) } },
                        lastHitter = frame[3] == "-" ? null : new PlayerEntity { team = Enum.Parse<Team>(frame[3]) },
                    });
                plugin.SendMessage("FixedUpdate");
            }
            // The match ends: one fixed frame (0.02 s) later, out of it.
            Time.time += 0.02f;
            World.instance = null;
            plugin.SendMessage("FixedUpdate");
        }
    }
}
