namespace SelvoRix.MultiSpeak {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GIS_ServerSoap", Namespace="http://www.multispeak.org/Version_3.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractGeometryType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(electricMeter[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(mspObject))]
    public partial class MultiSpeakGISv3 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private MultiSpeakMsgHeader multiSpeakMsgHeaderValueField;
        
        private System.Threading.SendOrPostCallback PingURLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMethodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDomainNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDomainMembersOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestRegistrationIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterForServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnregisterForServiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetRegistrationInfoByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublishMethodsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFeatureTypesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedFeaturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFeaturesByBoundsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFeaturesByTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFeaturesByTypeAndBoundsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFeatureByTypeAndObjectIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllBackgroundGraphicsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedBackgroundGraphicsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllSpatialFeatureGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedSpatialFeatureGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBackgroundGraphicsByBoundsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSpatialFeatureGroupsByBoundsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSpatialFeatureGroupByObjectIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSubstationNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetElectricalEquipmentOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDownlineConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUplineConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChildConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParentConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDownlineCircuitElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUplineCircuitElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetChildCircuitElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParentCircuitElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllCircuitElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedCircuitElementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDownlineMeterConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUplineMeterConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSiblingMeterConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeviceTreeConnectivityOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMeterConnectivityBySubstationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPolesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedPolesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPoleByPoleNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllServiceLocationNetworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedServiceLocationNetworkOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServiceLocationNetworkByServLocOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServiceLocationNetworkByAccountNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllTransformerBanksOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetModifiedTransformerBanksOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTransformerBankByBankIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTransformerBankByUnitIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyGISFeatureDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyGISDataForTransformerBankOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyGISDataForServiceLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback ModifyGISDataForPoleOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadManagementDeviceChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback WorkOrderChangedNotificationToGISOperationCompleted;
        
        private System.Threading.SendOrPostCallback MaterialManagementAssemblyNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CustomerChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback ServiceLocationChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback MeterChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TransformerBankChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback PoleChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback UsageChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CircuitElementChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback AVLChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CDDeviceAddNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CDDeviceChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CDDeviceExchangeNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CDDeviceRemoveNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback CDDeviceRetireNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LMDeviceAddNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LMDeviceChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LMDeviceExchangeNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LMDeviceRemoveNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback LMDeviceRetireNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback StreetLightChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback SecurityLightChangedNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback TrafficLightChangedNotificationOperationCompleted;
        
        public MultiSpeakGISv3() {
            this.Url = "http://www.multispeak.org/content/public/multispeak/30z/GIS_Server.asmx";
        }
        
        public MultiSpeakMsgHeader MultiSpeakMsgHeaderValue {
            get {
                return this.multiSpeakMsgHeaderValueField;
            }
            set {
                this.multiSpeakMsgHeaderValueField = value;
            }
        }
        
        public event PingURLCompletedEventHandler PingURLCompleted;
        
        public event GetMethodsCompletedEventHandler GetMethodsCompleted;
        
        public event GetDomainNamesCompletedEventHandler GetDomainNamesCompleted;
        
        public event GetDomainMembersCompletedEventHandler GetDomainMembersCompleted;
        
        public event RequestRegistrationIDCompletedEventHandler RequestRegistrationIDCompleted;
        
        public event RegisterForServiceCompletedEventHandler RegisterForServiceCompleted;
        
        public event UnregisterForServiceCompletedEventHandler UnregisterForServiceCompleted;
        
        public event GetRegistrationInfoByIDCompletedEventHandler GetRegistrationInfoByIDCompleted;
        
        public event GetPublishMethodsCompletedEventHandler GetPublishMethodsCompleted;
        
        public event GetFeatureTypesCompletedEventHandler GetFeatureTypesCompleted;
        
        public event GetModifiedFeaturesCompletedEventHandler GetModifiedFeaturesCompleted;
        
        public event GetFeaturesByBoundsCompletedEventHandler GetFeaturesByBoundsCompleted;
        
        public event GetFeaturesByTypeCompletedEventHandler GetFeaturesByTypeCompleted;
        
        public event GetFeaturesByTypeAndBoundsCompletedEventHandler GetFeaturesByTypeAndBoundsCompleted;
        
        public event GetFeatureByTypeAndObjectIDCompletedEventHandler GetFeatureByTypeAndObjectIDCompleted;
        
        public event AVLChangedNotificationCompletedEventHandler AVLChangedNotificationCompleted;
        public event CDDeviceAddNotificationCompletedEventHandler CDDeviceAddNotificationCompleted;
        public event CDDeviceChangedNotificationCompletedEventHandler CDDeviceChangedNotificationCompleted;
        public event CDDeviceExchangeNotificationCompletedEventHandler CDDeviceExchangeNotificationCompleted;
        public event CDDeviceRemoveNotificationCompletedEventHandler CDDeviceRemoveNotificationCompleted;
        public event CDDeviceRetireNotificationCompletedEventHandler CDDeviceRetireNotificationCompleted;
        public event CircuitElementChangedNotificationCompletedEventHandler CircuitElementChangedNotificationCompleted;
        public event LMDeviceAddNotificationCompletedEventHandler LMDeviceAddNotificationCompleted;
    }
}
