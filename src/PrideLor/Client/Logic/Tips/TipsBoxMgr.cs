/*
 * Static front for the tip box, which stores nothing itself. Each overload broadcasts one
 * Messenger event, named by its argument count, that carries the tip text, an optional button
 * label, the callbacks and any callback data. A box appears only if a listener is registered for
 * that exact event name and argument types at the moment of the broadcast.
 */
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Logic.Tips
{
    /// <summary>
    /// Opens the message box (TipsBoxControl, which listens for these events): an OK box or a
    /// yes/no box with the callbacks to run on the answer. Boxes opened before the box exists are
    /// dropped.
    /// </summary>
    public static class TipsBoxMgr
    {
        /// <summary>
        /// The event name and the Messenger type arguments together must match what the listener
        /// registered; changing the order of the arguments or the spelling of the name breaks the
        /// pairing silently.
        /// </summary>
        public static void ShowOKTipsBox(string strTips, CallBKNoData okCallback = null)
        {
            Messenger<string, CallBKNoData>.Broadcast("TIPBOX_SHOW_OK_PARAM2", strTips, okCallback);
        }

        public static void ShowOKTipsBox(string strTips, string strOK, CallBKNoData okCallback = null)
        {
            Messenger<string, string, CallBKNoData>.Broadcast("TIPBOX_SHOW_OK_PARAM2_2", strTips, strOK, okCallback);
        }

        /// <summary>
        /// These overloads differ from the ones above by callback delegate type: a CallBKWithData
        /// callback comes with an object that travels in the same broadcast.
        /// </summary>
        public static void ShowOKTipsBox(string strTips, CallBKWithData okCallback, object okData)
        {
            Messenger<string, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_OK_PARAM3", strTips, okCallback, okData);
        }

        public static void ShowOKTipsBox(string strTips, string strOK, CallBKWithData okCallback, object okData)
        {
            Messenger<string, string, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_OK_PARAM4", strTips, strOK, okCallback, okData);
        }

        /// <summary>
        /// Yes/no boxes: noCallback defaults to null, so a box may carry no action for the no
        /// answer.
        /// </summary>
        public static void ShowYesNoTipsBox(string strTips, CallBKNoData yesCallback, CallBKNoData noCallback = null)
        {
            // The key is spelled "YRSNO" in all four yes/no names and must stay as it is, since
            // the key string is what pairs with the listener.
            Messenger<string, CallBKNoData, CallBKNoData>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM3", strTips, yesCallback, noCallback);
        }

        public static void ShowYesNoTipsBox(string strTips, string strYes, CallBKNoData yesCallback, CallBKNoData noCallback = null)
        {
            Messenger<string, string, CallBKNoData, CallBKNoData>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM4", strTips, strYes, yesCallback, noCallback);
        }

        public static void ShowYesNoTipsBox(string strTips, CallBKWithData yesCallback, object yesData, CallBKWithData noCallback = null, object noData = null)
        {
            Messenger<string, CallBKWithData, object, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM5", strTips, yesCallback, yesData, noCallback, noData);
        }

        /// <summary>
        /// Here yesData also defaults to null, so a call may pass only the text, the yes label and
        /// a data-taking yes callback.
        /// </summary>
        public static void ShowYesNoTipsBox(string strTips, string strYes, CallBKWithData yesCallback, object yesData = null, CallBKWithData noCallback = null, object noData = null)
        {
            Messenger<string, string, CallBKWithData, object, CallBKWithData, object>.Broadcast("TIPBOX_SHOW_YRSNO_PARAM6", strTips, strYes, yesCallback, yesData, noCallback, noData);
        }
    }
}
