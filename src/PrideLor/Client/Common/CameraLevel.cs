/*
 * Wraps a Vector2 camera level, built from one of the static presets or any other value and read
 * back through Level.
 */
using UnityEngine;

namespace PrideLor.Client.Common
{
    public class CameraLevel
    {
        public CameraLevel(Vector2 level)
        {
            mLevel = level;
        }

        public static Vector2 Default = new Vector2(0.3f, 200);// 默认
        public static Vector2 UI = new Vector2(-2, 2);// UI 
        public static Vector2 UIPlayer = new Vector2(1, 200);// 玩家
        public static Vector2 UICross = new Vector2(2, 200);// 跨服
        public static Vector2 UITopOne = new Vector2(4, 200);

        /// <summary>
        /// The UI default is replaced by the constructor, the only way to build an instance.
        /// </summary>
        private Vector2 mLevel = UI;

        public Vector2 Level { get { return mLevel;} }
    }
}
