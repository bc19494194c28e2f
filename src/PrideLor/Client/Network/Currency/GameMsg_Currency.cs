/*
 * Carries currency and recharge traffic. The server lists the allowed currency type bytes, and the
 * client reports its device id together with a currency list. The server answers with a single
 * boolean about the device, and the client uploads a recharge record. CParserUploadRechargeInfo
 * turns a JSON string into fields with Parse and writes them with its own doEncode, which
 * GameMsg_UploadChargeInfo calls to form its body. Both currency lists go on the wire as a ushort
 * count followed by one byte per entry.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common.Json;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Currency
{
    public class GameMsg_S2C_AllowCurrencyList : GameMsgBase
    {
        public List<byte> m_ListCurrency = new List<byte>();

        public GameMsg_S2C_AllowCurrencyList()
            :
            base( (UInt16)GameMsgType.MSG_S2C_AllowCurrencyList )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of 0 leaves the list empty. Entries are appended without clearing, so
            // decoding the same instance twice keeps the earlier entries in front.
            ushort CurrencyCount = DataIn.GetUShort();
            for(int i = 0; i < CurrencyCount; ++i)
            {
				byte CurrencyType = DataIn.GetByte();
				m_ListCurrency.Add(CurrencyType);
            }
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AllowCurrencyList();
        }
    }

	public class GameMsg_C2S_ClientDeviceInfo : GameMsgBase
    {
        public string m_strDeviceId = string.Empty;
		public List<byte> m_ListCurrency = new List<byte>();

		public GameMsg_C2S_ClientDeviceInfo()
            : base( (UInt16)GameMsgType.MSG_C2S_ClientDeviceInfo )
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strDeviceId);
            // The count is narrowed to ushort, so the list must hold at most 65535 entries for the
            // written count and the loop to cover every entry.
            ushort CurrencyCount = (ushort)m_ListCurrency.Count;
            DataOut.PutUShort(CurrencyCount);
            for(int i = 0; i < CurrencyCount; ++i)
            {
                DataOut.PutByte(m_ListCurrency[i]);
            }
            return true;
        }
    }

	public class GameMsg_S2C_ValidChargeDevice : GameMsgBase
	{
	    /// <summary>
	    /// Starts true, and that value stands until doDecode reads the server's bool.
	    /// </summary>
	    public Boolean m_RechargeBlacklist = true;
	    public GameMsg_S2C_ValidChargeDevice()
	        : base( (UInt16)GameMsgType.MSG_S2C_ValidChargeDevice )
	    {
	    }
	
	    public override bool doDecode(NetReadBuffer DataIn)
	    {
			m_RechargeBlacklist = DataIn.GetBool();
	        return true;
	    }
	
	    static public GameMsgBase CreateMsg()
	    {
	        return new GameMsg_S2C_ValidChargeDevice();
	    }
	}
	
	public class CParserUploadRechargeInfo
	{
	    public byte m_ChargeType;
	    /// <summary>
	    /// Parse never sets this byte, so the caller has to assign it before encoding; otherwise it
	    /// goes out as 0.
	    /// </summary>
	    public byte m_nPhoneOS;
		public string m_Puid = string.Empty;
	    public uint m_RoleId;
		public int m_Money;
	    public string m_OrderId= string.Empty;

		/// <summary>
		/// A missing key leaves its field unchanged. A present key whose text fails to parse sets
		/// the number to 0, since TryParse writes 0 on failure. Input that is not a JSON object
		/// only logs a message.
		/// </summary>
		public void Parse(string str)
		{
			JsonNode node = Json.Parse(str);
			JsonNode_Object node_ = node as JsonNode_Object;
			if(node_ != null)
			{
				if(node_.ContainsKey("flag"))
				{
					byte.TryParse((string)(node_["flag"] as JsonNode_ValueString), out m_ChargeType);
				}
				if(node_.ContainsKey("puid"))
				{
					m_Puid = (string)(node_["puid"] as JsonNode_ValueString);
				}
				if(node_.ContainsKey("roleid"))
				{
					uint.TryParse((string)(node_["roleid"] as JsonNode_ValueString), out m_RoleId);
				}
				if(node_.ContainsKey("price"))
				{
					float temp = 0.0F;
					float.TryParse((string)(node_["price"] as JsonNode_ValueString), out temp);
                    // Price text becomes an integer count of hundredths: "12.34" gives 1234 and
                    // "6" gives 600. Convert.ToInt32 rounds the float product to the nearest
                    // integer, and unparsable text gives 0.
                    m_Money = System.Convert.ToInt32(temp *100f);
				}
				if(node_.ContainsKey("order"))
				{
					m_OrderId = (string)(node_["order"] as JsonNode_ValueString);
				}
			}
			else
			{
				Debug.Log("CParserUploadRechargeInfo parse error,it's invalid json data!");
			}
		}
		
	    /// <summary>
	    /// The field order here forms the whole body of the upload message; m_Money goes out as a
	    /// signed int.
	    /// </summary>
	    public void doEncode(NetWriteBuffer DataOut)
	    {
	        DataOut.PutByte(m_ChargeType);
			DataOut.PutByte(m_nPhoneOS);
			DataOut.PutString(m_Puid);
			DataOut.PutUInt(m_RoleId);
			DataOut.PutInt(m_Money);
			DataOut.PutString(m_OrderId);
	    }
	}
	
	public class GameMsg_UploadChargeInfo : GameMsgBase
	{
		public CParserUploadRechargeInfo m_UploadRechargeInfo = new CParserUploadRechargeInfo();
		public GameMsg_UploadChargeInfo()
	        : base( (UInt16)GameMsgType.MSG_C2S_UploadChargeInfo )
	    {
	    }
		
		public override bool doEncode(NetWriteBuffer DataOut)
	    {
	        m_UploadRechargeInfo.doEncode(DataOut);
	        return true;
	    }
	}
}
