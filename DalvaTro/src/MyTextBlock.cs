/*
 * Renders a string in a TextBlock after filling placeholders and applying simple bold, italic and
 * underline tags. Every registered property sends its changes to onTextChanged. Changes to Text or
 * to any value property rebuild the content through setText, while trimming and wrapping changes
 * go straight to the single inner TextBlock. setText expands escaped newlines and placeholders. It
 * then either assigns plain text or records formatting flags per character, merges equal
 * neighbours into runs and emits one Span per run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using System.Windows.Documents;
using ZenvoTec.Utils;

namespace DalvaTro
{  
    public class MyTextBlock : ContentControl
    {
        /// <summary>
        /// Text is the template, and any change reformats it from scratch using the current value
        /// properties.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.RegisterAttached("Text", typeof(string), typeof(MyTextBlock), new PropertyMetadata(default(string), onTextChanged));
        /// <summary>
        /// Trimming and wrapping do not rebuild the text; onTextChanged only copies the new value
        /// onto the inner TextBlock.
        /// </summary>
        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.RegisterAttached("TextTrimming", typeof(TextTrimming), typeof(MyTextBlock), new PropertyMetadata(TextTrimming.None, onTextChanged));
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.RegisterAttached("TextWrapping", typeof(TextWrapping), typeof(MyTextBlock), new PropertyMetadata(TextWrapping.NoWrap, onTextChanged));
        /// <summary>
        /// When Values is non-null it supplies every {i} placeholder, and Value0 to Value4 are
        /// ignored.
        /// </summary>
        public static readonly DependencyProperty ValuesProperty = DependencyProperty.RegisterAttached("Values", typeof(string[]), typeof(MyTextBlock), new PropertyMetadata(null, onTextChanged));
        /// <summary>
        /// Value0 to Value4 fill {0} to {4} only while Values is null.
        /// </summary>
        public static readonly DependencyProperty Value0Property = DependencyProperty.RegisterAttached("Value0", typeof(string), typeof(MyTextBlock), new PropertyMetadata(null, onTextChanged));
        public static readonly DependencyProperty Value1Property = DependencyProperty.RegisterAttached("Value1", typeof(string), typeof(MyTextBlock), new PropertyMetadata(null, onTextChanged));
        public static readonly DependencyProperty Value2Property = DependencyProperty.RegisterAttached("Value2", typeof(string), typeof(MyTextBlock), new PropertyMetadata(null, onTextChanged));
        public static readonly DependencyProperty Value3Property = DependencyProperty.RegisterAttached("Value3", typeof(string), typeof(MyTextBlock), new PropertyMetadata(null, onTextChanged));
        public static readonly DependencyProperty Value4Property = DependencyProperty.RegisterAttached("Value4", typeof(string), typeof(MyTextBlock), new PropertyMetadata(null, onTextChanged));
        /// <summary>
        /// onTextChanged checks this set to decide whether a change must re-run setText with the
        /// existing Text.
        /// </summary>
        private static DependencyProperty[] ValuesProperties = new DependencyProperty[] { ValuesProperty, Value0Property, Value1Property, Value2Property, Value3Property, Value4Property };

        /// <summary>
        /// Holds the rendered output and is reused for every rebuild; its Inlines are cleared and
        /// refilled on each formatted pass.
        /// </summary>
        private TextBlock _customTextBlock;
        
        //PROPERTIES
        public string Text
        {
            get{ return (string)GetValue(TextProperty);}
            set{ SetValue(TextProperty, value);}
        }
        public TextTrimming TextTrimming
        {
            get { return (TextTrimming)GetValue(TextTrimmingProperty); }
            set { SetValue(TextTrimmingProperty, value); }
        }
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }
        public string[] Values
        {
            get { return (string[])GetValue(ValuesProperty); }
            set { SetValue(ValuesProperty, value); }
        }
        public string Value0
        {
            get { return (string)GetValue(Value0Property); }
            set { SetValue(Value0Property, value); }
        }
        public string Value1
        {
            get { return (string)GetValue(Value1Property); }
            set { SetValue(Value1Property, value); }
        }
        public string Value2
        {
            get { return (string)GetValue(Value2Property); }
            set { SetValue(Value2Property, value); }
        }
        public string Value3
        {
            get { return (string)GetValue(Value3Property); }
            set { SetValue(Value3Property, value); }
        }
        public string Value4
        {
            get { return (string)GetValue(Value4Property); }
            set { SetValue(Value4Property, value); }
        }

        /// <summary>
        /// Formatting state of one character during parsing; after merging, Value holds a whole run
        /// that shares the same three flags.
        /// </summary>
        private class ContentCharacter  //récupération des caractères
        {
            public bool IsBold;
            public bool IsItalic;
            public bool IsUnderline;
            public string Value;
        }

        //FUNCTION
        static void onTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBlockCall = (MyTextBlock)d;
            if (e.Property == TextProperty)
            {
                textBlockCall.setText((string)e.NewValue);
            }
            else if (e.Property == TextTrimmingProperty)
            {
                textBlockCall._customTextBlock.TextTrimming = (TextTrimming)e.NewValue;
            }
            else if (e.Property == TextWrappingProperty)
            {
                textBlockCall._customTextBlock.TextWrapping = (TextWrapping)e.NewValue;
            }
            else if (ValuesProperties.Contains(e.Property))
            {
                // Value properties carry no text of their own, so the stored Text is reformatted
                // to pick up the new value.
                textBlockCall.setText(textBlockCall.Text);
            }
        }

        //CONSTRUCTOR
        public MyTextBlock()
        {
            _customTextBlock = new TextBlock();
            // Text still has its default null here, so this only installs the empty inner
            // TextBlock as Content.
            setText(Text);
        }

        //subfunction
        private void setText(string text)
        {
            // Null or whitespace-only text skips substitution and formatting and is assigned as
            // is.
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Turns each two-character backslash-n sequence into a real line break.
                text = text.ToString().Replace("\\n", "\n");
                // At design time a fixed literal replaces {SELDAREX}; at run time the value comes
                // from COptions.Instance.Application.
                if (ViewModelBase.IsInDesignModeStatic)
                {
                    text = text.Replace("{SELDAREX}", "SELDAREX");
                }
                else
                {
                    text = text.Replace("{SELDAREX}", COptions.Instance.Application);
                }
                // Example: Values {"A","B"} with text "{0}-{1} {2}" gives "A-B {2}", because only
                // indexes up to Values.Length - 1 are replaced.
                if (this.Values != null)
                {
                    for (int i = 0; i < this.Values.Length; i++)
                    {
                        text = text.Replace("{" + i + "}", this.Values[i]);
                    }
                }
                else
                {
                    // A null property removes its placeholder, since string.Replace treats a null
                    // replacement as deletion.
                    text = text.Replace("{0}", this.Value0);
                    text = text.Replace("{1}", this.Value1);
                    text = text.Replace("{2}", this.Value2);
                    text = text.Replace("{3}", this.Value3);
                    text = text.Replace("{4}", this.Value4);
                }

                var textVerif = text.ToLower();
                // Tags are parsed only if an opening b, i or u tag appears, in any case; text with
                // only closing tags takes the plain branch and keeps them literally.
                if (textVerif.Contains("<b>") || textVerif.Contains("<i>") || textVerif.Contains("<u>"))
                {
                    var boolIsBold = false;
                    var boolIsItalic = false;
                    var boolIsUndeline = false;
                    var listCaracter = new List<ContentCharacter>();
                    for (int i = 0; i < text.Length; i++)
                    {
                        // An opening tag is any three-character <x> form; only b, i and u set a
                        // flag, and any other letter is consumed and dropped from the output.
                        if (text[i] == '<' && i + 2 < text.Length && text[i + 2] == '>')
                        {
                            if (text.ToLower()[i + 1] == 'b')
                            {
                                boolIsBold = true;
                            }
                            else if (text.ToLower()[i + 1] == 'i')
                            {
                                boolIsItalic = true;
                            }
                            else if (text.ToLower()[i + 1] == 'u')
                            {
                                boolIsUndeline = true;
                            }
                            // Skips the letter and the bracket; the loop increment then moves past
                            // the '<'.
                            i += 2;
                        }
                        else if (text[i] == '<' && i + 3 < text.Length && text[i + 1] == '/' && text[i + 3] == '>')
                        {
                            // Closing tags use the four-character </x> form and clear the matching
                            // flag. Flags are not counted, so one closing tag ends nested repeats
                            // of the same tag.
                            if (text.ToLower()[i + 2] == 'b')
                            {
                                boolIsBold = false;
                            }
                            else if (text.ToLower()[i + 2] == 'i')
                            {
                                boolIsItalic = false;
                            }
                            else if (text.ToLower()[i + 2] == 'u')
                            {
                                boolIsUndeline = false;
                            }
                            i += 3;
                        }
                        else
                        {
                            listCaracter.Add(new ContentCharacter
                            {
                                IsBold = boolIsBold,
                                IsItalic = boolIsItalic,
                                IsUnderline = boolIsUndeline,
                                Value = text[i].ToString()
                            });
                        }
                    }
                    // Merges neighbouring characters with identical flags. Example: "a<b>bc</b>d"
                    // yields a, b, c, d flagged plain, bold, bold, plain, which collapse into the
                    // runs "a", "bc" and "d".
                    var newList = new List<ContentCharacter>();
                    listCaracter.ForEach(u =>
                    {
                        var last = newList.LastOrDefault();
                        if (last == null)
                        {
                            newList.Add(u);
                        }
                        else if (last.IsBold == u.IsBold && last.IsItalic == u.IsItalic && last.IsUnderline == u.IsUnderline)
                        {
                            last.Value += u.Value;
                        }
                        else
                        {
                            newList.Add(u);
                        }
                    });
                    // Old inlines are removed first so a rebuild replaces the content rather than
                    // appending to it.
                    this._customTextBlock.Inlines.Clear();
                    foreach (var contentCharacter in newList)
                    {
                        // Each run becomes one Span whose weight, style and decoration come from
                        // its flags; a null TextDecorations means no underline.
                        var spanBold = new Span();
                        spanBold.FontWeight = contentCharacter.IsBold ? FontWeights.Bold : FontWeights.Normal;
                        spanBold.FontStyle = contentCharacter.IsItalic ? FontStyles.Italic : FontStyles.Normal;
                        spanBold.TextDecorations = contentCharacter.IsUnderline ? TextDecorations.Underline : null;
                        spanBold.Inlines.Add(contentCharacter.Value);
                        this._customTextBlock.Inlines.Add(spanBold);
                    }
                }
                else
                {
                    // No opening tag was found, so the substituted text is shown as plain text.
                    _customTextBlock.Text = text;
                }
            }
            else
            {
                _customTextBlock.Text = text;
            }
            // Reassigned on every call, including the first call from the constructor, so Content
            // always holds the inner TextBlock.
            this.Content = _customTextBlock;
        }
    }
}
