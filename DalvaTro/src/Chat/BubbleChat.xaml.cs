/*
 * Chat bubble control that takes its template from the application resource
 * "BubbleControlTemplate". When loaded, it switches to a left or right visual state based on the
 * CRoomMessage found in its DataContext. The bubble brush is a dependency property whose default
 * is white.
 */
using ZenvoTec.ViewModels.Conversations;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace DalvaTro.Chat
{
	public class CBubbleChat:ContentControl
	{
		public Brush BubbleColor
		{
			get{
				return (Brush)GetValue(BubbleColorProperty);
			}
			set{
				SetValue(BubbleColorProperty,value);
			}
		}
		
		public static readonly DependencyProperty BubbleColorProperty= DependencyProperty.Register("BubbleColor",typeof(Brush),typeof(CBubbleChat),new PropertyMetadata(new SolidColorBrush(Colors.White )));
		
		CRoomMessage _currentMessage;
		public CRoomMessage CurrentMessage
		{
				get
				{return _currentMessage;}
		}

		public CBubbleChat()
		{
			Template=(ControlTemplate)Application.Current.Resources["BubbleControlTemplate"];
			this.Loaded+=(object sender,RoutedEventArgs e)=>{
						// The message is read only when the control loads. If the DataContext is
						// not a CRoomMessage, CurrentMessage stays null and no visual state is
						// applied.
						_currentMessage=this.DataContext as CRoomMessage;
						if(CurrentMessage==null)
						{
							return;
						}
						// Only LEFT selects LeftState; every other orientation falls through to
						// RightState.
						if(CurrentMessage.Orientation==CRoomMessage.EOrientation.LEFT)
						{
							VisualStateManager.GoToState(this,"LeftState",true);
						}
						else
						{
							VisualStateManager.GoToState(this,"RightState",true);
						}
			};
		}
	}
}
