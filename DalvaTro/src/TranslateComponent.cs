/*
 * Extension method that shifts a FrameworkElement so its top-left corner falls on a whole pixel of
 * the application's root visual. It first resets the RenderTransform to a zero translation, reads
 * the unshifted position, works out the fractional offset on each axis and applies it as a
 * negative TranslateTransform. Errors are logged and not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using SELDAREX_Logger;

namespace DalvaTro
{
    /// <summary>
    /// Classe permettant de déplacer exactement un objet a l'emplacement attendu
    /// </summary>
    public static class TranslateComponent
    {
        public static void RendererTranslate<T>(this T element) where T : FrameworkElement
        {
            try
            {
                if (element != null)
                {
                    //mise à zero de la translate en cours pour prendre une position non traduite et connaitre sa position actuelle
                    initTranslate(element);

                    Point position = element.TransformToVisual(Application.Current.RootVisual).
                        Transform(new Point(0, 0));

                    // Example: Y = 10.7 rounds to 11, above Y, so translateY = 10.7 - 10 = 0.7; Y
                    // = 10.3 rounds to 10, below Y, so translateY = 0.3. Both move the element up
                    // to 10.
                    double arrondiY = Math.Round(position.Y, 0);
                    double arrondiX = Math.Round(position.X, 0);

                    double translateY = 0;
                    double translateX = 0;
                    #region traduction pour arrondi (au plus près) l,emplacement de l'objet
                    // A position already on a whole pixel keeps an offset of 0 on that axis.
                    if (arrondiY != position.Y)
                    {
                        if (arrondiY > position.Y)
                        {
                            translateY = position.Y - Math.Floor(position.Y);
                        }
                        else if (arrondiY < position.Y)
                        {
                            translateY = position.Y - arrondiY;
                        }
                    }

                    if (arrondiX != position.X)
                    {
                        if (arrondiX > position.X)
                        {
                            translateX = position.X - Math.Floor(position.X);
                        }
                        else if (arrondiX < position.X)
                        {
                            translateX = position.X - arrondiX;
                        }
                    }
                    #endregion

                    //Application de la traduction produite pour aligner l'objet sur le pixel
                    if (!(translateX == 0 && translateY == 0))
                    {
                        // This replaces any RenderTransform the element had; when both offsets are
                        // 0 the zero translation from initTranslate is left in place.
                        TranslateTransform translate = new TranslateTransform { X = -translateX, Y = -translateY };
                        element.RenderTransform = translate;
                        element.UpdateLayout();
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is added as a warning when present, and the element keeps
                // whatever transform was last set.
                CLogger.Error(ex);
                if (!String.IsNullOrEmpty(ex.StackTrace))
                {
                    CLogger.Warn(Environment.NewLine + "StackTrace: " + ex.StackTrace);
                }
            }
        }
        /// <summary>
        /// Sets a zero translation and updates layout so the position read next excludes any
        /// earlier shift; its own errors are logged and RendererTranslate carries on.
        /// </summary>
        private static void initTranslate(FrameworkElement element)
        {
            try
            {
                TranslateTransform translate = null; //méthode avec resset : Décalage à zero
                translate = new TranslateTransform { X = 0, Y = 0 };

                element.RenderTransform = translate;
                element.UpdateLayout();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
