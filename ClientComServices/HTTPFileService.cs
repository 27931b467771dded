/*
 * Downloads and uploads files over HTTP with WebClient, making the asynchronous transfers
 * blocking. Downloadfile and Uploadfile start a transfer, then wait on an AutoResetEvent that is
 * set either by the completion handler or by the matching Abort method. Success is judged by
 * whether _errorMessage is empty once the wait ends. Progress events are forwarded to the optional
 * public callbacks at multiples of ten percent.
 */
using System;
using System.Net;
using System.Threading;
using ClientUtilities;
using ClientComServices.Properties;

namespace ClientComServices
{
  public class HTTPFileService
  {
    private string _url;
    private string _errorMessage;
    private AutoResetEvent _waitDownloadComplete;
    private WebClient _downloadClient;
    /// <summary>
    /// Optional callback that receives percentages divisible by 10; null turns reporting off.
    /// </summary>
    public Action<int> _downloadProgress;
    private AutoResetEvent _waitUploadComplete;
    public Action<int> _uploadProgress;

    public HTTPFileService(string url)
    {
      _url = url;
      _errorMessage = "";
      _waitDownloadComplete = null;
      _downloadProgress = null;
      _waitUploadComplete = null;
      _uploadProgress = null;
    }

    public string GetErrorMsg()
    {
      return _errorMessage;
    }

    public void ClearDownloadProgressEvent()
    {
      _downloadProgress = null;
    }

    public void ClearUploadProgressEvent()
    {
      _uploadProgress = null;
    }

    public void AbortDownload()
    {
      // The message is set before the waiter is released, so Downloadfile sees a non-empty message
      // and returns false.
      _errorMessage = Resources.DownloadAborted;
      ClearDownloadProgressEvent();
      WebClient client = _downloadClient;
      // Clearing the field before CancelAsync makes the cancelled transfer's completion fail the
      // sender check in DownloadFileCompleted, so it cannot overwrite the aborted message.
      _downloadClient = null;
      if (client != null)
      {
        client.CancelAsync();
      }
      if (_waitDownloadComplete != null)
      {
        _waitDownloadComplete.Set();
      }
    }

    public void AbortUpload()
    {
      _errorMessage = Resources.UploadAborted;
      ClearUploadProgressEvent();
      // Releases the blocked Uploadfile, which then returns false because the aborted message is
      // set.
      if (_waitUploadComplete != null)
      {
        _waitUploadComplete.Set();
      }
    }

    public bool Downloadfile(string serverFilename, string localFilename)
    {
      try
      {
        _errorMessage = "";
        WebClient client = new WebClient();
        client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompleted);
        client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChanged);
        _waitDownloadComplete = new AutoResetEvent(false);
        _downloadClient = client;
        client.DownloadFileAsync(new Uri(_url + "/" + serverFilename), localFilename);
        // Blocks the calling thread until the completion handler or AbortDownload sets the event.
        _waitDownloadComplete.WaitOne();
        return (_errorMessage == "");
      }
      catch (Exception e)
      {
        _errorMessage = "Exception at HTTP Download file. Error=" + e.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errorMessage);
        return false;
      }
    }

    private void DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
      // Ignores completions from a client that AbortDownload has cleared or that a later download
      // has replaced.
      if (sender != _downloadClient)
      {
        return;
      }
      if (e.Error != null)
      {
        _errorMessage = e.Error.Message;
      }
      else
      {
        _errorMessage = "";
      }
      _waitDownloadComplete.Set();
    }

    private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
      // Reports 10, 20 and so on; 15 is skipped, and a jump from 9 to 11 reports nothing.
      if ((_downloadProgress != null) && ((e.ProgressPercentage % 10) == 0))
      {
        _downloadProgress(e.ProgressPercentage);
      }
    }

    public bool Uploadfile(string localFilename, string pathOnServer)
    {
      try
      {
        WebClient client = new WebClient();
        client.UploadFileCompleted += new UploadFileCompletedEventHandler(UploadFileCompleted);
        client.UploadProgressChanged += new UploadProgressChangedEventHandler(UploadProgressChanged);
        _waitUploadComplete = new AutoResetEvent(false);
        // The server path is escaped, so "a b&c" is sent as "a%20b%26c" and cannot break the query
        // string.
        client.UploadFileAsync(new Uri(_url + "/FileUpload.aspx?path=" + Uri.EscapeDataString(pathOnServer)), localFilename);
        _waitUploadComplete.WaitOne();
        return (_errorMessage == "");
      }
      catch (Exception e)
      {
        _errorMessage = "Exception at HTTP Upload file. Error=" + e.Message;
        Log.WriteLine(Log.MsgType.TYPE_ERROR, _errorMessage);
        return false;
      }
    }

    private void UploadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
      if (e.Error != null)
      {
        _errorMessage = e.Error.Message;
      }
      else
      {
        _errorMessage = "";
      }
      // Releases Uploadfile, which returns true only if the message is empty.
      _waitUploadComplete.Set();
    }

    private void UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
    {
      if ((_uploadProgress != null) && ((e.ProgressPercentage % 10) == 0))
      {
        _uploadProgress(e.ProgressPercentage);
      }
    }
  }
}
