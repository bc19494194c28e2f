/*
 * Byte-sized mail send results; SendMailSuc is 0 and CannotSend is set to 37.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data;

namespace PrideLor.Client.Logic.Mail
{
    public enum SendMailResult : byte
    {        
        /// <summary>
        /// 发送邮件成功
        /// </summary>
        SendMailSuc = 0,
		CannotSend = 37,
    }
}
