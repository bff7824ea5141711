/*
 * Holds the messages for one server as of a given time, kept in a separate message array rather
 * than in the base array. SetMessageInfo must run before AddMessage, because each message takes
 * the error mask stored at the moment it is added; messages added earlier receive the default mask
 * of 0. The cache class declares no members of its own.
 */
using AlvaNix.Common;
using System;

namespace AlvaNix.BrData
{
    public class TBrSfServerMessages : TBrReadableArrayData, IBrSfServerMessages
    {
        int mv_nServerId = -1;
        int mv_nErrorMaskAlwaysGreen;
        DateTime mv_dtOf;

        IBcArrayData mv_aServerMessageItems = new TBcArrayData();

        public TBrSfServerMessages()
        { }

        public void SetMessageInfo(int nServerId, int nErrorFilterAlwaysGreen, DateTime dtOf)
        {
            mv_nServerId = nServerId;
            // Stored as the bitwise complement of the filter. For example, a filter of 5 becomes a
            // mask of ~5, which is -6.
            mv_nErrorMaskAlwaysGreen = ~nErrorFilterAlwaysGreen;
            mv_dtOf = dtOf;
        }
        public void AddMessage(DateTime dtDateTime, int nErrorSet, int nErrorCount, string strProprietaryErrorCode, string strMessageText)
        {
            mv_aServerMessageItems.AddItem(new TBrSfBackupMessage(-1, dtDateTime, nErrorSet, mv_nErrorMaskAlwaysGreen, nErrorCount, strProprietaryErrorCode, strMessageText), false);
        }

        /// <summary>
        /// When both flags are true, the total is returned without consulting the messages.
        /// Otherwise each message's OkToShow decides whether it is counted.
        /// </summary>
        public int CountMessages(bool bCountIgnored, bool bCountInfo)
        {
            var messageCount = 0;
            var totalMessageCount = this.mv_aServerMessageItems.CountItems();
            if (bCountIgnored && bCountInfo)
                messageCount = totalMessageCount;
            else
            {
                messageCount = 0;
                for (int x = 0; x < totalMessageCount; x++)
                {
                    var message = this.GetMessage(x);
                    if (message.OkToShow(bCountIgnored, bCountInfo))
                    {
                        messageCount++;
                    }
                }
            }

            return messageCount;
        }

        public DateTime GetDateOf()
        {
            return mv_dtOf;
        }

        public IBrSfBackupMessage GetMessage(int nMessageIndex)
        {
            return (IBrSfBackupMessage)mv_aServerMessageItems.GetItems()[nMessageIndex];
        }

        public int GetServerId()
        {
            return mv_nServerId;
        }
    }

    public class TBrSfServerMessageCache : TInterfacedObject, IBrSfServerMessageCache
    {
    }

}
