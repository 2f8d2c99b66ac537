// Stand-in for Rewired, the input system: one virtual pad a player, whose actions are named as the constants of
// RewiredConsts.Action with '_' read as a space (Build_Primary is "Build Primary"). An InputTrack drives the pads:
// lines "<seconds> <player> <Action_Name> <value>" (1 pressed, 0 released, -1..1 an axis), "<seconds> ui Submit"
// (clicks the selected button) and "#" comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
    }

    public class PlayerHelper
    {
        internal readonly Dictionary<int, Player> pads = new Dictionary<int, Player>();

        public Player GetPlayer(int playerId) => pads.TryGetValue(playerId, out var pad) ? pad : pads[playerId] = new Player();
    }

    public class Player
    {
        private static Dictionary<int, string> actionNames;
        internal Dictionary<string, float> current = new Dictionary<string, float>(), previous = new Dictionary<string, float>();

        public bool GetButton(string actionName) => Value(current, actionName) != 0f;

        /// <summary>
        /// True on the frame the press starts.
        /// </summary>
        public bool GetButtonDown(int actionId) => Value(current, Name(actionId)) != 0f && Value(previous, Name(actionId)) == 0f;

        public float GetAxis(int actionId) => Value(current, Name(actionId));

        private static float Value(Dictionary<string, float> state, string action) => state.TryGetValue(action, out var value) ? value : 0f;

        private static string Name(int actionId)
        {
            actionNames ??= AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("RewiredConsts.Action")).First(t => t != null)
                .GetFields().ToDictionary(f => (int)f.GetRawConstantValue(), f => f.Name.Replace('_', ' '));
            return actionNames[actionId];
        }
    }

    /// <summary>
    /// Input of a run, applied to the pads frame by frame; a new track starts with every pad at rest.
    /// </summary>
    public class InputTrack
    {
        private readonly List<string[]> lines;
        private int next;

        public InputTrack(IEnumerable<string> text)
        {
            lines = text.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).OrderBy(Seconds).ToList();
            EndTime = lines.Count == 0 ? 0f : Seconds(lines[^1]);
            foreach (var pad in ReInput.players.pads.Values)
                pad.current.Clear();
        }

        /// <summary>
        /// Time of the last line, where the run ends.
        /// </summary>
        public float EndTime { get; }

        /// <summary>
        /// Applies the lines up to the given time, after keeping each pad's state of the frame before.
        /// </summary>
        public void Apply(float time)
        {
            foreach (var pad in ReInput.players.pads.Values)
                pad.previous = new Dictionary<string, float>(pad.current);
            for (; next < lines.Count && Seconds(lines[next]) <= time; next++)
            {
                var line = lines[next];
                if (line[1] == "ui")
                {
                    if (Button.Selected != null && Button.Selected.gameObject.activeInHierarchy)
                        Button.Selected.onClick.Invoke();
                }
                else
                    ReInput.players.GetPlayer(int.Parse(line[1])).current[line[2].Replace('_', ' ')] = float.Parse(line[3], CultureInfo.InvariantCulture);
            }
        }

        private static float Seconds(string[] line) => float.Parse(line[0], CultureInfo.InvariantCulture);
    }
}

namespace Rewired.Dev
{
    public sealed class PlayerIdFieldInfoAttribute : Attribute
    {
        public string friendlyName { get; set; }
    }

    public sealed class ActionIdFieldInfoAttribute : Attribute
    {
        public string categoryName { get; set; }
        public string friendlyName { get; set; }
    }
}
