/*
 * A chat history view that shows message arrays and looks them up by date string or page number.
 */
using AlvaLix.Entities;

namespace AlvaLix.Tools.History
{
    internal interface IChatHistoryBox
    {
        void DisplayMessage(IChatMessage[] message);

        void FindMessageByDate(string date);

        void FindMessageByIndex(int pageNo);
    }
}
