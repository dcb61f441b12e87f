/*
 * Holds the settings for reaching an address-normalization service. The service can be remote,
 * reached through a SOAP or HTTP URL with an API key, or local, reached through a server path and
 * credentials. The constructors fill the local-server fields from their arguments and set the URLs
 * and key to empty strings. SetDefaults then turns on remote use through the SOAP client and
 * copies the two static default URLs in.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Configurations.ServerConfigurations
{
    [System.Serializable]
    public class ServerConfiguration
    {
        /// <summary>
        /// These statics are read when SetDefaults runs, so changing them only affects instances
        /// whose SetDefaults is called afterwards.
        /// </summary>
        public static string DeafultApiSoapUrl = "https://services.example/Services/AddressNormalization/WebService/DeterministicNormalizationService.asmx";
        public static string DeafultApiHttpUrl = "https://services.example/Services/AddressNormalization/WebService/DeterministicNormalizationService.asmx";

        public bool ShouldUseRemoteServer { get; set; }
        public bool ShouldUseSoapClient { get; set; }
        public string ApiSoapUrl { get; set; }
        public string ApiHttpUrl { get; set; }
        public string ApiKey { get; set; }
        public bool ShouldNotStoreTransactionDetails { get; set; }

        public string LocalServerPath { get; set; }
        public string LocalServerUserName { get; set; }
        public string LocalServerPassword { get; set; }
        
        public ServerConfiguration(string server, string userName, string password)
        {
            ApiSoapUrl = "";
            ApiHttpUrl = "";
            ApiKey = "";

            LocalServerPath = server;
            LocalServerUserName = userName;
            LocalServerPassword = password;
        }

        public ServerConfiguration() : this(null, null, null)
        {
        }

        /// <summary>
        /// ApiKey, ShouldNotStoreTransactionDetails and the local-server fields are left as they
        /// were, so ApiKey stays empty unless it is set separately.
        /// </summary>
        public void SetDefaults()
        {
            ShouldUseRemoteServer = true;
            ShouldUseSoapClient = true;
            ApiSoapUrl = DeafultApiSoapUrl;
            ApiHttpUrl = DeafultApiHttpUrl;
        }
    }
}
