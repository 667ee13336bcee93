namespace KeyWatcherPlugin.KWSession {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class MW_KWSSessionClient : System.ServiceModel.ClientBase<IMW_KWSSession>, IMW_KWSSession
    {
        public MW_KWSSessionClient()
        {
        }

        public MW_KWSSessionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public MW_KWSSessionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public MW_KWSSessionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public MW_KWSSessionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public bool InitiateConnection(string iToken)
        {
            return base.Channel.InitiateConnection(iToken);
        }

        public void TerminateConnection(string iToken)
        {
            base.Channel.TerminateConnection(iToken);
        }

        public bool Login(string iUserName, string iUserPassword)
        {
            return base.Channel.Login(iUserName, iUserPassword);
        }

        public void Logout()
        {
            base.Channel.Logout();
        }

        public KeyWatcherPlugin.KWSession.MW_SystemUser GetMyInfo()
        {
            return base.Channel.GetMyInfo();
        }

        public void KeepAlive()
        {
            base.Channel.KeepAlive();
        }

        public string GetToken()
        {
            return base.Channel.GetToken();
        }
        
        public KeyWatcherPlugin.KWSession.MW_InterfaceVersion GetServerVersion()
        {
            return base.Channel.GetServerVersion();
        }

        public KeyWatcherPlugin.KWSession.MW_SystemStatus GetSystemStatus(int iObjNo) {
            return base.Channel.GetSystemStatus(iObjNo);
        }

        public KeyWatcherPlugin.KWSession.MW_InterfaceVersion[] GetInterfaceVersions()
        {
            return base.Channel.GetInterfaceVersions();
        }

        public KeyWatcherPlugin.KWSession.MW_SystemCollectionLimits SystemCollectionLimits()
        {
            return base.Channel.SystemCollectionLimits();
        }

        public KeyWatcherPlugin.KWSession.MW_Error GetLastError() {
            return base.Channel.GetLastError();
        }
        
        public object Find(int iSiteID, int iCollectionType, ref object iFindInfo)
        {
            return base.Channel.Find(iSiteID, iCollectionType, ref iFindInfo);
        }

        public int ContinueFind(int iCount, ref object[] iList)
        {
            return base.Channel.ContinueFind(iCount, ref iList);
        }

        public bool StopFind() {
            return base.Channel.StopFind();
        }
        
        public bool StartGetList(int iSiteID, int iCollectionType, ref object iListInfo)
        {
            return base.Channel.StartGetList(iSiteID, iCollectionType, ref iListInfo);
        }

        public int ContinueGetList(int iCount, ref KeyWatcherPlugin.KWSession.MW_DataContractCommon[] iList) {
            return base.Channel.ContinueGetList(iCount, ref iList);
        }

        public bool StopGetList() {
            return base.Channel.StopGetList();
        }

        public bool Add(int iSiteID, int iCollectionType, ref KeyWatcherPlugin.KWSession.MW_DataContractCommon iRecord)
        {
            return base.Channel.Add(iSiteID, iCollectionType, ref iRecord);
        }

        public bool Update(int iSiteID, int iCollectionType, ref KeyWatcherPlugin.KWSession.MW_DataContractCommon iRecord)
        {
            return base.Channel.Update(iSiteID, iCollectionType, ref iRecord);
        }

        public bool Delete(int iSiteID, int iCollectionType, int iObjID)
        {
            return base.Channel.Delete(iSiteID, iCollectionType, iObjID);
        }
    }
}
