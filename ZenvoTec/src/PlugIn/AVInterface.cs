/*
 * Defines serializable descriptions of audio and video interfaces (id, name, default flag, type)
 * and several plugin command responses built on ModuleCommandResp. The interface responses set
 * their Module to "SIP" in their constructors. AVInterface's Name setter marks the default
 * interface, so the order in which properties are filled matters.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using TWS_Constants;
using TWS_Logger;
using ZenvoTec.ViewModels;

namespace PlugIn
{
  public class AVInterface
  {
  	private string _name = null;
  	
  	[DataMember]
    public int Id{ get; set; }
    
    [DataMember]
    public string Name
    {
    	get{ return _name;}
    	// The "* " prefix depends on Default at the moment Name is assigned. For example, Default
    	// true then Name "Mic" stores "* Mic", but setting Default after Name leaves the stored
    	// name unprefixed.
    	set
    	{
    		if(Default)
    		{
    			_name = "* " + value;
    		}
    		else
    		{
    			_name = value;
    		}
    	}
    }

    [DataMember]
    public bool Default{ get; set; }

    [DataMember]
    public int Type{ get; set; }
    
    /// <summary>
    /// Returns the stored name, including any "* " prefix, so a list that shows items by ToString
    /// marks the default interface.
    /// </summary>
    public override string ToString()
    {
    	return Name;
    }
  }

  public class AudioInterface : AVInterface    {

  }

  public class VideoInterface : AVInterface    {

  }

  public class GetAvInterfaceResp : ModuleCommandResp    {

    [DataMember(Order = 6)]
    public AVInterface iface;

    public GetAvInterfaceResp(): base()
    {
      this.Module = "SIP";
    }
  }

  public class GetAudioAndVideoInterfaceResp : ModuleCommandResp    {
    /// <summary>
    /// Neither collection is created by the constructor, so both stay null until they are assigned.
    /// </summary>
    public ObservableCollection<AudioInterface> AudioInterfaces;
    public ObservableCollection<VideoInterface> VideoInterfaces;

    public GetAudioAndVideoInterfaceResp(): base()
    {
      this.Module = "SIP";
    }
  }
  
  public class GetCcoCountResp : ModuleCommandResp    {

    [DataMember(Order = 6)]
    public int CcoCount;
  }
  
    public class GetLastDialedNumberResp : ModuleCommandResp    {

    [DataMember(Order = 6)]
    public string LastDialedNumber;
  }
}
