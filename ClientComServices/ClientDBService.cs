/*
 * Wraps a .NET Remoting proxy to a database service and turns its replies into plain return values
 * plus a stored error message. Open keeps the session token, the ID arrays and the proxy settings,
 * then OpenConnection builds the proxy for the URI, puts credentials and proxy settings on its
 * channel properties, and asks the server to Create a session with the token. Each request method
 * first checks the status set by Open, then calls the remote method with the stored token. On the
 * matching success code it casts DBResponse.Data to the expected result; otherwise it takes Data
 * as error text, which GetErrorMsg returns. Exceptions become a message plus a null, false or 0
 * result. The Get* helpers read typed values from DataRow columns.
 */
using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Data;
using ClientUtilities;
using LanbeTor;
using ClientComServices.Properties;

namespace ClientComServices
{
  public class ClientDBService
  {
    /// <summary>
    /// Set only by Open; each request method refuses to call the server unless it is CONNECT.
    /// </summary>
    enum Status { DISCONNECT, CONNECT }

    // initialized at Open()
    private int _token;
    /// <summary>
    /// These four arrays are sent with MakeXMLFiles and GetChecksum; Open or Update replace them,
    /// and the array references are kept, not copied.
    /// </summary>
    private int[] _domainsIDforImages;
    private int[] _domainsIDforLayouts;
    private int[] _domainsIDforSchemes;
    private int[] _userIDforUsersImages;
    /// <summary>
    /// Last failure text. Open clears it, and each failing call overwrites it; a successful call
    /// leaves the previous text in place.
    /// </summary>
    private String _errMsg;
    private Status _connectionStatus;
    private String _proxyServer;
    private String _proxyPort;
    /// <summary>
    /// Set in OpenConnection by casting the remoting proxy; every request goes through it.
    /// </summary>
    IDBService _service; // Reference for server instance

    /// <summary>
    /// The arguments are stored before connecting, so they stay in place even when the connection
    /// fails and false is returned.
    /// </summary>
    public bool Open(int token, String uri, String windowsUsername, String windowsPassword, int[] domainsIDforImages, int[] domainsIDforLayouts,
                     int[] domainsIDforSchemes, int[] userIDforUsersImages, String proxyServer, String proxyPort)
    {
      _token = token;
      _domainsIDforImages = domainsIDforImages;
      _domainsIDforLayouts = domainsIDforLayouts;
      _domainsIDforSchemes = domainsIDforSchemes;
      _userIDforUsersImages = userIDforUsersImages;
      _proxyServer = proxyServer;
      _proxyPort = proxyPort;
      // Cleared here so that the prefix added below wraps only the text OpenConnection sets on
      // this attempt.
      _errMsg = "";
      // open connection to DB Server
      if (OpenConnection(token, uri, windowsUsername, windowsPassword) == true)
      {
        _connectionStatus = Status.CONNECT;
        Log.WriteLine(Log.MsgType.TYPE_INFO, "Connection to DB services established");
        return true; // Success
      }
      _connectionStatus = Status.DISCONNECT;        
      // If the server's Create reports "bad token", _errMsg becomes "Connection to DB services NOT
      // established at OpenConnection. bad token".
      _errMsg = "Connection to DB services NOT established at OpenConnection. " + _errMsg;
      Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
      return false;
    }

    /// <summary>
    /// Registers one HTTP channel with binary formatters for both client and server sides, once per
    /// application domain.
    /// </summary>
    private void RegisterHTTPChannel()
    {
      try
      {
        // Check if channel was already registered
        foreach (IChannel pChannel in ChannelServices.RegisteredChannels)
        {
          // Remoting rejects a second channel with the same name, so finding an existing "http"
          // channel ends the method with only a warning.
          if (pChannel.ChannelName == "http")
          {
            Log.WriteLine(Log.MsgType.TYPE_WARNING, "Http channel already registred");
            return;
          }
        }
        BinaryServerFormatterSinkProvider binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider();
        BinaryClientFormatterSinkProvider binaryClientFormatterSinkProvider = new BinaryClientFormatterSinkProvider();
        // An empty property dictionary leaves the channel on its default settings.
        IDictionary idictionary = new Hashtable();
        HttpChannel pChannel2 = new HttpChannel(idictionary, binaryClientFormatterSinkProvider, binaryServerFormatterSinkProvider);
        ChannelServices.RegisterChannel(pChannel2, false);
        Log.WriteLine(Log.MsgType.TYPE_INFO, "Http channel registred success");
      }
      catch (System.Runtime.Remoting.RemotingException ex)
      {
        // A registration failure is only logged; the caller carries on as if the channel were
        // present.
        Log.WriteLine(Log.MsgType.TYPE_WARNING, "Remoting Exception while register. Error= " + ex.Message);
      }
    }

