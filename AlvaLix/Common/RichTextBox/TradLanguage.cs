/*
 * Supplies fixed RTF text pieces for the ILanguageCode contract: the document header with its code
 * page and default languages, the paragraph settings placed before content, and a charset-and-font
 * entry returned the same way for any font passed in.
 */
using System.Drawing;

namespace AlvaLix.Common.RichTextBox
{
    public class TradLanguage : ILanguageCode
    {
        #region ILanguageCode 成员

        public string GetHead()
        {
            return "{\\rtf1\\ansi\\ansicpg950\\deff0\\deflang1033\\deflangfe1028";
        }

        public string GetDocumentPreContent()
        {
            return "\\viewkind4\\uc1\\pard\\fi-45\\li165\\cf1";
        }

        public string GetFontDescription(Font font)
        {
            return "\\fcharset136  \\'b7\\'73\\'b2\\'d3\\'a9\\'fa\\'c5\\'e9";
        }

        #endregion
    }
}
