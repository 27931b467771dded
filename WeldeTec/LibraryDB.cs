using System;
using LanbeTor;
using ClientComServices;
using N_Database;
using ClientUtilities;
using System.IO;
using WeldeTec.Properties;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

#region LibraryDB
namespace WeldeTec
{
    #region TypeOfLibrary
    public class LibraryDB
    {
        public enum TypeOfLibrary
        {
            Domain,
            Private,
            MY_LIBRARY = Private, IMAGE_GALLERY = Domain
        }
        #endregion TypeOfLibrary

        // this variable decides which library will the user access
        private TypeOfLibrary _typeOfLibrary;
        private ClientComService _comService;
        private Database _database;
        /// <summary>
        /// Holds the last failure message. Only AddToDatabase clears it, and only once its checks
        /// pass.
        /// </summary>
        private string _errMsg;

        /// <summary>
        /// Invoked on the upload thread, not the UI thread, so handlers that touch controls must
        /// marshal back. It must be assigned before AddToDatabase because the thread calls it
        /// without a null check. It receives null on failure.
        /// </summary>
        public Action<ImageInfo> _uploadDone;
        private ImageInfo _imageinfo;

        // thread for uploading the image
        private Thread _uploadImageThread;

        #region constructors
        /////////////////////////////////////////////////////
        //  CONSTRUCTOR
        /////////////////////////////////////////////////////
        public LibraryDB (ClientComService comService, Database database, TypeOfLibrary typeOfLibrary)
        {
            _comService = comService;
            _database = database;
            _typeOfLibrary = typeOfLibrary;
            _errMsg = "";

            _uploadDone = null;
            _imageinfo = null;

            _uploadImageThread = null;
        }
        #endregion constructors 

        #region public
        /////////////////////////////////////////////////////
        //  PUBLIC
        /////////////////////////////////////////////////////
        public string GetErrorMsg()
        {
            return _errMsg;
        }
                
        // method used for closing the library, aborts the running upload
        public void AbortUpload()
        {
            // Stops a running transfer so the library can be closed.
            _comService._httpFileService.AbortUpload();
        }

        //================ LIBRARY_BB METHODS ===================//
        #region operations  
        public bool AddToDatabase(ImageInfo imageinfo)
        {
            // The upload thread reads this field, not the argument, so it must be set before the
            // thread starts.
            _imageinfo = imageinfo;
            // check if image file is empty
            if (imageinfo == null)
            {
                _errMsg = Resources.NoImageInfoToUpload;
                return false;
            }

            if (imageinfo.Filename == "" || imageinfo.Filename == null)
            {
                _errMsg = Resources.NoImageToUpload;
                return false;
            }

            _errMsg = "";

            // upload the image on background thread and call UploadDone at the end
            _uploadImageThread = new Thread(new ThreadStart(UploadImageThread));
            _uploadImageThread.Name = "Upload Image Thread";
            _uploadImageThread.Start();

            // True only means the upload started. The outcome arrives later through _uploadDone.
            return true;
        }

        private void UploadImageThread()
        {
            try
            {
                // create the upload directory, then upload to this directory  
                string uploadDir = _comService.CreateUploadDir();
                if (uploadDir == null)
                {
                    _errMsg = Resources.UploadFilesError + " " + _comService.GetErrMessage();
                    // The message is set before the callback so the handler can read it through
                    // GetErrorMsg.
                    _uploadDone.Invoke(null);
                    return;
                }

                // start uploading the image file
                if (_comService._httpFileService.Uploadfile(_imageinfo.Filename, uploadDir) == false)
                {
                    _errMsg = Resources.UploadFilesError + " " + _comService._httpFileService.GetErrorMsg();
                    _uploadDone.Invoke(null);
                    return;
                }

                // set the new path of the uploaded image file
                _imageinfo.Filename = uploadDir + Path.GetFileName(_imageinfo.Filename);

                // check which library to access
                LibraryType library = (_typeOfLibrary == TypeOfLibrary.Private) ? LibraryType.Private : LibraryType.Domain;

                // add to library DB
                ImageInfo imageinfoUploaded = _comService._dbService.Library_AddImage(_imageinfo, _comService.GetUserDomainName(), library);
                if (imageinfoUploaded != null)
                {
                    // add the uploaded image into background local database and call uploadDone to finish the process                    
                    _database.AddImage(imageinfoUploaded);
                    _uploadDone.Invoke(imageinfoUploaded);
                }
                else
                {
                    _errMsg = _comService._dbService.GetErrorMsg();
                    _uploadDone.Invoke(null);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Report the failure so the caller still gets a completion signal.
                Log.WriteError("Exception at UploadImage thread.", ex);
                _errMsg = Resources.UploadFilesError + " " + ex.Message;
                // The callback itself may have thrown (a closed form); a second throw is only logged.
                try { _uploadDone.Invoke(null); }
                catch (Exception cbEx) { Log.WriteError("Exception at UploadImage callback.", cbEx); }
            }
        }

        public bool UpdateDatabase(ImageInfo imageinfo)
        {
            // check if image file is empty
            if (imageinfo == null)
            {
                _errMsg = Resources.NoImageInfoToUpload;
                return false;
            }

            // check library to access
            LibraryType library = (_typeOfLibrary == TypeOfLibrary.Private) ? LibraryType.Private : LibraryType.Domain;

            // update the image in the library DB
            if (_comService._dbService.Library_UpdateImage(imageinfo, library) == true)
            {
                // The local copy is updated only when the remote update succeeded.
                _database.UpdateImage(imageinfo);
                return true;
            }
            else
            {
                _errMsg = Resources.UpdateImageFailed + " " + _comService._dbService.GetErrorMsg(); ;
                return false;
            }
        }

        public bool DeleteFromDatabase (ImageInfo imageinfo)
        {   
            // check if image file is empty
            if (imageinfo == null)
            {
                _errMsg = Resources.NoImageInfoToDelete;
                return false;
            }

            // check library to access
            LibraryType library = (_typeOfLibrary == TypeOfLibrary.Private) ? LibraryType.Private : LibraryType.Domain;
            if (_comService._dbService.Library_DeleteImage(imageinfo, library) == true)
            {
                // delete images from background database
                _database.DeleteImage(imageinfo);
                return true;
            }
            else
            {
                _errMsg = Resources.DeleteImageFailed + " " + _comService._dbService.GetErrorMsg();
                return false;
            }
        }
        #endregion operations
        #endregion public        
    }
}
#endregion LibraryDB
