/*
 * Shows tooltip content that is passed in at construction inside this control's template. When the
 * template is applied, the template part named by ContentPresenter is looked up. A string is
 * wrapped in a word-wrapping TextBlock, and any other object goes into the presenter unchanged;
 * the control's own Content property is never set. Exceptions raised during this step go to
 * CLogger.Error instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Threading;
using System.Windows.Threading;
using TWS_Logger;

namespace DalvaTro.ToolTip
{
    [TemplatePart(Name = MyToolTip.ContentPresenter, Type = typeof(System.Windows.Controls.ContentPresenter))]
    public class MyToolTip : System.Windows.Controls.ContentControl
    {
        private const string ContentPresenter = "contentPresenter";
        private Object _content;

        public MyToolTip(Object content)
        {
            this._content = content;
        }


        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();

                ContentPresenter contentPresenter = this.GetTemplateChild(ContentPresenter) as System.Windows.Controls.ContentPresenter;
                // A template without this part leaves the tooltip showing none of the content.
                if (contentPresenter != null)
                {
                    if (this._content is String)
                    {
                        TextBlock textblock = new TextBlock();
                        textblock.TextWrapping = TextWrapping.Wrap;
                        textblock.Text = this._content.ToString();
                        contentPresenter.Content = textblock;
                    }
                    else
                    {
                        contentPresenter.Content = this._content;
                    }
                }
            }
            catch (Exception exc)
            { CLogger.Error(exc); }
        }
    }
}
