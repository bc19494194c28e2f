/*
 * Keeps a component ID as a completion condition, loaded as a uint and settable through
 * ComponentID or the converting Value setter. Its completion text fills the format with
 * GetComponentString, which returns an empty string, so the ID itself does not appear in the text.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class QuestCompleteOpenComponent : IQuestComplete
    {
        /// <summary>
        /// Stays 0 until Load or a setter assigns it.
        /// </summary>
        private uint m_ComponentID = 0;

        public QuestCompleteOpenComponent()
        { }

        public static IQuestComplete Create()
        {
            return new QuestCompleteOpenComponent();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_OpenComponent;
            }
        }

        /// <summary>
        /// Reads a full 4-byte uint, the same width the Value setter stores.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            m_ComponentID = xFs.ReadUInt(); 
        }

        public override object Value
        {
            get
            {
                return m_ComponentID;
            }
            // Converts any boxed numeric value that fits a uint. Other values throw.
            set
            {
                m_ComponentID = Convert.ToUInt32(value); 
            }
        }

        /// <summary>
        /// Typed access to the same field that Value converts into.
        /// </summary>
        public uint ComponentID
        {
            get
            {
                return m_ComponentID;
            }
            set
            {
                m_ComponentID = value;
            }
        }

        public string GetComponentString()
        {
            return ""; 
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_OpenComponent, GetComponentString()); 
        }
    }
}