    /// <summary>
    /// Handle information of the dll opening and creating it.
    /// </summary>
    private Boolean OpenConnection(Int32 Token, String URI, String Username, String Password)
    {
      try
      {
        Log.WriteLine(Log.MsgType.TYPE_INFO, "Open Database Connetion to: " + URI);
        // Activator.GetObject only builds a proxy for the URI; no request reaches the server until
        // Create is called below.
        Object obj = Activator.GetObject(typeof(IDBService), URI);
        // Values written into the proxy's channel sink properties are used by the HTTP channel for
        // this proxy's requests, here the login credentials and the proxy.
        IDictionary prop = ChannelServices.GetChannelSinkProperties(obj);
        try { prop["username"] = Username;
        prop["password"] = Password;
        // The proxy is set only when both server and port are given; if either is null, the
        // channel's own proxy setting is kept.
        if ((_proxyServer != null) && (_proxyPort != null))
        {
          prop["proxyName"] = _proxyServer;
          prop["proxyPort"] = _proxyPort;
        } } catch (NotSupportedException) { } // the channel's properties can be read-only
        // If the object is not an IDBService, the cast yields null and the Create call below
        // throws, which the outer catch turns into an error message.
        _service = obj as IDBService;
        string msg;
        // The server checks the token; on refusal its explanation comes back in msg and becomes
        // the text that Open prefixes.
        if (_service.Create(Token, out msg))
        {
          return true; // success
        }
        else
        {
          _errMsg = msg;
          return false; // fault
        }
      }
      catch (Exception ex)
      {
        // An unreachable server or a failed remote call ends up here, with the resource text
        // followed by the exception message.
        _errMsg = Resources.ExceptionOpenDB + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return false; // fault
      }
    }


    /// <summary>
    ///  Call function to return the error message
    /// </summary>
    /// <returns>error message</returns>
    public String GetErrorMsg()
    {
      return _errMsg;
    }

    /// <summary>
    /// Calls function to create all the XML files
    /// </summary>
    public String[] MakeXMLFiles(Boolean publicImages, Boolean publicImagesKeywords, Boolean usersImages, Boolean layouts,
                                      Boolean schemes, Boolean slides, Boolean slidesKeywords)
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          return null;
        }

        // The stored domain and user ID arrays are combined with this call's flags, which choose
        // what the server should produce.
        MakeXMLInfo pXMLParameters = new MakeXMLInfo();
        pXMLParameters.ImagesDomainsID = _domainsIDforImages;
        pXMLParameters.LayoutsDomainsID = _domainsIDforLayouts;
        pXMLParameters.SchemesDomainsID = _domainsIDforSchemes;
        pXMLParameters.PublicImages = publicImages;
        pXMLParameters.PublicImagesKeywords = publicImagesKeywords;
        pXMLParameters.UsersImages = usersImages;
        pXMLParameters.Layouts = layouts;
        pXMLParameters.Schemes = schemes;
        pXMLParameters.Slides = slides;
        pXMLParameters.SlidesKeywords = slidesKeywords;
        pXMLParameters.UserID = _userIDforUsersImages;

        DBResponse dbResponse;
        dbResponse = _service.MakeXMLFiles(_token, pXMLParameters);

        // On success Data holds the string array; otherwise Data is expected to be error text, and
        // a value of another type makes the cast throw into the catch below.
        if (dbResponse.Response == DBResponses.MakeXMLFilesSuccess)
        {
          return (string[])dbResponse.Data;
        }
        
