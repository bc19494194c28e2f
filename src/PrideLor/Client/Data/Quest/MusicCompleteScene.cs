/*
 * Holds one scene ID as a quest completion condition. Create builds an empty instance, Load fills
 * the ID from one ushort in the stream, and both SceneID and the untyped Value read and write that
 * same field.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    public class MusicCompleteScene : IQuestComplete
    {
        private ushort m_SceneID;

        public MusicCompleteScene()
        { }

        public static IQuestComplete Create()
        {
            return new MusicCompleteScene();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_Scene;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            m_SceneID = xFs.ReadUShort();
        }

        public ushort SceneID
        {
            get
            {
                return m_SceneID;
            }
            set
            {
                m_SceneID = value;
            }
        }

        public override object Value
        {
            get
            {
                return m_SceneID;
            }
            set
            {
                // Unboxes directly, so the value must be a boxed ushort; a boxed int or any other
                // type throws InvalidCastException.
                m_SceneID = (ushort)value;
            }
        }
    }
}
