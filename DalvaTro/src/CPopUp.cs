/*
 * A modal overlay that dims a Grid with a semi-transparent mask and then zooms a content element
 * in on top of it. Show fades the mask in to 0.5 opacity. Only when that fade completes does it
 * add Content, stretched across every row and column and scaled up from zero. Close plays the
 * steps in reverse and removes both elements from the Grid at the very end. The host Grid comes
 * from GetRootGrid, which uses Parent directly or, when IsAllModalWindow is set, the Grid inside
 * the topmost ContentControl above it. The isOpen flag and the mask's presence in the tree stop
 * Show from stacking a second overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace DalvaTro
{
    /// <summary>
    /// Boite de confirmation composée d'une zone transparente et d'une zone libre semi-transparente pour le contenu du message
    /// </summary>
    public class CPopUp
    {
        #region Properties
        /// <summary>
        /// Element parent, sur lequel s'affiche la boite de confirmation
        /// </summary>
        public FrameworkElement Parent
        {
            // Resolved again on every Show and Close, so it has to point into the same tree for
            // the whole time the box is open.
            get;
            set;
        }

        /// <summary>
        /// Element affiché dans la boite de confirmation
        /// </summary>
        public FrameworkElement Content
        {
            // The constructor only puts a placeholder button here, and callers replace it before
            // Show. Show and Close overwrite its RenderTransform, alignment, margin and grid
            // spans.
            get;
            set;
        }

        /// <summary>
        /// La boite s'affiche à partir de la position top, si NaN ou 0, elle s'affiche au milieu de l'ecran
        /// </summary>
        public double Top { get; set; }


        /// <summary>
        /// A single dark gray rectangle reused on every opening, animated between opacity 0 and
        /// 0.5. A non-null Parent means it is still inside a Grid, and Show treats that as already
        /// open.
        /// </summary>
        Rectangle maskRectangle;

        bool isAllModalWindow;
        /// <summary>
        /// Si true, la boite s'affiche au max possible dans la fenetre
        /// </summary>
        public bool IsAllModalWindow
        {
            get { return isAllModalWindow; }
            set { isAllModalWindow = value; }
        }

        /// <summary>
        /// Set to true when Show adds the mask. Set to false at the end of the Close call, while
        /// the closing animations are still running, so the mask check in Show covers that gap.
        /// </summary>
        public bool isOpen;
        #endregion

        public CPopUp()
        {

            // Opacity starts at 0 so the first fade begins from an invisible mask.
            maskRectangle = new Rectangle
            {
                Fill = new SolidColorBrush(Colors.DarkGray),
                Opacity = 0
            };
            // Placeholder content: a 100 by 200 button that closes the popup when clicked.
            Button closeButton = new Button();
            closeButton.Width = 100;
            closeButton.Height = 200;
            closeButton.Content = "I am the popup!";
            closeButton.Click += (sender, e) => Close();
            this.Content = closeButton;
        }

        /// <summary>
        /// Affiche la boite
        /// </summary>
        public void Show()
        {

            // Returns without doing anything while the box is open, or while a previous Close is
            // still animating, because Close removes the mask from the Grid only at its very end.
            if (isOpen || maskRectangle.Parent != null) return;
            Grid rootGrid = GetRootGrid();

            // When no Grid is found nothing is shown and isOpen stays false.
            if (rootGrid != null)
            {
                // No From value is set, so the fade starts from the mask's current opacity.
                var doubleAnimation = new DoubleAnimation();
                doubleAnimation.To = 0.5;
                doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.1));

                var rectStoryboard = new Storyboard();
                rectStoryboard.Children.Add(doubleAnimation);

                // Spanning every column and row lets the mask cover the whole Grid instead of only
                // cell 0,0. A Grid with no definitions has a single implicit cell, so no span is
                // needed there.
                if (rootGrid.ColumnDefinitions.Count > 0)
                {
                    Grid.SetColumnSpan(maskRectangle, rootGrid.ColumnDefinitions.Count);
                }

                if (rootGrid.RowDefinitions.Count > 0)
                {
                    Grid.SetRowSpan(maskRectangle, rootGrid.RowDefinitions.Count);
                }

                Storyboard.SetTarget(doubleAnimation, maskRectangle);
                Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("(Opacity)"));

                // Content is added only after the mask fade completes, so the box appears about
                // 0.1 seconds after Show returns.
                rectStoryboard.Completed += (sender, e) =>
                {
                    if (rootGrid.ColumnDefinitions.Count > 0)
                    {
                        Grid.SetColumnSpan(Content, rootGrid.ColumnDefinitions.Count);
                    }

                    if (rootGrid.RowDefinitions.Count > 0)
                    {
                        Grid.SetRowSpan(Content, rootGrid.RowDefinitions.Count);
                    }

                    // The scale starts at 0 so the box grows from nothing.
                    ScaleTransform transform = new ScaleTransform();
                    transform.ScaleX = 0;
                    transform.ScaleY = 0;
                    // Example: a Content width of 300 gives CenterX 150, so the box zooms from its
                    // middle. A NaN or zero width falls back to a center of 50.
                    if (Double.IsNaN(Content.Width) || Content.Width == 0)
                    {
                        transform.CenterX = 50;
                    }
                    else
                    {
                        transform.CenterX = Content.Width / 2;
                    }

                    if (Double.IsNaN(Content.Height) || Content.Height == 0)
                    {
                        transform.CenterY = 50;
                    }
                    else
                    {
                        transform.CenterY = Content.Height / 2;
                    }

                    Content.RenderTransform = transform;
                    Content.HorizontalAlignment = HorizontalAlignment.Center;
                    // A Top of NaN or 0 centers the box vertically. A Top of 150 pins it 150 units
                    // below the Grid's top. Both cases use 20-unit side margins.
                    if (Double.IsNaN(Top) || Top == 0)
                    {
                        Content.VerticalAlignment = VerticalAlignment.Center;
                        Content.Margin = new Thickness(20, 0, 20, 0);
                    }
                    else
                    {
                        Content.VerticalAlignment = VerticalAlignment.Top;
                        Content.Margin = new Thickness(20, Top, 20, 0);
                    }


                    // Content is added after the mask is already in the Grid, so it is drawn above
                    // the mask.
                    rootGrid.Children.Add(Content);

                    Storyboard storyboard = new Storyboard();
                    DoubleAnimation popupScaleAnimationX = new DoubleAnimation();
                    popupScaleAnimationX.To = 1;
                    popupScaleAnimationX.Duration = TimeSpan.FromSeconds(0.15);

                    DoubleAnimation popupScaleAnimationY = new DoubleAnimation();
                    popupScaleAnimationY.To = 1;
                    popupScaleAnimationY.Duration = TimeSpan.FromSeconds(0.15);

                    storyboard.Children.Add(popupScaleAnimationX);
                    storyboard.Children.Add(popupScaleAnimationY);


                    Storyboard.SetTarget(popupScaleAnimationX, Content);
                    Storyboard.SetTargetProperty(popupScaleAnimationX, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleX)"));

                    Storyboard.SetTarget(popupScaleAnimationY, Content);
                    Storyboard.SetTargetProperty(popupScaleAnimationY, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleY)"));

                    // Both axes grow to full size over 0.15 seconds.
                    storyboard.Begin();

                };
                rectStoryboard.Begin();

                rootGrid.Children.Add(maskRectangle);
                // isOpen is set at once, before Content is added, so a second Show during the fade
                // is ignored.
                isOpen = true;
            }

        }

        /// <summary>
        /// Ferme la boite
        /// </summary>
        public void Close()
        {
            // The Grid is resolved again from Parent. If none is found, nothing is animated or
            // removed, but isOpen is still cleared below.
            Grid rootGrid = GetRootGrid();
            if (rootGrid != null)
            {
                // The scale transform is the center point of the pop up.
                ScaleTransform transform = new ScaleTransform();
                transform.ScaleX = 1;
                transform.ScaleY = 1;
                // Uses the same center rule as Show, so the box shrinks toward the point it grew
                // from.
                if (Double.IsNaN(Content.Width) || Content.Width == 0)
                {
                    transform.CenterX = 50;
                }
                else
                {
                    transform.CenterX = Content.Width / 2;
                }

                if (Double.IsNaN(Content.Height) || Content.Height == 0)
                {
                    transform.CenterY = 50;
                }
                else
                {
                    transform.CenterY = Content.Height / 2;
                }
                Content.RenderTransform = transform;

                // Shrink the pop up.
                Storyboard storyboard = new Storyboard();
                DoubleAnimation popupScaleAnimationX = new DoubleAnimation();
                popupScaleAnimationX.To = 0;
                // X shrinks over 0.2 seconds and Y over 0.15 seconds. The storyboard finishes with
                // its longest child, so Completed fires after 0.2 seconds.
                popupScaleAnimationX.Duration = TimeSpan.FromSeconds(0.2);
                storyboard.Children.Add(popupScaleAnimationX);
                Storyboard.SetTarget(popupScaleAnimationX, Content);
                Storyboard.SetTargetProperty(popupScaleAnimationX, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleX)"));

                DoubleAnimation popupScaleAnimationY = new DoubleAnimation();
                popupScaleAnimationY.To = 0;
                popupScaleAnimationY.Duration = TimeSpan.FromSeconds(0.15);
                storyboard.Children.Add(popupScaleAnimationY);
                Storyboard.SetTarget(popupScaleAnimationY, Content);
                Storyboard.SetTargetProperty(popupScaleAnimationY, new PropertyPath("(UIElement.RenderTransform).(ScaleTransform.ScaleY)"));



                // Hide the pop up when we are done.
                storyboard.Completed += (sender, e) =>
                {
                    // Fade out the mask once the pop up has shrunk.
                    DoubleAnimation rectAnimation = new DoubleAnimation();
                    // From is fixed at 0.5, the opacity Show leaves the mask at.
                    rectAnimation.From = 0.5;
                    rectAnimation.To = 0;
                    rectAnimation.Duration = TimeSpan.FromSeconds(0.2);

                    Storyboard rectStoryboard = new Storyboard();
                    rectStoryboard.Children.Add(rectAnimation);

                    Storyboard.SetTarget(rectAnimation, maskRectangle);
                    Storyboard.SetTargetProperty(rectAnimation, new PropertyPath("(Opacity)"));

                    rectStoryboard.Completed += (s1, e1) =>
                    {
                        // Removing both elements here is what lets a later Show pass its mask
                        // check. A Show called before this point has no effect.
                        rootGrid.Children.Remove(maskRectangle);
                        rootGrid.Children.Remove(Content);

                    };

                    rectStoryboard.Begin();
                };
                storyboard.Begin();
            }
            isOpen = false;
        }


        /// <summary>
        /// Récupérer le contenu racine de Parent dans le ContentControl, si isAllModalWindow=true, c'est le plus haut mais pas parent de la partie à afficher
        /// </summary>
        /// <returns></returns>
        private Grid GetRootGrid()
        {
            // Without IsAllModalWindow, Parent itself has to be a Grid, otherwise the result is
            // null.
            FrameworkElement element = this.Parent;

            if (this.IsAllModalWindow)
            {
                // Walks up to the topmost element. The walk stops at the first Parent that is not
                // a FrameworkElement.
                while (element != null && element.Parent != null)
                {
                    FrameworkElement el = element;
                    if (el.Parent is FrameworkElement)
                    {
                        element = (FrameworkElement)el.Parent;
                    }
                    else break;
                }
                // The top must be a ContentControl whose Content is a Grid. Otherwise the result
                // is null.
                ContentControl contentControl = element as ContentControl;
                return contentControl != null ? (contentControl.Content as Grid) : null;
            }
            else
            {
                return (element as Grid);
            }


        }

        /// <summary>
        /// Routes a Click event to Close. The constructor's placeholder button uses its own lambda
        /// instead.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


    }
}
