using System;

namespace TWS_MonitoringService
{
    /// <summary>
    /// Client side of the IMonitoringService contract: the operations MonitoringServiceClient calls, each with its
    /// task-returning twin (same operation, same action).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "TWS_MonitoringService.IMonitoringService")]
    public interface IMonitoringService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/Test", ReplyAction = "http://tempuri.org/IMonitoringService/TestResponse")]
        string Test();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/Test", ReplyAction = "http://tempuri.org/IMonitoringService/TestResponse")]
        System.Threading.Tasks.Task<string> TestAsync();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByDomain", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByDomainResponse")]
        TWS_Database.CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByDomain(string domainGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByDomain", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByDomainResponse")]
        System.Threading.Tasks.Task<TWS_Database.CPresenceHistoryResult[]> TWS_GetStatsPresenceHistoryByDomainAsync(string domainGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByUser", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByUserResponse")]
        TWS_Database.CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByUser(string userGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByUser", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceHistoryByUserResponse")]
        System.Threading.Tasks.Task<TWS_Database.CPresenceHistoryResult[]> TWS_GetStatsPresenceHistoryByUserAsync(string userGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresence", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceResponse")]
        TWS_Database.CPresenceRealTime TWS_GetStatsPresence(string domainGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresence", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceResponse")]
        System.Threading.Tasks.Task<TWS_Database.CPresenceRealTime> TWS_GetStatsPresenceAsync(string domainGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceUser", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceUserResponse")]
        TWS_Database.CPresenceRealTimeUser TWS_GetStatsPresenceUser(string domainGuid, string userGuid);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceUser", ReplyAction = "http://tempuri.org/IMonitoringService/TWS_GetStatsPresenceUserResponse")]
        System.Threading.Tasks.Task<TWS_Database.CPresenceRealTimeUser> TWS_GetStatsPresenceUserAsync(string domainGuid, string userGuid);
    }
}