        _errMsg = (string)dbResponse.Data;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return null;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExeptionGetSchemes + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return null;
      }
    }

    /// <summary>
    /// Get the checksum numbers
    /// </summary>
    public int[] GetChecksum()
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          return null;
        }

        DBResponse dbResponse;
        // All four stored ID arrays are sent, so after Update the checksums reflect the new
        // domains and users without reconnecting.
        dbResponse = _service.GetChecksum(_token, _domainsIDforImages, _domainsIDforLayouts, _domainsIDforSchemes, _userIDforUsersImages);

        if (dbResponse.Response == DBResponses.GetChecksumSuccess)
        {
          // On failure the server text is stored but not logged, unlike the exception path.
          return (int[])dbResponse.Data;
        }
        _errMsg = (string)dbResponse.Data;
        return null;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExceptionChecksum + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return null;
      }
    }

    /// <summary>
    /// Send add image request to server
    /// </summary>
    public ImageInfo Library_AddImage(ImageInfo imageInfo, String domainName, LibraryType type)
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          return null;
        }
        DBResponse dbResponse;
        // The ImageInfo the server sends back is returned, not the argument, so the caller should
        // use the returned object.
        dbResponse = _service.Library_AddImage(_token, imageInfo, domainName, type);
        if (dbResponse.Response == DBResponses.AddImageSuccess)
        {
          return (ImageInfo)dbResponse.Data;
        }

        _errMsg = (string)dbResponse.Data;
        return null;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExeptionAddImage + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return null;
      }
    }

    /// <summary>
    /// Send update image request to server
    /// </summary>
    public bool Library_UpdateImage(ImageInfo imageInfo, LibraryType type)
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          return false;
        }

        DBResponse dbResponse;
        dbResponse = _service.Library_UpdateImage(_token, imageInfo, type);

        // Only UpdateImageSuccess counts as success; any other response code gives false with the
        // server text in _errMsg.
        if (dbResponse.Response == DBResponses.UpdateImageSuccess)
        {
          return true;
        }

        _errMsg = (string)dbResponse.Data;
        return false;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExeptionUpdateImage + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return false;
      }
    }

    /// <summary>
    ///Send delete image request to server
    /// </summary>
    public bool Library_DeleteImage(ImageInfo imageInfo, LibraryType type)
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          return false;
        }

        DBResponse dbResponse;
        dbResponse = _service.Library_DeleteImage(_token, imageInfo, type);

        // Same pattern as the update: only DeleteImageSuccess gives true.
        if (dbResponse.Response == DBResponses.DeleteImageSuccess)
        {
          return true;
        }

        _errMsg = (string)dbResponse.Data;
        return false;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExeptionDeleteImage + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return false;
      }
    }

    /// <summary>
    ///Send Set My default logo request to server
    /// </summary>
    /// <param name="prevImageID">prev image ID, 0 means there was no prev logo</param>
    /// <param name="newImageID">new image ID, 0 means the user sent an empty logo</param>
    public bool SetMyDefaultLogo(int prevImageID, int newImageID)
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          return false;
        }

        DBResponse dbResponse;
        // The two IDs are passed through as given; the 0 meanings described above are for the
        // server to handle.
        dbResponse = _service.SetMyDefaultLogo(_token, prevImageID, newImageID);

        if (dbResponse.Response == DBResponses.SetMyDefaultLogoSuccess)
        {
          return true;
        }

        _errMsg = (string)dbResponse.Data;
        return false;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExeptionSetMyDefaultLogo + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return false;
      }
    }

    /// <summary>
    ///Send Get My default logo request to server
    ///</summary>
    public int GetMyDefaultLogo(int userID)
    {
      try
      {
        if (_connectionStatus != Status.CONNECT)
        {
          _errMsg = Resources.ConnectionIsNotOpen;
          Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
          // Every failure path returns 0, the same value the server can use for "no logo", so the
          // cause is found only in _errMsg.
          return 0;
        }

        DBResponse dbResponse;
        dbResponse = _service.GetMyDefaultLogo(_token, userID);

        if (dbResponse.Response == DBResponses.GetMyDefaultLogoSuccess)
        {
          return (int)dbResponse.Data;
        }

        _errMsg = (string)dbResponse.Data;
        return 0;
      }
      catch (Exception ex)
      {
        _errMsg = Resources.ExeptionGetMyDefaultLogo + "\n Exception=" + ex.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errMsg);
        return 0;
      }
    }

    /// <summary>
    /// Replaces the ID arrays without touching the connection or the token, so a session can be
    /// retargeted between calls.
    /// </summary>
    public void Update(int[] domainsIDforImages, int[] domainsIDforLayouts, int[] domainsIDforSchemes, int[] userIDforUsersImages)
    {
      _domainsIDforImages = domainsIDforImages;
      _domainsIDforLayouts = domainsIDforLayouts;
      _domainsIDforSchemes = domainsIDforSchemes;
      _userIDforUsersImages = userIDforUsersImages;
    }

    /// <summary>
    /// Extracts a 32-bit integer on given column in the given row (if row not empty)
    /// </summary>
    public int GetInt(String ColumName, DataRow row)
    {
      try
      {
        // A missing column throws from the indexer and is logged below, giving 0; a DBNull value
        // has type DBNull, fails the type test and also gives 0.
        Object variable = row[ColumName];
        // The type must match exactly: an Int64 or Int16 value of 5 gives 0, not 5.
        if (variable.GetType() == typeof(Int32))
        {
          return (Int32)variable;
        }
        return 0;
      }
      catch (Exception ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, "Exception at GetInt. Error= " + ex.Message);
        return 0;
      }
    }

    /// <summary>
    /// Extracts a string on given column in the given row (if row not empty)
    /// </summary>
    public String GetString(String ColumName, DataRow row)
    {
      try
      {
        Object variable = row[ColumName];
        // A DBNull or non-string value gives the empty string, so null never comes back from here.
        if (variable.GetType() == typeof(String))
        {
          return (String)variable;
        }
        return "";
      }
      catch (Exception ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, "Exception at GetString. Error= " + ex.Message);
        return "";
      }
    }

    /// <summary>
    /// Extracts a Double-Precision Floating-Point value on given column in the given row
    /// </summary>
    public float GetFloat(String ColumName, DataRow row)
    {
      try
      {
        Object variable = row[ColumName];
        // Decimal, Double and Single values are narrowed to float; for example, Double 0.1 becomes
        // the nearest float. An Int32 column gives 0.
        if (variable.GetType() == typeof(Decimal))
        {
          return Convert.ToSingle((Decimal)variable);
        }
        if (variable.GetType() == typeof(Double))
        {
          return Convert.ToSingle((Double)variable);
        }
        if (variable.GetType() == typeof(float))
        {
          return (float)variable;
        }
        return 0;
      }
      catch (Exception ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, "Exception at GetFloat. Error= " + ex.Message);
        return 0;
      }
    }

    /// <summary>
    /// Extracts a Boolean-Value on given column in the given row
    /// </summary>
    public Boolean GetBool(String ColumName, DataRow row)
    {
      try
      {
        Object variable = row[ColumName];
        // Only a stored Boolean counts; a 1 in an integer column gives false.
        if (variable.GetType() == typeof(Boolean))
        {
          return (Boolean)variable;
        }
        return false;
      }
      catch (Exception ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, "Exception at GetBool. Error= " + ex.Message);
        return false;
      }
    }

    /// <summary>
    /// Extracts a DateTime-Value on given column in the given row
    /// </summary>
    public DateTime GetDateTime(String ColumName, DataRow row)
    {
      try
      {
        Object variable = row[ColumName];
        if (variable.GetType() == typeof(DateTime))
        {
          return (DateTime)variable;
        }
        // new DateTime() is DateTime.MinValue, which is returned for DBNull, wrong types and
        // missing columns.
        return new DateTime();
      }
      catch (Exception ex)
      {
        Log.WriteLine(Log.MsgType.TYPE_ERROR, "Exception at GetDateTime. Error= " + ex.Message);
        return new DateTime();
      }
    }
  }
}
