<%@ WebService Language="C#" Class="SelraLin.SelraLin" %>
