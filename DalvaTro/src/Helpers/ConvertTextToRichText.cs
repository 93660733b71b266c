/*
 * Turns a string with simple <b>, <i> and <u> tags into a read-only, wrapping RichTextBlock. The
 * text is scanned once, with opening and closing tags switching three style flags on and off, and
 * every other character becomes its own Span styled by the flags at that point.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace DalvaTro.Helpers
{
    public class ConvertTextToRichText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here.
            string text = value.ToString();

            bool isBold = false;
            bool isItalic = false;
            bool isUnderline = false;

            Paragraph paragraph = new Paragraph();

            for (int i = 0; i < text.Length; i++)
            {
                // An opening tag is '<', any one character, then '>'; an unknown letter such as
                // "<x>" is still skipped but changes no style.
                if (text[i] == '<' && i + 2 < text.Length && text[i + 2] == '>')
                {
                    if (text[i + 1] == 'b')
                    {
                        isBold = true;
                    }
                    else if (text[i + 1] == 'i')
                    {
                        isItalic = true;
                    }
                    else if (text[i + 1] == 'u')
                    {
                        isUnderline = true;
                    }

                    // Together with the loop's own increment this moves past the whole
                    // three-character tag.
                    i += 2;
                }
                else if (text[i] == '<' && i + 3 < text.Length && text[i + 1] == '/' && text[i + 3] == '>')
                {
                    if (text[i + 2] == 'b')
                    {
                        isBold = false;
                    }
                    else if (text[i + 2] == 'i')
                    {
                        isItalic = false;
                    }
                    else if (text[i + 2] == 'u')
                    {
                        isUnderline = false;
                    }

                    // Flags do not nest or count, so "<b><b>x</b>y" leaves y unbolded, and a tag
                    // never closed styles text to the end.
                    i += 3;
                }
                else
                {
                    // One Span per character, e.g. "a<b>bc</b>" gives three spans: 'a' normal, 'b'
                    // and 'c' bold.
                    Span span = new Span();
                    span.FontWeight = isBold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;
                    span.FontStyle = isItalic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
                    span.TextDecorations = isUnderline ? System.Windows.TextDecorations.Underline : null;
                    span.Inlines.Add(text[i].ToString());
                    paragraph.Inlines.Add(span);
                }
            }

            RichTextBlock richTextBlock = new RichTextBlock();
            richTextBlock.IsTextSelectionEnabled = false;
            richTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            richTextBlock.Blocks.Add(paragraph);

            return richTextBlock;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
