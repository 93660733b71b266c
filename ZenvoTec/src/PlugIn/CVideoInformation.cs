/*
 * Holds one video quality preset (bitrate, frame rate, width, height, format label) and supplies a
 * fixed table of presets. Callers get a new ObservableCollection on every call to
 * GetVideoInformations, so changes to one list do not reach another.
 */
using System;
using System.Collections.ObjectModel;

namespace PlugIn
{
	public class CVideoInformation
	{
		private string _bitrate;
		private double _fps;
		private double _width;
		private double _height;
		private string _format;
		
		public String Bitrate
		{
			get{return _bitrate; }
			set{ _bitrate = value; }
		}
		
		public Double Fps
		{
			get{ return _fps; }
			set{ _fps = value; }
		}
		
		public Double Width
		{
			get{ return _width; }
			set{ _width = value; }
		}
		
		public Double Height
		{
			get{ return _height; }
			set{ _height = value; }
		}
		
		public String Format
		{
			get{ return _format; }
			set{ _format = value; }
		}
		
		/// <summary>
		/// Builds nine presets in ascending bitrate order. At 512x288 only the frame rate rises
		/// (10, 20, 25, 30 fps for 64 to 512). From 768 up the frame rate stays at 30 and the
		/// resolution grows to 848x480, 1024x576, and then 1280x720 for the three "HD" entries.
		/// Bitrate is kept as a string, so callers can pass it straight to
		/// TWS_WebServicesSync.SetBitrate without conversion.
		/// </summary>
		public static ObservableCollection<CVideoInformation> GetVideoInformations()
		{
			ObservableCollection<CVideoInformation> list = new ObservableCollection<CVideoInformation>();
			// The initializers can set the private fields directly because they run inside the
			// class itself.
			list.Add(new CVideoInformation{ _bitrate = "64", _fps = 10, _width = 512, _height = 288, _format = "SD"});
			list.Add(new CVideoInformation{ _bitrate = "128", _fps = 20, _width = 512, _height = 288, _format = "SD"});
			list.Add(new CVideoInformation{ _bitrate = "256", _fps = 25, _width = 512, _height = 288, _format = "SD"});
			list.Add(new CVideoInformation{ _bitrate = "512", _fps = 30, _width = 512, _height = 288, _format = "SD"});
			list.Add(new CVideoInformation{ _bitrate = "768", _fps = 30, _width = 848, _height = 480, _format = "SD"});
			list.Add(new CVideoInformation{ _bitrate = "1024", _fps = 30, _width = 1024, _height = 576, _format = "SD"});
			list.Add(new CVideoInformation{ _bitrate = "2048", _fps = 30, _width = 1280, _height = 720, _format = "HD"});
			list.Add(new CVideoInformation{ _bitrate = "4096", _fps = 30, _width = 1280, _height = 720, _format = "HD"});
			list.Add(new CVideoInformation{ _bitrate = "8192", _fps = 30, _width = 1280, _height = 720, _format = "HD"});

			return list;
		}
	}
	
}
