/*
 * Pairs a DBResponses status code with an untyped Data payload in one serializable object; since
 * Data is declared as object, readers must cast it.
 */
using System;

namespace LanbeTor
{
    [Serializable]
    public class DBResponse
    {
        public DBResponses Response;
        public object Data;
    }

    /// <summary>
    /// Codes come in success/fail pairs, one per operation, but the order within a pair varies, so
    /// their numeric values follow no pattern.
    /// </summary>
    public enum DBResponses
    {
        AddImageSuccess,
        AddImageFail,
        DeleteImageSuccess,
        DeleteImageFail,
        UpdateImageSuccess,
        UpdateImageFail,
        MakeXMLFilesFail,
        MakeXMLFilesSuccess,
        GetChecksumFail,
        GetChecksumSuccess,
        SetMyDefaultLogoFailed,
        SetMyDefaultLogoSuccess,
        GetMyDefaultLogoFailed,
        GetMyDefaultLogoSuccess
    }
}
