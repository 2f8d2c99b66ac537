/*
 * Defines integer ids for players, actions and categories, grouped in three static classes so code
 * can refer to them by name instead of literal numbers. Each player and action constant carries a
 * Rewired.Dev attribute giving a friendly name, and each action also carries a category name.
 * Because these are const fields, their values are compiled into the code that uses them, so
 * changing one requires rebuilding those callers.
 */
using Rewired.Dev;
using UnityEngine;

namespace RewiredConsts {
    /// <summary>
    /// Player ids: seven sequential players numbered 0 through 6, plus a System id set far apart
    /// from them.
    /// </summary>
    public static class PlayerClass {
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "System")]
        public const int System = 9999999;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player0")]
        public const int Player0 = 0;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player1")]
        public const int Player1 = 1;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player2")]
        public const int Player2 = 2;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player3")]
        public const int Player3 = 3;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player4")]
        public const int Player4 = 4;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player5")]
        public const int Player5 = 5;
        [Rewired.Dev.PlayerIdFieldInfo(friendlyName = "Player6")]
        public const int Player6 = 6;
    }

    /// <summary>
    /// Action ids run from 1 to 11 with no gaps, all in the Player Controls category; friendly
    /// names can differ from constant names, as with Build_Primary.
    /// </summary>
    public static class Action {
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Move Horizontal")]
        public const int Move_Horizontal = 1;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Move Vertical")]
        public const int Move_Vertical = 2;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Shoot")]
        public const int Shoot = 3;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Jump")]
        public const int Jump = 4;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Sprint")]
        public const int Sprint = 5;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Pick Up")]
        public const int Pick_Up = 6;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Look Horizontal")]
        public const int Look_Horizontal = 7;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Look Vertical")]
        public const int Look_Vertical = 8;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Primary Building Block Button")]
        public const int Build_Primary = 9;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Secondary Building Block Button")]
        public const int Build_Secondary = 10;
        [Rewired.Dev.ActionIdFieldInfo(categoryName = "Player Controls", friendlyName = "Cancel Button")]
        public const int Cancel = 11;
    }

    /// <summary>
    /// Only one category id exists, and its value is 0.
    /// </summary>
    public static class Category {
        public const int Default = 0;
    }
}
