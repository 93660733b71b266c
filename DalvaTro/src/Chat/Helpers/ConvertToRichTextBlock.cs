/*
 * A converter that turns plain message text into a RichTextBlock by building XAML markup token by
 * token and parsing it with XamlReader. Each whitespace-separated token is tested in order as a
 * web link, an email, a date, a phone number, or else plain text. Links and emails become
 * navigating Hyperlinks, and phone numbers become Hyperlinks bound to a call command. Other text
 * is XML-escaped before insertion. Null input gives null, and any exception returns the original
 * value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using ZenvoTec.ViewModel;
using System.Windows.Markup;
using System.Text.RegularExpressions;
using ZenvoTec.Utils;
using System.Windows.Documents;
using System.Windows.Controls;

namespace DalvaTro.Chat.Helpers
{
    public class ConvertToRichTextBlock : IValueConverter
    {
        /// <summary>
        /// The header declares a ViewModelLocator resource keyed Locator, so the phone links'
        /// StaticResource lookup resolves inside the parsed fragment. All tokens land in a single
        /// Paragraph.
        /// </summary>
        static string _xamlStart = @"<RichTextBlock 
                                                xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' 
                                                xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'
                                                xmlns:d='http://schemas.microsoft.com/expression/blend/2008'
                                                xmlns:mc='http://schemas.openxmlformats.org/markup-compatibility/2006'
                                                mc:Ignorable='d'
                                                xmlns:vm='clr-namespace:ZenvoTec;assembly=ZenvoTec' 
                                                TextWrapping='Wrap'>
                                                <RichTextBlock.Resources>
                                                    <vm:ViewModelLocator x:Key='Locator'/>
                                                </RichTextBlock.Resources>
                                                    <Paragraph>";

        static string _xamlEnd = "</Paragraph></RichTextBlock>";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {

                if (value == null)
                    return null;

                Regex internet = new Regex("((http:\\/\\/|www\\.)\\S+)");
                // This is anchored, so the whole token must consist of digits, + * # ( ) [ ] . -
                // or spaces.
                Regex phone = new Regex("^[0-9\\+\\*\\#\\(\\)\\[\\]\\.\\- ]+$");
                string specialCharacters = ",;:!?";
                DateTime time_Start;

                string xaml = string.Empty;
                // CRLF and LFCR pairs become a " <LineBreak/> " marker, which splitting on spaces
                // turns into its own token. A lone \n or \r only acts as a separator.
                // RemoveEmptyEntries guarantees every token has at least one character.
                string[] spitValues = ((string)value).Replace("\r\n", " <LineBreak/> ").Replace("\n\r", " <LineBreak/> ").Split(new char[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < spitValues.Length; i++)
                {
                    // The order of the tests matters, because a token that fits several kinds
                    // takes the first that matches.
                    if (internet.IsMatch(spitValues[i]))
                    {
                        //Is internet Link
                        Match _match = internet.Match(spitValues[i]);
                        xaml += string.Format("<Hyperlink TargetName=\"_blank\" NavigateUri=\"{0}\">{0}</Hyperlink>", escapeXml(_match.Value));
                        xaml = xaml.Replace("NavigateUri=\"www.", "NavigateUri=\"http://www.");
                    }
                    else if (CUtils.IsValidEmail(spitValues[i]))
                    {
                        //Is Email
                        xaml += string.Format("<Hyperlink TargetName=\"_blank\" NavigateUri=\"mailto:{0}\">{0}</Hyperlink>", escapeXml(spitValues[i]));
                    }
                    else if (DateTime.TryParse(spitValues[i], out time_Start))
                    {
                        //Is Date
                        xaml += escapeXml(spitValues[i]);
                    }
                    else if (phone.IsMatch(spitValues[i]) && spitValues[i].Length >= 2)
                    {
                        //Is Phone Number
                        bool concatted = false;
                        // The phone number starts with this token and takes in following tokens
                        // while each one matches the phone pattern in full.
                        string _phone = spitValues[i];
                        int j;
                        // Worked example: for tokens "555", "123", "456,", the result is "555 123
                        // 456". The trailing "," is stored back into the token list so it is
                        // emitted as the next token. A run that ends at the last token or at a
                        // plain word keeps a trailing space.
                        for (j = i + 1; j < spitValues.Length; j++)
                        {
                            if (phone.IsMatch(spitValues[j]))
                            {
                                if (j == i + 1)
                                    _phone += " ";

                                _phone += spitValues[j] + " ";
                                concatted = true;
                            }
                            else
                            {
                                //Verifico si el siguiente contiene algun caracter especial, porque el phone.IsMatch no lo admite
                                string _ltstCharacter = spitValues[j][spitValues[j].Length - 1].ToString();
                                // A number followed by punctuation, e.g. "456," adds "456" to the
                                // number and leaves "," as the next token; a word stays whole.
                                if (specialCharacters.Contains(_ltstCharacter))
                                {
                                    // Indexing the last character is possible because no token is
                                    // empty. A word such as "hello!" fails this check and stays
                                    // whole.
                                    if (phone.IsMatch(spitValues[j].Remove(spitValues[j].Length - 1)))
                                    {
                                        _phone += spitValues[j].Remove(spitValues[j].Length - 1);
                                        concatted = true;
                                        spitValues[j] = _ltstCharacter;
                                    }
                                }
                                break;
                            }
                        }

                        // Setting i to j - 1 means the loop's i++ lands on the first token not
                        // consumed, or on the punctuation left in it.
                        if (concatted)
                            i = j - 1;

                        ((Span)new Hyperlink()).Inlines.Add(_phone);
                        // _phone can be inserted unescaped because the phone pattern admits no
                        // XML-special characters and no braces. Any change to that pattern must
                        // keep it that way.
                        xaml += "<Hyperlink Command=\"{Binding Source={StaticResource Locator}, Path=Datas.CTI.Command_MakeCallByDefaultDevice}\" CommandParameter=\"" + _phone + "\">" + _phone + "</Hyperlink>";
                    }
                    else
                    {
                        // The line-break marker also arrives here, and escapeXml passes it through
                        // untouched.
                        xaml += escapeXml(spitValues[i]);
                    }

                    // Every token is followed by a space, and the Trim below removes the last one.
                    xaml += " ";
                }
                xaml = xaml.Replace("\r\n", "<LineBreak/>");
                xaml = xaml.Trim();
                // Markup that fails to parse throws and falls to the catch.
                return XamlReader.Load(string.Format("{0}{1}{2}", _xamlStart, xaml, _xamlEnd)) as RichTextBlock;
            }
            catch
            {
                // On any failure, the binding target receives the raw string instead of a
                // RichTextBlock.
                return value;
            }

        }

        /// <summary>
        /// The bare line-break marker is returned as markup. Replacing &amp; first keeps the
        /// entities added afterwards from being escaped twice, so "a&lt;b" becomes "a&amp;lt;b".
        /// </summary>
        private static string escapeXml(string text)
        {
            if (text == "<LineBreak/>")
                return text;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
