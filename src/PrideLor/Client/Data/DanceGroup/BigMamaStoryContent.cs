using System;

namespace PrideLor.Client.Data.DanceGroup
{
    /// <summary>
    /// One line of a big mama story: the npc who says it (0 for the player) and the text.
    /// </summary>
    public class BigMamaStoryContent
    {
        public byte m_nNpcID = 0;
        public string m_strContent = string.Empty;

        public BigMamaStoryContent(byte npcId, string content)
        {
            m_nNpcID = npcId;
            m_strContent = content;
        }
    }
}
