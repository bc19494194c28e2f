using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Logic.ObjectPosition
{
    /// <summary>
    /// Hands out separate places, away from the scene, where preview models stand so that no two
    /// previews overlap; a place is free again once unregistered.
    /// </summary>
    public class ObjectPositionData
    {
        public static readonly Vector3 DefaultPositon = new Vector3(0f, -1000f, 0f);

        private const float SLOT_SPACING = 100f;

        private static List<bool> s_SlotUsed = new List<bool>();

        public static void InitObjectPosition()
        {
            s_SlotUsed.Clear();
        }

        public static void ClearPositionData()
        {
            s_SlotUsed.Clear();
        }

        /// <summary>
        /// The first free place, marked used.
        /// </summary>
        public static Vector3 RegistModelPosition()
        {
            int index = s_SlotUsed.IndexOf(false);
            if (index < 0)
            {
                index = s_SlotUsed.Count;
                s_SlotUsed.Add(true);
            }
            else
            {
                s_SlotUsed[index] = true;
            }
            return SlotPosition(index);
        }

        /// <summary>
        /// Frees the place at this position; returns DefaultPositon for the caller to keep.
        /// </summary>
        public static Vector3 UnRegistModelPosition(Vector3 position)
        {
            for (int i = 0; i < s_SlotUsed.Count; i++)
            {
                if (s_SlotUsed[i] && (SlotPosition(i) - position).sqrMagnitude < 0.01f)
                {
                    s_SlotUsed[i] = false;
                    break;
                }
            }
            return DefaultPositon;
        }

        private static Vector3 SlotPosition(int index)
        {
            return new Vector3(DefaultPositon.x + (index + 1) * SLOT_SPACING, DefaultPositon.y, DefaultPositon.z);
        }
    }
}
