// Stand-in for the Rewired input plug-in: each player's action reads the engine stand-in's named
// input of the same name, as if the plug-in's map held one action to one named input.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly Players players = new Players();
    }

    public class Players
    {
        readonly Dictionary<string, Player> named = new Dictionary<string, Player>();

        public Player GetPlayer(string name)
        {
            if (!named.TryGetValue(name, out var player))
                named[name] = player = new Player { name = name };
            return player;
        }
    }

    public class Player
    {
        public string name;

        public float GetAxis(string actionName) => UnityEngine.Input.GetAxis(actionName);
        public bool GetButtonDown(string actionName) => UnityEngine.Input.GetButtonDown(actionName);
    }
}
