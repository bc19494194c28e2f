/*
 * Builds and reads the quest destroy rules: level, divorce and leaving a dance group. Unlike the
 * quest factories, the abstract base's static Create chooses the subclass with a switch and throws
 * for any other type. After Create, Load reads that rule's fields from the XQFileStream without
 * keeping them.
 */
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// The base supplies defaults: its type is Quest_Destroy_None and its Load reads nothing.
    /// </summary>
    public abstract class IQuestDestroy
    {
        /// <summary>
        /// The constructor is protected, so only subclasses can build instances. Outside code goes
        /// through Create.
        /// </summary>
        protected IQuestDestroy()
        {

        }

        public virtual Quest_Destroy_Type DestroyType
        {
            get { return Quest_Destroy_Type.Quest_Destroy_None; }
        }

        /// <summary>
        /// The base reads nothing, so a subclass that does not override Load leaves the stream
        /// untouched.
        /// </summary>
        public virtual void Load(PrideLor.Client.Common.XQFileStream xFs)
        {

        }

        /// <summary>
        /// Maps a destroy type to a new subclass instance. Each call returns a new object.
        /// </summary>
        public static IQuestDestroy Create(Quest_Destroy_Type type)
        {
            switch (type)
            {
                case Quest_Destroy_Type.Quest_Destroy_Level:
                    return new QuestDestroyLevel();
                case Quest_Destroy_Type.Quest_Destroy_Divorce:
                    return new QuestDestroyDivorce();
                case Quest_Destroy_Type.Quest_Destroy_LeaveDanceGroup:
                    return new QuestDestroyLeaveDanceGroup();
                default:
                    // Any type not listed throws, Quest_Destroy_None included. This differs from
                    // the quest factories, which log an error and return null.
                    throw new System.ArgumentException("Invalid destroy type " + type.ToString());
            }
        }


    }

    public class QuestDestroyLevel : IQuestDestroy
    {
        public override Quest_Destroy_Type DestroyType { get { return Quest_Destroy_Type.Quest_Destroy_Level; } }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            // The level rule reads one unsigned short. The two rules below each read a single bool
            // instead.
            xFs.ReadUShort();
        }
    }


    public class QuestDestroyDivorce : IQuestDestroy
    {
        public override Quest_Destroy_Type DestroyType { get { return Quest_Destroy_Type.Quest_Destroy_Divorce; } }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }
    }

    public class QuestDestroyLeaveDanceGroup : IQuestDestroy
    {
        public override Quest_Destroy_Type DestroyType { get { return Quest_Destroy_Type.Quest_Destroy_LeaveDanceGroup; } }

        public override void Load(PrideLor.Client.Common.XQFileStream xFs)
        {
            bool b = false;
            xFs.ReadBool(ref b);
        }
    }
}
