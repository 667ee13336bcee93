namespace KeyWatcherPlugin.KWAdminSite {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MW_KWSAdminSiteDatabaseClient : System.ServiceModel.ClientBase<KeyWatcherPlugin.KWAdminSite.IMW_KWSAdminSiteDatabase>, KeyWatcherPlugin.KWAdminSite.IMW_KWSAdminSiteDatabase {
        
        public MW_KWSAdminSiteDatabaseClient() {
        }
        
        public MW_KWSAdminSiteDatabaseClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MW_KWSAdminSiteDatabaseClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MW_KWSAdminSiteDatabaseClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MW_KWSAdminSiteDatabaseClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool InitiateConnection(string iToken) {
            return base.Channel.InitiateConnection(iToken);
        }
        
        public void TerminateConnection(string iToken) {
            base.Channel.TerminateConnection(iToken);
        }
        
        public void KeepAlive() {
            base.Channel.KeepAlive();
        }
        
        public KeyWatcherPlugin.KWAdminSite.MW_Error GetLastError() {
            return base.Channel.GetLastError();
        }
        
        public KeyWatcherPlugin.KWAdminSite.MW_TopSignature[] GetTopSignatures(int iSiteID, int iCollectionType) {
            return base.Channel.GetTopSignatures(iSiteID, iCollectionType);
        }
        
        public bool CancelAlarm(ref int iSiteID, ref KeyWatcherPlugin.KWAdminSite.MW_Alarm iAlarm) {
            return base.Channel.CancelAlarm(ref iSiteID, ref iAlarm);
        }
        
        public bool StartGetList(int iSiteID, int iCollectionType, int iID) {
            return base.Channel.StartGetList(iSiteID, iCollectionType, iID);
        }
        
        public int ContinueGetList(int iCount, ref KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon[] iList) {
            return base.Channel.ContinueGetList(iCount, ref iList);
        }
        
        public bool StopGetList() {
            return base.Channel.StopGetList();
        }
        
        public object Find(int iSiteID, int iCollectionType, ref object iFindInfo) {
            return base.Channel.Find(iSiteID, iCollectionType, ref iFindInfo);
        }
        
        public int ContinueFind(int iCount, ref object[] iList) {
            return base.Channel.ContinueFind(iCount, ref iList);
        }
        
        public bool StopFind() {
            return base.Channel.StopFind();
        }
        
        public bool Add(int iSiteID, int iCollectionType, ref KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon iRecord) {
            return base.Channel.Add(iSiteID, iCollectionType, ref iRecord);
        }
        
        public bool Update(int iSiteID, int iCollectionType, ref KeyWatcherPlugin.KWAdminSite.MW_DataContractCommon iRecord) {
            return base.Channel.Update(iSiteID, iCollectionType, ref iRecord);
        }
        
        public bool Delete(int iSiteID, int iCollectionType, int iObjID) {
            return base.Channel.Delete(iSiteID, iCollectionType, iObjID);
        }
        
        public int RequestKeyWatcherSynch(int iSiteID, int[] iKeyWatcherIDs) {
            return base.Channel.RequestKeyWatcherSynch(iSiteID, iKeyWatcherIDs);
        }
    }
}
