/*
 * Builds JSON requests by hand for a REST authentication server, sends them to EndPoint and reads
 * the reply's errorCode and errorMessage into ErrorCode and ErrorMsg. ActivateOtpDevice shows the
 * path: account info and fields are appended between braces, the request and the response are
 * traced under the username, and a thrown exception sets ErrorCode to AuthServerApiRestError.
 * Login name, key, endpoint and the header flag are instance state set before a call.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using QuariVo.Logger;

namespace QuariVo;

public partial class AuthServerRestApi
{
  /// <summary>
  /// ActivateOtpDevice stores this in ErrorCode when building, sending or parsing throws.
  /// </summary>
  public const int AuthServerApiRestError = 9999;
  private string _endPoint = string.Empty;
  private string _errorMsg = string.Empty;
  private string _loginKey = string.Empty;
  private string _loginName = string.Empty;
  private readonly SPLog _log = new() { MessageTimestampFormat = "MM/dd/yyyy HH:mm:ss.fff" };
  private bool _useHttpHeader;

  public string EndPoint
  {
    get => _endPoint;
    // Stores whatever GetServerRestEndpoint returns, so reading EndPoint back may not give the
    // assigned text.
    set => _endPoint = GetServerRestEndpoint(value);
  }

  public string ProxyAddress { get; set; } = string.Empty;

  public int ErrorCode { get; private set; }

  public string ErrorMsg => _errorMsg;

  public string LoginKey
  {
    get => _loginKey;
    set => _loginKey = value;
  }

  public string LoginName
  {
    get => _loginName;
    set => _loginName = value;
  }

  public bool TracingOn
  {
    get => _log.TraceOn;
    set
    {
      _log.TraceOn = value;
      // Any change to tracing, on or off, also turns off UseAppPath in the log's path config.
      _log.PathConfig.UseAppPath = false;
    }
  }

  public bool UseHttpAuthHeader
  {
    set => _useHttpHeader = value;
  }

  public AuthServerRestApi()
  {
    _log.TraceOn = false;
    SetTls();
  }

  public AuthServerRestApi(string serverEndPoint, bool useHttpHeader = false)
  {
    _log.TraceOn = false;
    EndPoint = serverEndPoint;
    _useHttpHeader = useHttpHeader;
    SetTls();
  }

  public AuthServerRestApi(string accountLoginName, string accountLoginKey, string serverEndPoint,
    bool useHttpHeader = false)
  {
    _log.TraceOn = false;
    LoginName = accountLoginName;
    LoginKey = accountLoginKey;
    EndPoint = serverEndPoint;
    _useHttpHeader = useHttpHeader;
    SetTls();
  }

  protected static string CreateJsonArrayProperty(string prop, string val, bool lastProp)
  {
    // The value goes in unescaped, so the caller must pass valid JSON; ("ids", "[1,2]", false)
    // gives ` "ids": [1,2],`.
    var json = " \"" + prop + "\": " + val;
    if (!lastProp) json += ",";
    return json;
  }

  protected string CreateJsonBoolProperty(string prop, bool val, bool lastProp)
  {
    // Lowercasing turns bool.ToString's "True"/"False" into the JSON literals true/false.
    var json = " \"" + prop + "\": " + val.ToString().ToLower();
    if (!lastProp) json += ",";
    return json;
  }

  protected static string CreateJsonIntProperty(string prop, int val, bool lastProp)
  {
    var json = " \"" + prop + "\": " + val;
    if (!lastProp) json += ",";
    return json;
  }

  protected string CreateJsonStringProperty(string prop, string val, bool lastProp = false)
  {
    // Escaping keeps quotes or backslashes in the value from ending the JSON string early.
    var json = " \"" + prop + "\": \"" + HttpUtility.JavaScriptStringEncode(val) + "\"";
    if (!lastProp) json += ",";
    return json;
  }

  protected bool GetReponseCode(dynamic jsonIn, string username)
  {
    var ok = false;
    // ErrorCode stays -1 when errorCode is absent or its int cast throws.
    ErrorCode = -1;
    _errorMsg = string.Empty;

    WriteTraceFile(username, "[AuthServerRestApi] Response: {0}", jsonIn.ToString());
    try
    {
      if (jsonIn["errorCode"] != null)
      {
        // Success is judged by the text "0", so {"errorCode":0} returns true, while
        // {"errorCode":5,"errorMessage":"x"} returns false with ErrorCode 5 and ErrorMsg "x".
        ok = jsonIn["errorCode"].ToString().Equals("0");
        ErrorCode = (int)jsonIn["errorCode"];
        if (ErrorCode != 0)
          if (jsonIn["errorMessage"] != null)
          {
            _errorMsg = jsonIn["errorMessage"].ToString();
            ErrorCode = (int)jsonIn["errorCode"];
          }
          else
            _errorMsg = "jsonIn[\"errorMessage\"] == null";
      }
      else
      {
        _errorMsg = "jsonIn[\"errorCode\"] == null";
      }
    }
    catch (Exception ex)
    {
      _errorMsg = ex.Message;
    }

    return ok;
  }

  public bool ActivateOtpDevice(string username, string otp1, string otp2, int syncSize,
    string printedSerialNumber)
  {
    var ok = false;
    var buildJson = new StringBuilder();

    try
    {
      buildJson.Append("{");
      AddServerAccountInfo(buildJson);
      buildJson.Append(CreateJsonStringProperty("type", "active_oath_device", false));
      buildJson.Append(CreateJsonStringProperty("username", username, false));
      buildJson.Append(CreateJsonStringProperty("otp1", otp1, false));
      buildJson.Append(CreateJsonStringProperty("otp2", otp2, false));
      // syncSize is sent as a quoted JSON string, not a number.
      buildJson.Append(CreateJsonStringProperty("syncSize", syncSize.ToString(), false));
      // Passing true as the last property leaves no trailing comma before the closing brace.
      buildJson.Append(CreateJsonStringProperty("psn", printedSerialNumber, true));
      buildJson.Append("}");
      WriteTraceFile(username, "[AuthServerRestApi] Request: {0}", buildJson);

      if (SendRestJson(buildJson.ToString(), out var jsonString, EndPoint))
      {
        dynamic jsonIn = JsonConvert.DeserializeObject<object>(jsonString);
        ok = GetReponseCode(jsonIn, username);
      }
      else
      {
        // ok stays false, and the text SendRestJson gave back goes to FormatSendRestRequestFailed.
        FormatSendRestRequestFailed(jsonString, EndPoint);
      }
    }
    catch (Exception ex)
    {
      _errorMsg = ex.Message;
      ErrorCode = AuthServerApiRestError;
      return false;
    }

    return ok;
  }
}
