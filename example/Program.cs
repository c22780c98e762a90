/*
 * The console host: it does the engine's part. It builds the scene, runs its frames, passes the
 * player's taps, keys and swipes in and prints the texts on screen.
 *   Type[n].Method [arg]  calls a public method of the n-th component of that type, as a button would
 *   wait S                runs frames for S seconds
 *   key KeyCode           presses a key for one frame
 *   swipe dx dy           drags a finger across the screen
 *   screen [filter]       prints every active Text and Button
 *   quit                  quits the game, which saves it (so does the end of input)
 * An optional argument names the save folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace EvnoTra.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string saveFolder = args.Length > 0 ? args[0]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvnoTra");
            Scene scene = Scene.Load(saveFolder);
            Console.WriteLine(scene.Hud());
            string line;
            while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                try
                {
                    Run(scene, words);
                }
                catch (Exception error)
                {
                    Exception cause = error is TargetInvocationException && error.InnerException != null ? error.InnerException : error;
                    Console.WriteLine("! " + cause.GetType().Name + ": " + cause.Message);
                }
                Console.WriteLine(scene.Hud());
            }
            if (!EngineLoop.QuitRequested)
                Application.Quit();
        }

        private static void Run(Scene scene, string[] words)
        {
            string argument = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "wait":
                    scene.Wait(float.Parse(argument));
                    return;
                case "key":
                    Input.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), argument));
                    scene.Wait(Scene.FrameTime);
                    return;
                case "swipe":
                    var end = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    foreach (var touch in new[] { (new Vector2(0, 0), TouchPhase.Began), (end, TouchPhase.Moved), (end, TouchPhase.Ended) })
                    {
                        Input.touches = new[] { new Touch { position = touch.Item1, phase = touch.Item2 } };
                        scene.Wait(Scene.FrameTime);
                    }
                    Input.touches = new Touch[0];
                    return;
                case "screen":
                    foreach (string shown in scene.Screen(argument))
                        Console.WriteLine("  " + shown);
                    return;
                case "quit":
                    Application.Quit();
                    return;
            }
            Call(scene, words[0], words.Length > 1 ? argument : null);
            scene.Wait(Scene.FrameTime);
        }

        /// <summary>Calls Type[n].Method with its one argument, if any, as a button's event would.</summary>
        private static void Call(Scene scene, string target, string argument)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot);
            int index = 0;
            if (typeName.EndsWith("]"))
            {
                int open = typeName.IndexOf('[');
                index = int.Parse(typeName.Substring(open + 1, typeName.Length - open - 2));
                typeName = typeName.Substring(0, open);
            }
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes())
                .First(candidate => candidate.Name == typeName && typeof(Component).IsAssignableFrom(candidate));
            Component component = scene.Components(type).ElementAt(index);
            MethodInfo method = type.GetMethods().First(candidate => candidate.Name == target.Substring(dot + 1)
                && !candidate.IsStatic && candidate.GetParameters().Length == (argument == null ? 0 : 1));
            object[] values = method.GetParameters().Select(parameter => Convert(scene, argument, parameter.ParameterType)).ToArray();
            method.Invoke(component, values);
        }

        private static object Convert(Scene scene, string argument, Type type)
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                return scene.Assets[argument];
            if (type.IsEnum)
                return Enum.Parse(type, argument);
            return System.Convert.ChangeType(argument, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
