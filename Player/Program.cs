// The Player's entry: boots the program and reads commands, one a line, from stdin or from script files.
//   Player [--serve PORT] [--fresh] [--log] [--platform android|ios] [script ...]
// --serve hosts the game server stand-in on 127.0.0.1:PORT in this process; the HTTP_PROXY setting of the start
// command points the program's server addresses at it. The cache folder (downloaded bundles, PlayerPrefs) stays
// from one start to the next, as on a phone; --fresh empties it first. --platform runs the plug as on that phone (the
// host's side: Android's calls are recorded, and shown with --log, and its UnitySendMessage is the `send` command);
// the desktop by default.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            List<string> scripts = new List<string>();
            GameServer.GameServer server = null;
            bool log = false;
            RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
            string cache = Path.Combine(Path.GetTempPath(), "arplug-cache", "player");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--serve")
                {
                    server = new GameServer.GameServer();
                    server.Logged += line => Console.Error.WriteLine("[server] " + line);
                    server.Start(int.Parse(args[++i]));
                }
                else if (args[i] == "--log") log = true;
                else if (args[i] == "--platform") platform = args[++i] == "android" ? RuntimePlatform.Android : args[i] == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.WindowsPlayer;
                else if (args[i] == "--fresh") { if (Directory.Exists(cache)) Directory.Delete(cache, true); }
                else scripts.Add(args[i]);
            }
            if (log) Debug.Logged += (type, text) => Console.Error.WriteLine("[" + type.ToString().ToLowerInvariant() + "] " + text);
            else Debug.Logged += (type, text) => { if (type == LogType.Exception) Console.Error.WriteLine("[exception] " + text); };

            Commands commands = new Commands();
            commands.Boot(cache, platform);
            int shown = 0;
            IEnumerable<string> lines = scripts.Count > 0 ? Lines(scripts) : Stdin();
            foreach (string line in lines)
            {
                if (line.Trim() == "quit") break;
                try { Console.Write(commands.Run(line)); }
                catch (Exception e) { Console.WriteLine("error: " + e.Message); }
                // With --log, the calls that the plug made to the phone's host since the last command, each once.
                HashSet<string> seen = new HashSet<string>();
                for (; log && shown < AndroidJavaObject.HostCalls.Count; shown++)
                    if (seen.Add(AndroidJavaObject.HostCalls[shown])) Console.Error.WriteLine("[host] " + AndroidJavaObject.HostCalls[shown]);
                if (Application.QuitRequested) { Console.WriteLine("application quit"); break; }
            }
            if (server != null) server.Dispose();
            return 0;
        }

        static IEnumerable<string> Lines(List<string> files)
        {
            foreach (string f in files) foreach (string line in File.ReadAllLines(f)) yield return line;
        }
        static IEnumerable<string> Stdin()
        {
            for (string line = Console.ReadLine(); line != null; line = Console.ReadLine()) yield return line;
        }
    }
}
