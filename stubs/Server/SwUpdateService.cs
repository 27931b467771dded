/*
 * Stand-in for the company's server: its ISwUpdateService (SwUpdateService.rem). It answers "no
 * update" unless the data folder holds swupdate/update.xml (an XML-serialized SwUpdateResponse1
 * giving _type, _messageBefore, _messageAfter and _zipFileURI, the zip's path in the data folder,
 * plus a Version element, the version the update brings) and that zip, and the client's version is
 * older; then that answer with a token and the HTTP file server's URI. A promotion is sent
 * only when swupdate/promotion.xml (an XML-serialized PromotionMsg) is there.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using LanbeTor;

namespace ServerStandIn
{
    public class SwUpdateService : MarshalByRefObject, ISwUpdateService
    {
        private readonly Store _store;
        private readonly string _fileServerURI;
        private int _lastToken;

        public SwUpdateService(Store store, string fileServerURI)
        {
            _store = store;
            _fileServerURI = fileServerURI;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private T Read<T>(string name) where T : class
        {
            XmlDocument doc;
            return Read<T>(name, out doc);
        }

        /// <summary>
        /// The file read once: its object, and the document for what the serializer leaves out.
        /// </summary>
        private T Read<T>(string name, out XmlDocument doc) where T : class
        {
            doc = null;
            string file = _store.FullPath("swupdate/" + name);
            if (!File.Exists(file)) return null;
            doc = new XmlDocument();
            doc.Load(file);
            return (T)new XmlSerializer(typeof(T)).Deserialize(new XmlNodeReader(doc));
        }

        public bool OpenConnection()
        {
            return true;
        }

        public void CloseConnection(int token)
        {
            _store.Log("SwUpdate CloseConnection token " + token);
        }

        public SwUpdateResponse CheckUpdates(int csn, int vMajor, int vMinor, int vBuild, int vRevision)
        {
            return CheckUpdates_v2(csn, vMajor, vMinor, vBuild, vRevision, "");
        }

        public SwUpdateResponse CheckUpdates_v1(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName)
        {
            return CheckUpdates_v2(csn, vMajor, vMinor, vBuild, vRevision, machineName);
        }

        public SwUpdateResponse1 CheckUpdates_v2(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName)
        {
            string version = vMajor + "." + vMinor + "." + vBuild + "." + vRevision;
            XmlDocument doc;
            SwUpdateResponse1 update = Read<SwUpdateResponse1>("update.xml", out doc);
            if (update == null || update._zipFileURI == null || !File.Exists(_store.FullPath(update._zipFileURI))
                || new Version(version) >= new Version(Brings(doc)))
            {
                _store.Log("SwUpdate CSN " + csn + " " + version + " on " + machineName + ": no update");
                return new SwUpdateResponse1 { _type = SwUpdateResponseTypes.NoUpdate };
            }
            update._token = Interlocked.Increment(ref _lastToken);
            update._httpFileServiceURI = _fileServerURI;
            _store.Log("SwUpdate CSN " + csn + " " + version + " on " + machineName + ": " + update._type + " " + update._zipFileURI);
            return update;
        }

        /// <summary>
        /// The version the update brings: update.xml's Version element (none: 0.0).
        /// </summary>
        private static string Brings(XmlDocument doc)
        {
            XmlElement brings = doc.DocumentElement["Version"];
            return brings == null ? "0.0" : brings.InnerText;
        }

        public void LogFileUpdate(int token, string msg)
        {
            _store.Log("SwUpdate token " + token + ": " + msg);
        }

        public PromotionMsg CheckPromotion()
        {
            return Read<PromotionMsg>("promotion.xml");
        }

        public PromotionMsg CheckPromotion_v1(int csn, int vMajor, int vMinor, int vBuild, int vRevision, string machineName)
        {
            return CheckPromotion();
        }
    }
}
