using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "https://geoservices.tamu.edu/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WebServiceGeocodeQueryResultSet {

        private double versionField;

        private string transactionIdField;

        private QueryStatusCodes queryStatusCodesField;

        private WebServiceGeocodeQueryResult[] webServiceGeocodeQueryResultsField;

        private string queryStatusCodeNameField;

        private int queryStatusCodeValueField;

        private string timeTakenField;

        private bool exceptionOccurredField;

        private string errorMessageField;

        private bool iIsPreParsedField;

        private string iNonParsedStreetAddressField;

        private string iNumberField;

        private string iNumberFractionalField;

        private string iPreDirectionalField;

        private string iPreTypeField;

        private string iPreQualifierField;

        private string iPreArticleField;

        private string iNameField;

        private string iSuffixField;

        private string iPostArticleField;

        private string iPostQualifierField;

        private string iPostDirectionalField;

        private string iSuiteTypeField;

        private string iSuiteNumberField;

        private string iCityField;

        private string iConsolidatedCityField;

        private string iMinorCivilDivisionField;

        private string iCountySubRegionField;

        private string iCountyField;

        private string iStateField;

        private string iZipField;

        private string iZipPlus1Field;

        private string iZipPlus2Field;

        private string iZipPlus3Field;

        private string iZipPlus4Field;

        private string iZipPlus5Field;

        private string iPostOfficeBoxTypeField;

        private string iPostOfficeBoxNumberField;

        private FeatureMatchingResultType featureMatchingResultTypeField;

        private int featureMatchingResultCountField;

        /// <remarks/>
        public double Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        /// <remarks/>
        public string TransactionId {
            get {
                return this.transactionIdField;
            }
            set {
                this.transactionIdField = value;
            }
        }

        /// <remarks/>
        public QueryStatusCodes QueryStatusCodes {
            get {
                return this.queryStatusCodesField;
            }
            set {
                this.queryStatusCodesField = value;
            }
        }

        /// <remarks/>
        public WebServiceGeocodeQueryResult[] WebServiceGeocodeQueryResults {
            get {
                return this.webServiceGeocodeQueryResultsField;
            }
            set {
                this.webServiceGeocodeQueryResultsField = value;
            }
        }

        /// <remarks/>
        public string QueryStatusCodeName {
            get {
                return this.queryStatusCodeNameField;
            }
            set {
                this.queryStatusCodeNameField = value;
            }
        }

        /// <remarks/>
        public int QueryStatusCodeValue {
            get {
                return this.queryStatusCodeValueField;
            }
            set {
                this.queryStatusCodeValueField = value;
            }
        }

        /// <remarks/>
        public string TimeTaken {
            get {
                return this.timeTakenField;
            }
            set {
                this.timeTakenField = value;
            }
        }

        /// <remarks/>
        public bool ExceptionOccurred {
            get {
                return this.exceptionOccurredField;
            }
            set {
                this.exceptionOccurredField = value;
            }
        }

        /// <remarks/>
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }

        /// <remarks/>
        public bool IIsPreParsed {
            get {
                return this.iIsPreParsedField;
            }
            set {
                this.iIsPreParsedField = value;
            }
        }

        /// <remarks/>
        public string INonParsedStreetAddress {
            get {
                return this.iNonParsedStreetAddressField;
            }
            set {
                this.iNonParsedStreetAddressField = value;
            }
        }

        /// <remarks/>
        public string INumber {
            get {
                return this.iNumberField;
            }
            set {
                this.iNumberField = value;
            }
        }

        /// <remarks/>
        public string INumberFractional {
            get {
                return this.iNumberFractionalField;
            }
            set {
                this.iNumberFractionalField = value;
            }
        }

        /// <remarks/>
        public string IPreDirectional {
            get {
                return this.iPreDirectionalField;
            }
            set {
                this.iPreDirectionalField = value;
            }
        }

        /// <remarks/>
        public string IPreType {
            get {
                return this.iPreTypeField;
            }
            set {
                this.iPreTypeField = value;
            }
        }

        /// <remarks/>
        public string IPreQualifier {
            get {
                return this.iPreQualifierField;
            }
            set {
                this.iPreQualifierField = value;
            }
        }

        /// <remarks/>
        public string IPreArticle {
            get {
                return this.iPreArticleField;
            }
            set {
                this.iPreArticleField = value;
            }
        }

        /// <remarks/>
        public string IName {
            get {
                return this.iNameField;
            }
            set {
                this.iNameField = value;
            }
        }

        /// <remarks/>
        public string ISuffix {
            get {
                return this.iSuffixField;
            }
            set {
                this.iSuffixField = value;
            }
        }

        /// <remarks/>
        public string IPostArticle {
            get {
                return this.iPostArticleField;
            }
            set {
                this.iPostArticleField = value;
            }
        }

        /// <remarks/>
        public string IPostQualifier {
            get {
                return this.iPostQualifierField;
            }
            set {
                this.iPostQualifierField = value;
            }
        }

        /// <remarks/>
        public string IPostDirectional {
            get {
                return this.iPostDirectionalField;
            }
            set {
                this.iPostDirectionalField = value;
            }
        }

        /// <remarks/>
        public string ISuiteType {
            get {
                return this.iSuiteTypeField;
            }
            set {
                this.iSuiteTypeField = value;
            }
        }

        /// <remarks/>
        public string ISuiteNumber {
            get {
                return this.iSuiteNumberField;
            }
            set {
                this.iSuiteNumberField = value;
            }
        }

        /// <remarks/>
        public string ICity {
            get {
                return this.iCityField;
            }
            set {
                this.iCityField = value;
            }
        }

        /// <remarks/>
        public string IConsolidatedCity {
            get {
                return this.iConsolidatedCityField;
            }
            set {
                this.iConsolidatedCityField = value;
            }
        }

        /// <remarks/>
        public string IMinorCivilDivision {
            get {
                return this.iMinorCivilDivisionField;
            }
            set {
                this.iMinorCivilDivisionField = value;
            }
        }

        /// <remarks/>
        public string ICountySubRegion {
            get {
                return this.iCountySubRegionField;
            }
            set {
                this.iCountySubRegionField = value;
            }
        }

        /// <remarks/>
        public string ICounty {
            get {
                return this.iCountyField;
            }
            set {
                this.iCountyField = value;
            }
        }

        /// <remarks/>
        public string IState {
            get {
                return this.iStateField;
            }
            set {
                this.iStateField = value;
            }
        }

        /// <remarks/>
        public string IZip {
            get {
                return this.iZipField;
            }
            set {
                this.iZipField = value;
            }
        }

        /// <remarks/>
        public string IZipPlus1 {
            get {
                return this.iZipPlus1Field;
            }
            set {
                this.iZipPlus1Field = value;
            }
        }

        /// <remarks/>
        public string IZipPlus2 {
            get {
                return this.iZipPlus2Field;
            }
            set {
                this.iZipPlus2Field = value;
            }
        }

        /// <remarks/>
        public string IZipPlus3 {
            get {
                return this.iZipPlus3Field;
            }
            set {
                this.iZipPlus3Field = value;
            }
        }

        /// <remarks/>
        public string IZipPlus4 {
            get {
                return this.iZipPlus4Field;
            }
            set {
                this.iZipPlus4Field = value;
            }
        }

        /// <remarks/>
        public string IZipPlus5 {
            get {
                return this.iZipPlus5Field;
            }
            set {
                this.iZipPlus5Field = value;
            }
        }

        /// <remarks/>
        public string IPostOfficeBoxType {
            get {
                return this.iPostOfficeBoxTypeField;
            }
            set {
                this.iPostOfficeBoxTypeField = value;
            }
        }

        /// <remarks/>
        public string IPostOfficeBoxNumber {
            get {
                return this.iPostOfficeBoxNumberField;
            }
            set {
                this.iPostOfficeBoxNumberField = value;
            }
        }

        /// <remarks/>
        public FeatureMatchingResultType FeatureMatchingResultType {
            get {
                return this.featureMatchingResultTypeField;
            }
            set {
                this.featureMatchingResultTypeField = value;
            }
        }

        /// <remarks/>
        public int FeatureMatchingResultCount {
            get {
                return this.featureMatchingResultCountField;
            }
            set {
                this.featureMatchingResultCountField = value;
            }
        }
    }
}
