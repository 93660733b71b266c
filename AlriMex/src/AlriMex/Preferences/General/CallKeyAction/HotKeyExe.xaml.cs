/*
 * Check-box view that reapplies its content binding whenever the language changes, so the label
 * shows the current language's text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Logger;
using ZenvoTec;
using TWS_Localizing;
using System.Windows.Data;

namespace AlriMex.Preferences.General.CallKeyAction
{
    public partial class HotKeyExe : UserControl
    {
        #region Constructor
        public HotKeyExe()
        {
            InitializeComponent();

            // The handler is attached to a static event, so it runs for every created instance on
            // each language switch.
            LangHelper.OnChangedLanguage += new EventHandler<EventArgs>(LangHelper_OnChangedLanguage);
        }
        #endregion

        #region Private methods
        void LangHelper_OnChangedLanguage(object sender, EventArgs e)
        {

            // Setting the same binding again makes WPF evaluate it anew and pick up the current
            // language's text; when there is no binding, there is nothing to refresh.
            BindingExpression bindingExpression = myCheckBox.GetBindingExpression(ContentControl.ContentProperty);
            if (bindingExpression != null)
            {
                Binding binding = bindingExpression.ParentBinding;
                myCheckBox.SetBinding(ContentControl.ContentProperty, binding);
            }

        }
        #endregion
    }
}
