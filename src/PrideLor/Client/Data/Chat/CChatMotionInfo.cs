/*
 * Reads one chat motion row from a binary stream: a short ID, then sprite and atlas names, each
 * given as a ushort length followed by the string.
 */
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Chat
{
	//聊天动作表信息结构
	public class CChatMotionInfo
	{
		/// <summary>
		/// 聊天动作表ID
		/// </summary>
		public short MotionID=-1;

		/// <summary>
		/// Sprite名字
		/// </summary>
		public  string SpriteName="a";

		
		/// <summary>
		/// 图集名字
		/// </summary>
		public  string AtlasName="a";
	
		


		//读取数据
		public bool Load(ref XQFileStream file)
		{
			file.ReadShort(ref MotionID);
			ushort strLen = 0;
			file.ReadUShort(ref strLen);
			file.ReadString(ref SpriteName, strLen);
			// The check is on the string that was read, not on strLen, and a one-character name is
			// stored as empty.
			if(SpriteName.Length==1)
				SpriteName=string.Empty;
			file.ReadUShort(ref strLen);
			file.ReadString(ref AtlasName, strLen);
		    if(AtlasName.Length==1)
				AtlasName=string.Empty;
			return true;
		}
		
	}

}
