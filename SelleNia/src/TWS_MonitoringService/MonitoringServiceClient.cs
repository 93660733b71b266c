namespace TWS_MonitoringService {
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MonitoringServiceClient : System.ServiceModel.ClientBase<TWS_MonitoringService.IMonitoringService>, TWS_MonitoringService.IMonitoringService {
        
        public MonitoringServiceClient() {
        }
        
        public MonitoringServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MonitoringServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MonitoringServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MonitoringServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Test() {
            return base.Channel.Test();
        }
        
        public System.Threading.Tasks.Task<string> TestAsync() {
            return base.Channel.TestAsync();
        }
        
        public TWS_Database.CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByDomain(string domainGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode) {
            return base.Channel.TWS_GetStatsPresenceHistoryByDomain(domainGuid, dateStart, dateEnd, periode);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CPresenceHistoryResult[]> TWS_GetStatsPresenceHistoryByDomainAsync(string domainGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode) {
            return base.Channel.TWS_GetStatsPresenceHistoryByDomainAsync(domainGuid, dateStart, dateEnd, periode);
        }
        
        public TWS_Database.CPresenceHistoryResult[] TWS_GetStatsPresenceHistoryByUser(string userGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode) {
            return base.Channel.TWS_GetStatsPresenceHistoryByUser(userGuid, dateStart, dateEnd, periode);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CPresenceHistoryResult[]> TWS_GetStatsPresenceHistoryByUserAsync(string userGuid, System.DateTime dateStart, System.DateTime dateEnd, TWS_Constants.EStatsPeriode periode) {
            return base.Channel.TWS_GetStatsPresenceHistoryByUserAsync(userGuid, dateStart, dateEnd, periode);
        }
        
        public TWS_Database.CPresenceRealTime TWS_GetStatsPresence(string domainGuid) {
            return base.Channel.TWS_GetStatsPresence(domainGuid);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CPresenceRealTime> TWS_GetStatsPresenceAsync(string domainGuid) {
            return base.Channel.TWS_GetStatsPresenceAsync(domainGuid);
        }
        
        public TWS_Database.CPresenceRealTimeUser TWS_GetStatsPresenceUser(string domainGuid, string userGuid) {
            return base.Channel.TWS_GetStatsPresenceUser(domainGuid, userGuid);
        }
        
        public System.Threading.Tasks.Task<TWS_Database.CPresenceRealTimeUser> TWS_GetStatsPresenceUserAsync(string domainGuid, string userGuid) {
            return base.Channel.TWS_GetStatsPresenceUserAsync(domainGuid, userGuid);
        }
    }
}
