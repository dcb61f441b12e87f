namespace VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices {
  [System.Diagnostics.DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategory("code")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  public class GeocodeAddressParsedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GeocodeAddressParsedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }
    
    public WebServiceGeocodeQueryResultSet Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((WebServiceGeocodeQueryResultSet)(this.results[0]));
      }
    }
  }
  
  [System.Diagnostics.DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategory("code")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  public class GeocodeAddressParsedAdvancedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GeocodeAddressParsedAdvancedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }
    
    public WebServiceGeocodeQueryResultSet Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((WebServiceGeocodeQueryResultSet)(this.results[0]));
      }
    }
  }
  
  [System.Diagnostics.DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategory("code")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  public class GeocodeAddressNonParsedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GeocodeAddressNonParsedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }
    
    public WebServiceGeocodeQueryResultSet Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((WebServiceGeocodeQueryResultSet)(this.results[0]));
      }
    }
  }
  
  [System.Diagnostics.DebuggerStepThrough()]
  [System.ComponentModel.DesignerCategory("code")]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  public class GeocodeAddressNonParsedAdvancedCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
    private object[] results;
    
    internal GeocodeAddressNonParsedAdvancedCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
            base(exception, cancelled, userState) {
      this.results = results;
    }
    
    public WebServiceGeocodeQueryResultSet Result {
      get {
        this.RaiseExceptionIfNecessary();
        return ((WebServiceGeocodeQueryResultSet)(this.results[0]));
      }
    }
  }
}
