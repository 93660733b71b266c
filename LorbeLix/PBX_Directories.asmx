<%@ WebService Language="C#" Class="Telvirex.TWS.Common.PBX_Directories, LorbeLix" %>
