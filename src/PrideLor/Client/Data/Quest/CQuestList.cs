/*
 * Declares two plain holders: a quest ID paired with a byte state, and a class that only stores a
 * group ID base and a quest ID base.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

namespace PrideLor.Client.Data.Quest
{
	public class CQuestState
	{
		public ushort m_nID;

		public byte m_nState;
	}

	public class QuestIDGenerator
	{
		private ushort groupIDBase;

		private ushort questIDBase;

		public ushort GroupIDBase
		{
			get
			{
				return this.groupIDBase;
			}
			set
			{
				this.groupIDBase = value;
			}
		}

		public ushort QuestIDBase
		{
			get
			{
				return this.questIDBase;
			}
			set
			{
				this.questIDBase = value;
			}
		}
	}
}
