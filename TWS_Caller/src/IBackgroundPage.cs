using System;
using System.Windows;
using System.Windows.Controls;

namespace TWS_Caller
{
    /// <summary>
    /// Describes how the login screen is branded and laid out: the texts to show, the margin,
    /// alignment and width of the login panel, and display switches. DisplayCloseButton is the only
    /// member with a setter, so it alone can be changed through this interface.
    /// </summary>
    public interface IBackgroundPage
    {
        /// <summary>
        /// URL of the page
        /// </summary>
        string UrlContent { get; }
        
        /// <summary>
        /// Url of the WebBrowser control
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Marge of the LoginInformation
        /// </summary>
        Thickness LoginMargin { get; }

        /// <summary>
        /// HorizontalAlignment of the LoginInformation 
        /// </summary>
        HorizontalAlignment LoginHorizontalAlignment { get; }

        /// <summary>
        /// Width of the LoginInformation
        /// </summary>
        double LoginWidth { get; }

        /// <summary>
        /// True if the button Close have to be displayed
        /// </summary>
        bool DisplayCloseButton{ get; set; }

        /// <summary>
        /// Version String to Display
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Application Name to Display
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// CompanyName to Display
        /// </summary>
        string CompanyName { get; }

        /// <summary>
        /// Instead of displaying the "Loading..." arrow, display "Loading application..."
        /// </summary>
        bool DisplayByCompany { get; }

        /// <summary>
        /// Instead of displaying the image, Display the Url into an iframe
        /// </summary>
        bool DisplayUrl { get; }
    }
}
