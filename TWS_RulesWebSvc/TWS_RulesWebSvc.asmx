<%@ WebService Language="C#" Class="TWS_RulesWebSvc.TWS_RulesWebSvc, TWS_RulesWebSvc" %>
