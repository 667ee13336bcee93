namespace KeyWatcherPlugin.KWAdminSys {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MW_KWSAdminSysDatabaseClient : System.ServiceModel.ClientBase<IMW_KWSAdminSysDatabase>, IMW_KWSAdminSysDatabase {
        
        public MW_KWSAdminSysDatabaseClient() {
        }
        
        public MW_KWSAdminSysDatabaseClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MW_KWSAdminSysDatabaseClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MW_KWSAdminSysDatabaseClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MW_KWSAdminSysDatabaseClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool InitiateConnection(string token) {
            return base.Channel.InitiateConnection(token);
        }
        
        public void TerminateConnection(string token) {
            base.Channel.TerminateConnection(token);
        }
        
        public void KeepAlive() {
            base.Channel.KeepAlive();
        }
        
        public MW_Error GetLastError() {
            return base.Channel.GetLastError();
        }
        
        public int GetNextUserID() {
            return base.Channel.GetNextUserID();
        }
        
        public MW_TopSignature[] GetTopSignatures(int iCollectionType) {
            return base.Channel.GetTopSignatures(iCollectionType);
        }
        
        public bool StartGetList(int iSiteID, int iCollectionType, int iID) {
            return base.Channel.StartGetList(iSiteID, iCollectionType, iID);
        }
        
        public int ContinueGetList(int iCount, ref MW_DataContractCommon[] list) {
            return base.Channel.ContinueGetList(iCount, ref list);
        }
        
        public bool StopGetList() {
            return base.Channel.StopGetList();
        }
        
        public object Find(int iSiteID, int iCollectionType, ref object iFindInfo) {
            return base.Channel.Find(iSiteID, iCollectionType, ref iFindInfo);
        }
        
        public int ContinueFind(int iCount, ref object[] list) {
            return base.Channel.ContinueFind(iCount, ref list);
        }
        
        public bool StopFind() {
            return base.Channel.StopFind();
        }
        
        public bool Add(int iSiteID, int iCollectionType, ref MW_DataContractCommon record) {
            return base.Channel.Add(iSiteID, iCollectionType, ref record);
        }
        
        public bool Update(int iSiteID, int iCollectionType, ref MW_DataContractCommon record) {
            return base.Channel.Update(iSiteID, iCollectionType, ref record);
        }
        
        public bool Delete(int iSiteID, int iCollectionType, int objID) {
            return base.Channel.Delete(iSiteID, iCollectionType, objID);
        }
        
        public bool AssignKeyWatcherToSite(int siteID, ref MW_KeyWatcher kw) {
            return base.Channel.AssignKeyWatcherToSite(siteID, ref kw);
        }
        
        public bool UnassignKeyWatcherFromSite(int siteID, ref MW_KeyWatcher kw) {
            return base.Channel.UnassignKeyWatcherFromSite(siteID, ref kw);
        }
        
        public int StartOperation(int iOperationID, ref MW_Operation iOperationObj) {
            return base.Channel.StartOperation(iOperationID, ref iOperationObj);
        }
        
        public int ContinueOperation(int iOperationID, ref object iOperationData) {
            return base.Channel.ContinueOperation(iOperationID, ref iOperationData);
        }
        
        public int StopOperation(int iOperationID) {
            return base.Channel.StopOperation(iOperationID);
        }
    }
}
