#pragma warning disable 1591

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using VALREREL.ZenneLor.Common.Census;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="GeocoderService_V04_01Soap", Namespace="https://geoservices.tamu.edu/")]
    public class GeocoderService_V04_01 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GeocodeAddressParsedOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeocodeAddressParsedAdvancedOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeocodeAddressNonParsedOperationCompleted;
        
        private System.Threading.SendOrPostCallback GeocodeAddressNonParsedAdvancedOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public GeocoderService_V04_01() {
            this.Url = global::VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Properties.Settings.Default.VALREREL_ZenneLor_Applications_Geocoding_BatchGeocoder_VALRERELWebGISWebServices_GeocoderService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GeocodeAddressParsedCompletedEventHandler GeocodeAddressParsedCompleted;
        
        /// <remarks/>
        public event GeocodeAddressParsedAdvancedCompletedEventHandler GeocodeAddressParsedAdvancedCompleted;
        
        /// <remarks/>
        public event GeocodeAddressNonParsedCompletedEventHandler GeocodeAddressNonParsedCompleted;
        
        /// <remarks/>
        public event GeocodeAddressNonParsedAdvancedCompletedEventHandler GeocodeAddressNonParsedAdvancedCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://geoservices.tamu.edu/GeocodeAddressParsed", RequestNamespace="https://geoservices.tamu.edu/", ResponseNamespace="https://geoservices.tamu.edu/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WebServiceGeocodeQueryResultSet GeocodeAddressParsed(string number, string numberFractional, string preDirectional, string preQualifier, string preType, string preArticle, string name, string suffix, string postArticle, string postQualifier, string postDirectional, string suiteType, string suiteNumber, string city, string state, string zip, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            object[] results = this.Invoke("GeocodeAddressParsed", new object[] {
                        number,
                        numberFractional,
                        preDirectional,
                        preQualifier,
                        preType,
                        preArticle,
                        name,
                        suffix,
                        postArticle,
                        postQualifier,
                        postDirectional,
                        suiteType,
                        suiteNumber,
                        city,
                        state,
                        zip,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails});
            return ((WebServiceGeocodeQueryResultSet)(results[0]));
        }
        
        /// <remarks/>
        public void GeocodeAddressParsedAsync(string number, string numberFractional, string preDirectional, string preQualifier, string preType, string preArticle, string name, string suffix, string postArticle, string postQualifier, string postDirectional, string suiteType, string suiteNumber, string city, string state, string zip, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            this.GeocodeAddressParsedAsync(number, numberFractional, preDirectional, preQualifier, preType, preArticle, name, suffix, postArticle, postQualifier, postDirectional, suiteType, suiteNumber, city, state, zip, apiKey, version, shouldCalculateCensus, censusYear, shouldReturnReferenceGeometry, shouldNotStoreTransactionDetails, null);
        }
        
        /// <remarks/>
        public void GeocodeAddressParsedAsync(string number, string numberFractional, string preDirectional, string preQualifier, string preType, string preArticle, string name, string suffix, string postArticle, string postQualifier, string postDirectional, string suiteType, string suiteNumber, string city, string state, string zip, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails, object userState) {
            if ((this.GeocodeAddressParsedOperationCompleted == null)) {
                this.GeocodeAddressParsedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeocodeAddressParsedOperationCompleted);
            }
            this.InvokeAsync("GeocodeAddressParsed", new object[] {
                        number,
                        numberFractional,
                        preDirectional,
                        preQualifier,
                        preType,
                        preArticle,
                        name,
                        suffix,
                        postArticle,
                        postQualifier,
                        postDirectional,
                        suiteType,
                        suiteNumber,
                        city,
                        state,
                        zip,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails}, this.GeocodeAddressParsedOperationCompleted, userState);
        }
        
        private void OnGeocodeAddressParsedOperationCompleted(object arg) {
            if ((this.GeocodeAddressParsedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GeocodeAddressParsedCompleted(this, new GeocodeAddressParsedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://geoservices.tamu.edu/GeocodeAddressParsedAdvanced", RequestNamespace="https://geoservices.tamu.edu/", ResponseNamespace="https://geoservices.tamu.edu/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WebServiceGeocodeQueryResultSet GeocodeAddressParsedAdvanced(string number, string numberFractional, string preDirectional, string preQualifier, string preType, string preArticle, string name, string suffix, string postArticle, string postQualifier, string postDirectional, string suiteType, string suiteNumber, string city, string state, string zip, bool shouldUseRelaxation, bool shouldUseSubstring, bool shouldUseSoundex, bool shouldUseUncertaintyHierarchy, string relaxableAttributes, string soundexAttributes, string referenceSources, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            object[] results = this.Invoke("GeocodeAddressParsedAdvanced", new object[] {
                        number,
                        numberFractional,
                        preDirectional,
                        preQualifier,
                        preType,
                        preArticle,
                        name,
                        suffix,
                        postArticle,
                        postQualifier,
                        postDirectional,
                        suiteType,
                        suiteNumber,
                        city,
                        state,
                        zip,
                        shouldUseRelaxation,
                        shouldUseSubstring,
                        shouldUseSoundex,
                        shouldUseUncertaintyHierarchy,
                        relaxableAttributes,
                        soundexAttributes,
                        referenceSources,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails});
            return ((WebServiceGeocodeQueryResultSet)(results[0]));
        }
        
        /// <remarks/>
        public void GeocodeAddressParsedAdvancedAsync(string number, string numberFractional, string preDirectional, string preQualifier, string preType, string preArticle, string name, string suffix, string postArticle, string postQualifier, string postDirectional, string suiteType, string suiteNumber, string city, string state, string zip, bool shouldUseRelaxation, bool shouldUseSubstring, bool shouldUseSoundex, bool shouldUseUncertaintyHierarchy, string relaxableAttributes, string soundexAttributes, string referenceSources, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            this.GeocodeAddressParsedAdvancedAsync(number, numberFractional, preDirectional, preQualifier, preType, preArticle, name, suffix, postArticle, postQualifier, postDirectional, suiteType, suiteNumber, city, state, zip, shouldUseRelaxation, shouldUseSubstring, shouldUseSoundex, shouldUseUncertaintyHierarchy, relaxableAttributes, soundexAttributes, referenceSources, apiKey, version, shouldCalculateCensus, censusYear, shouldReturnReferenceGeometry, shouldNotStoreTransactionDetails, null);
        }
        
        /// <remarks/>
        public void GeocodeAddressParsedAdvancedAsync(string number, string numberFractional, string preDirectional, string preQualifier, string preType, string preArticle, string name, string suffix, string postArticle, string postQualifier, string postDirectional, string suiteType, string suiteNumber, string city, string state, string zip, bool shouldUseRelaxation, bool shouldUseSubstring, bool shouldUseSoundex, bool shouldUseUncertaintyHierarchy, string relaxableAttributes, string soundexAttributes, string referenceSources, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails, object userState) {
            if ((this.GeocodeAddressParsedAdvancedOperationCompleted == null)) {
                this.GeocodeAddressParsedAdvancedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeocodeAddressParsedAdvancedOperationCompleted);
            }
            this.InvokeAsync("GeocodeAddressParsedAdvanced", new object[] {
                        number,
                        numberFractional,
                        preDirectional,
                        preQualifier,
                        preType,
                        preArticle,
                        name,
                        suffix,
                        postArticle,
                        postQualifier,
                        postDirectional,
                        suiteType,
                        suiteNumber,
                        city,
                        state,
                        zip,
                        shouldUseRelaxation,
                        shouldUseSubstring,
                        shouldUseSoundex,
                        shouldUseUncertaintyHierarchy,
                        relaxableAttributes,
                        soundexAttributes,
                        referenceSources,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails}, this.GeocodeAddressParsedAdvancedOperationCompleted, userState);
        }
        
        private void OnGeocodeAddressParsedAdvancedOperationCompleted(object arg) {
            if ((this.GeocodeAddressParsedAdvancedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GeocodeAddressParsedAdvancedCompleted(this, new GeocodeAddressParsedAdvancedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://geoservices.tamu.edu/GeocodeAddressNonParsed", RequestNamespace="https://geoservices.tamu.edu/", ResponseNamespace="https://geoservices.tamu.edu/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WebServiceGeocodeQueryResultSet GeocodeAddressNonParsed(string streetAddress, string city, string state, string zip, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            object[] results = this.Invoke("GeocodeAddressNonParsed", new object[] {
                        streetAddress,
                        city,
                        state,
                        zip,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails});
            return ((WebServiceGeocodeQueryResultSet)(results[0]));
        }
        
        /// <remarks/>
        public void GeocodeAddressNonParsedAsync(string streetAddress, string city, string state, string zip, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            this.GeocodeAddressNonParsedAsync(streetAddress, city, state, zip, apiKey, version, shouldCalculateCensus, censusYear, shouldReturnReferenceGeometry, shouldNotStoreTransactionDetails, null);
        }
        
        /// <remarks/>
        public void GeocodeAddressNonParsedAsync(string streetAddress, string city, string state, string zip, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails, object userState) {
            if ((this.GeocodeAddressNonParsedOperationCompleted == null)) {
                this.GeocodeAddressNonParsedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeocodeAddressNonParsedOperationCompleted);
            }
            this.InvokeAsync("GeocodeAddressNonParsed", new object[] {
                        streetAddress,
                        city,
                        state,
                        zip,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails}, this.GeocodeAddressNonParsedOperationCompleted, userState);
        }
        
        private void OnGeocodeAddressNonParsedOperationCompleted(object arg) {
            if ((this.GeocodeAddressNonParsedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GeocodeAddressNonParsedCompleted(this, new GeocodeAddressNonParsedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://geoservices.tamu.edu/GeocodeAddressNonParsedAdvanced", RequestNamespace="https://geoservices.tamu.edu/", ResponseNamespace="https://geoservices.tamu.edu/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WebServiceGeocodeQueryResultSet GeocodeAddressNonParsedAdvanced(string streetAddress, string city, string state, string zip, string country, bool shouldUseRelaxation, bool shouldUseSubstring, bool shouldUseSoundex, bool shouldUseUncertaintyHierarchy, string relaxableAttributes, string soundexAttributes, string referenceSources, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            object[] results = this.Invoke("GeocodeAddressNonParsedAdvanced", new object[] {
                        streetAddress,
                        city,
                        state,
                        zip,
                        country,
                        shouldUseRelaxation,
                        shouldUseSubstring,
                        shouldUseSoundex,
                        shouldUseUncertaintyHierarchy,
                        relaxableAttributes,
                        soundexAttributes,
                        referenceSources,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails});
            return ((WebServiceGeocodeQueryResultSet)(results[0]));
        }
        
        /// <remarks/>
        public void GeocodeAddressNonParsedAdvancedAsync(string streetAddress, string city, string state, string zip, string country, bool shouldUseRelaxation, bool shouldUseSubstring, bool shouldUseSoundex, bool shouldUseUncertaintyHierarchy, string relaxableAttributes, string soundexAttributes, string referenceSources, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails) {
            this.GeocodeAddressNonParsedAdvancedAsync(streetAddress, city, state, zip, country, shouldUseRelaxation, shouldUseSubstring, shouldUseSoundex, shouldUseUncertaintyHierarchy, relaxableAttributes, soundexAttributes, referenceSources, apiKey, version, shouldCalculateCensus, censusYear, shouldReturnReferenceGeometry, shouldNotStoreTransactionDetails, null);
        }
        
        /// <remarks/>
        public void GeocodeAddressNonParsedAdvancedAsync(string streetAddress, string city, string state, string zip, string country, bool shouldUseRelaxation, bool shouldUseSubstring, bool shouldUseSoundex, bool shouldUseUncertaintyHierarchy, string relaxableAttributes, string soundexAttributes, string referenceSources, string apiKey, double version, bool shouldCalculateCensus, CensusYear censusYear, bool shouldReturnReferenceGeometry, bool shouldNotStoreTransactionDetails, object userState) {
            if ((this.GeocodeAddressNonParsedAdvancedOperationCompleted == null)) {
                this.GeocodeAddressNonParsedAdvancedOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGeocodeAddressNonParsedAdvancedOperationCompleted);
            }
            this.InvokeAsync("GeocodeAddressNonParsedAdvanced", new object[] {
                        streetAddress,
                        city,
                        state,
                        zip,
                        country,
                        shouldUseRelaxation,
                        shouldUseSubstring,
                        shouldUseSoundex,
                        shouldUseUncertaintyHierarchy,
                        relaxableAttributes,
                        soundexAttributes,
                        referenceSources,
                        apiKey,
                        version,
                        shouldCalculateCensus,
                        censusYear,
                        shouldReturnReferenceGeometry,
                        shouldNotStoreTransactionDetails}, this.GeocodeAddressNonParsedAdvancedOperationCompleted, userState);
        }
        
        private void OnGeocodeAddressNonParsedAdvancedOperationCompleted(object arg) {
            if ((this.GeocodeAddressNonParsedAdvancedCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GeocodeAddressNonParsedAdvancedCompleted(this, new GeocodeAddressNonParsedAdvancedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
