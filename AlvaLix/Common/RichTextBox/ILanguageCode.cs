/*
 * Supplies the head, pre-content and font description strings for a document, the last per Font.
 */
using System.Drawing;

namespace AlvaLix.Common.RichTextBox
{
    public interface ILanguageCode
    {
        string GetHead();

        string GetDocumentPreContent();

        string GetFontDescription(Font font);
    }
}
