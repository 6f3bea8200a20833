/*
 * Validates proxy settings for a dialog through IDataErrorInfo, on top of the inherited
 * ProxySettings values. Checks apply only while UseProxyServer is on; otherwise every property
 * reports no error.
 */
using Prism.Mvvm;
using System.ComponentModel;

namespace SolnoTix.UI.ViewModels.Dialogs
{
  public class ProxyViewModel : ProxySettings, IDataErrorInfo
  {
    #region Fields

    const string ErrorMarker = " ";
    bool _useProxyServer;

    #endregion //Fields

    #region Properties

    public bool SaveProxySettings { get; set; }
    
    public bool UseProxyServer
    {
      get
      {
        return _useProxyServer;
      }
      set
      {
        Set(ref _useProxyServer, value);
      }
    }

    #endregion //Properties

    #region IDataErrorInfo

    /// <summary>
    /// Any non-null result marks the named property invalid, and ErrorMarker carries no readable
    /// message.
    /// </summary>
    public string this[string columnName]
    {
      get
      {
        return DataError(columnName);
      }
    }

    public string Error
    {
      // A null name makes DataError check Port and Address together.
      get { return this[null]; }
    }

    #endregion //IDataErrorInfo

    #region Methods

    private string DataError(string property)
    {
      if(!UseProxyServer)
        return null;

      if(property == nameof(Port) || property == null)
      {
        // Port must be set and at least 1, so null, 0 and -5 all fail.
        if(Port == null || Port < 1)
          return ErrorMarker;
      }

      if(property == nameof(Address) || property == null)
      {
        if(GetAddressUri() == null)
          return ErrorMarker;
      }

      return null;
    }

    #endregion //Methods
  }
}
