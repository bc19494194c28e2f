/*
 * Holds the layout data for one chat message and the constants chat layout uses. ChatItemContent
 * keeps either text lines or one big emoticon ID, plus lists of motion, VIP, voice and title
 * entries, each recording its line number, that line's width and, except motions, an offset.
 * Setting a positive big emoticon clears the text and blocks AddContent, and RealText joins the
 * lines once and then reuses that string. ChatWndParam only carries values for opening a chat
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LD = PrideLor.Client.Logic;

namespace PrideLor.Client.Common
{
	public class ChatItemContent
	{
		//正常文本内容
		public List<string> m_ContentList;

		//大表情
		private short m_BigEmotion = 0;

		/// <summary>
		/// Filled on the first RealText read that finds a content list, then returned as is.
		/// </summary>
		private string m_CacheText;

		private string m_PrefixTxt;

		//动作表情
		public List<ChatItemMotion> ListMotion = new List<ChatItemMotion>();

		//游戏喇叭
		public List<ChatItemTransformTitle> ListTransformTitle = new List<ChatItemTransformTitle>();

		//VIP
		public List<ChatItemVIP> ListVip = new List<ChatItemVIP>();

		//语音
		public List<ChatItemVoice> ListVoice = new List<ChatItemVoice>();

		//文字大小(根据文字内容计算所得)
		//语音时，需根据此值，配合留言板长度判断是否应有其它处理
		//如果应居中显示的，可考虑重用
		private Vector2 m_ContentSize = Vector2.zero;

		/// <summary>
		/// Returns the first non-null title entry; null when the list is null, empty or holds only
		/// nulls.
		/// </summary>
		public ChatItemTransformTitle HornInfo
		{
			get
			{
				if (ListTransformTitle != null)
				{
					for (int i = 0; i < ListTransformTitle.Count; i++)
					{
						if (ListTransformTitle[i] != null)
						{
							return ListTransformTitle[i];
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Same search as HornInfo, over the VIP entries.
		/// </summary>
		public ChatItemVIP VIPInfo
		{
			get
			{
				if (ListVip != null)
				{
					for (int i = 0; i < ListVip.Count; i++)
					{
						if (ListVip[i] != null)
						{
							return ListVip[i];
						}
					}
				}
				return null;
			}
		}

		public Vector2 ContentSize
		{
			get
			{
				return m_ContentSize;
			}
		    set
		    {
		        m_ContentSize = value;
		    }
		}

		public short BigEmotion
		{
			get
			{
				return m_BigEmotion;
			}
		    set
		    {
		        m_BigEmotion = value;
		        // Only a positive ID clears the text lines; zero or a negative value leaves them
		        // in place.
		        if (m_BigEmotion > 0)
		        {
		            m_ContentList = null;
		        }
		    }
		}

		public string RealText
		{
			get
			{
				// Lines are joined with a newline, so the lines "hi" and "there" give one string
				// with a break between them; the result is cached, and lines added later don't
				// change it.
				if (m_CacheText == null && m_ContentList != null)
				{
					m_CacheText = string.Join("\n", m_ContentList.ToArray());
				}
				return m_CacheText;
			}
		}

		public void AddContent(string content)
		{
			// Only an ID of exactly zero accepts text, so a negative ID also drops new content
			// without notice.
			if (m_BigEmotion == 0)
			{
				// The list is created lazily and can be null again after BigEmotion clears it.
				if (m_ContentList == null)
				{
					m_ContentList = new List<string>();
				}
				m_ContentList.Add(content);
			}
		}

		public void AddMotion(short motionID, int lineNum, float lineWidth)
		{
			ListMotion.Add(new ChatItemMotion(motionID, lineNum, lineWidth));
		}

		public void AddVIP(ushort vipLevel, int lineNum, float lineWidth, Vector2 offset)
		{
			ListVip.Add(new ChatItemVIP(vipLevel, lineNum, lineWidth, offset));
		}

		public void AddVoice(float voiceWidth, int lineNum, float lineWidth, Vector2 offset, string seconds, string voiceUrl)
		{
			ListVoice.Add(new ChatItemVoice(voiceWidth, lineNum, lineWidth, offset, seconds, voiceUrl));
		}

		public void AddTransformTitle(uint width, int lineNum, float lineWidth, Vector2 offset)
		{
			ListTransformTitle.Add(new ChatItemTransformTitle(width, lineNum, lineWidth, offset));
		}
	}

	/// <summary>
	/// Motion entries record only ID, line and line width, with no offset, unlike the other entry
	/// types.
	/// </summary>
	public class ChatItemMotion
	{
		public short MotionID;		//动作编号
		public int LineNum;			//动作所在行
		public float LineWidth;		//该行宽度

		public ChatItemMotion(short motionID, int lineNum, float lineWidth)
		{
			MotionID = motionID;
			LineNum = lineNum;
			LineWidth = lineWidth;
		}
	}

	public class ChatItemVIP
	{
		public ushort VIPLevel;		//VIP级别
		public int LineNum;			//VIP等级ICON所在行
		public float LineWidth;		//该行宽度

		public ChatItemVIP(ushort vipLevel, int lineNum, float lineWidth, Vector2 offset)
		{
			VIPLevel = vipLevel;
			LineNum = lineNum;
			LineWidth = lineWidth;
			Offset = offset;
		}

		/// <summary>
		/// Set only by the constructor, so an entry's offset is fixed once built.
		/// </summary>
		public Vector2 Offset { get; private set; }
	}

	public class ChatItemVoice
	{
		public int LineNum;			//语音ICON所在行
		public float LineWidth;		//该行宽度
		public string Seconds;		//语音时间
		public string VoiceUrl;		//语音链接地址

		public ChatItemVoice(float voiceWidth, int lineNum, float lineWidth, Vector2 offset, string seconds, string voiceUrl)
		{
			VoiceWidth = voiceWidth;
			LineNum = lineNum;
			LineWidth = lineWidth;
			Seconds = seconds;
			VoiceUrl = voiceUrl;
			Offset = offset;
		}

		/// <summary>
		/// Width and offset are fixed at construction, unlike the public fields above.
		/// </summary>
		public float VoiceWidth { get; private set; }

		public Vector2 Offset { get; private set; }
	}

	public class ChatItemTransformTitle
	{
		public uint Width;				//称号宽度（ 缩放前 ）
		public int LineNum;				//称号ICON所在行
		public float LineWidth;			//该行宽度

		public ChatItemTransformTitle(uint width, int lineNum, float lineWidth, Vector2 offset)
		{
			Width = width;
			LineNum = lineNum;
			LineWidth = lineWidth;
			Offset = offset;
		}

		public Vector2 Offset { get; private set; }
	}

    public class ChatWndParam
    {
		public uint m_RoleId;
		public string m_Name;
		public string m_Text;
		public ChatChannel m_Channel;
		public bool m_NeedFixedChannel;
		public UInt32 m_ClothEffectTransfromId;
		public byte m_HornType;
    }

	public class ChatParam
	{
		public static readonly Vector2 s_BigEmoticonSize = Vector2.one * 60;
		/// <summary>
		/// Built from two values, so this Vector3 has a z of 0.
		/// </summary>
		public static Vector3 BigHornScale = new Vector3(26.0f, 22.0f);
		public static Vector2 SmallHornScale = new Vector2(15.0f, 17.0f);

		public const int BigScreenWidth = 664;
		public const int SmallScreenWidth = 320;
		public const int MyDanceGroupScreenWidth = 390;

		//消息字号
		public const int FontScale = 24;
		public const int FontScaleSmall = 18;
		public const int FontScaleDanceGroup = 20;

		//最大行数
		public const int MaxLine = 20;

		//消息保留条数
		public const int MaxChatCacheCount = 100;

		//小喇叭
		public const float SmallStartPosY = 0;
		/// <summary>
		/// Small horn and big emoticon horn rows both start at Y 0 with a gap of 3; the world
		/// channel horn uses 8.
		/// </summary>
		public const float SmallSpacing = 3;

		//世界频道喇叭
		public const float HornStartPosY = 0;
		public const float HornSpacing = 8;

		//表情喇叭
		public const float BigStartPosY = 0;
		public const float BigSpacing = 3;

		//VIP等级掩码
		public const ushort VIPLevel_MASK = 12345;
		/// <summary>
		/// Unscaled VIP icon is 68 by 28; the scaled width of 49 is about 72 percent of 68.
		/// </summary>
		public const float VIPICon_Height = 28f;
		public const float VIPICon_Width = 68f;
		//缩放后的VIP图片宽度
		public const float VIPICON_WIDTH_SCALED = 49f;
		//占位符
		public const string FillOneChar = " ";

		//语音图片宽高
		public const float VoiceIcon_Width = 71f;
		public const float VoiceIcon_Height = 26f;
		//秒数符
		public const string VoiceSecondSymbol = "''";
		//语音图片缩放倍数
		public const float VoiceSpriteScaleFactor = 2.0f;

		//游戏喇叭掩码
		public const ushort ClothEffectTransform_MASK = 12345;

		#region 消息内容标记
		//表情符
		public const char MotionSymbol = '#';

		//VIP符
		public const char VIPSymbol = '&';

		//语音符
		public const char VoiceSymbol = '@';

		/// <summary>
		/// 游戏喇叭
		/// 格式：$ + 称号ID + 称号等级
		/// </summary>
		public const char ClothEffectTransformSymbol = '$';

		#endregion
	}
}
