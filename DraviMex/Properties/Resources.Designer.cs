namespace DraviMex.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DraviMex.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot save a copy of the presentation to share it..
        /// </summary>
        internal static string ErrorCannotSaveAndShare {
            get {
                return ResourceManager.GetString("ErrorCannotSaveAndShare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error creating the working folders..
        /// </summary>
        internal static string ErrorCreatingDir {
            get {
                return ResourceManager.GetString("ErrorCreatingDir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icon Gallery.
        /// </summary>
        internal static string IconGallery {
            get {
                return ResourceManager.GetString("IconGallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Image Gallery.
        /// </summary>
        internal static string ImageGallery {
            get {
                return ResourceManager.GetString("ImageGallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Images.
        /// </summary>
        internal static string MyImagesLibrary {
            get {
                return ResourceManager.GetString("MyImagesLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no active presentation. Please open a presentation first..
        /// </summary>
        internal static string NoActivePresentation {
            get {
                return ResourceManager.GetString("NoActivePresentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This presentation was never enhanced. Please enhance the presentation first..
        /// </summary>
        internal static string PresentationNeverEnhanced {
            get {
                return ResourceManager.GetString("PresentationNeverEnhanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slide Gallery.
        /// </summary>
        internal static string SlideGallery {
            get {
                return ResourceManager.GetString("SlideGallery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A software update is in process. Please try again when it is done..
        /// </summary>
        internal static string SoftwareUpdateInProcess {
            get {
                return ResourceManager.GetString("SoftwareUpdateInProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About VelleTec.
        /// </summary>
        internal static string ToolTipRibbonAbout {
            get {
                return ResourceManager.GetString("ToolTipRibbonAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enhance the design of your presentation.
        /// </summary>
        internal static string ToolTipRibbonEnhancePresentation {
            get {
                return ResourceManager.GetString("ToolTipRibbonEnhancePresentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Enhance Presentation window is open. Please close it first..
        /// </summary>
        internal static string ToolTipRibbonExclusiveWindow_EnhanceOpen {
            get {
                return ResourceManager.GetString("ToolTipRibbonExclusiveWindow_EnhanceOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A library pane is open. Press OK to close it and continue..
        /// </summary>
        internal static string ToolTipRibbonExclusiveWindow_LibraryOpen {
            get {
                return ResourceManager.GetString("ToolTipRibbonExclusiveWindow_LibraryOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Re-Enhance Slides window is open. Please close it first..
        /// </summary>
        internal static string ToolTipRibbonExclusiveWindow_ReEnhanceOpen {
            get {
                return ResourceManager.GetString("ToolTipRibbonExclusiveWindow_ReEnhanceOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Give us feedback.
        /// </summary>
        internal static string ToolTipRibbonFeedback {
            get {
                return ResourceManager.GetString("ToolTipRibbonFeedback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Learn more about VelleTec.
        /// </summary>
        internal static string ToolTipRibbonLearnMore {
            get {
                return ResourceManager.GetString("ToolTipRibbonLearnMore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your account.
        /// </summary>
        internal static string ToolTipRibbonMyAccount {
            get {
                return ResourceManager.GetString("ToolTipRibbonMyAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your private image library.
        /// </summary>
        internal static string ToolTipRibbonMyLibrary {
            get {
                return ResourceManager.GetString("ToolTipRibbonMyLibrary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enhance selected slides again.
        /// </summary>
        internal static string ToolTipRibbonReEnhanceSlides {
            get {
                return ResourceManager.GetString("ToolTipRibbonReEnhanceSlides", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell a friend about VelleTec.
        /// </summary>
        internal static string ToolTipRibbonTellFriend {
            get {
                return ResourceManager.GetString("ToolTipRibbonTellFriend", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap about {
            get {
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bm {
            get {
                object obj = ResourceManager.GetObject("bm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Enhance {
            get {
                object obj = ResourceManager.GetObject("Enhance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap facebook {
            get {
                object obj = ResourceManager.GetObject("facebook", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap feedback {
            get {
                object obj = ResourceManager.GetObject("feedback", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap IconGallery1 {
            get {
                object obj = ResourceManager.GetObject("IconGallery1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageGallery1 {
            get {
                object obj = ResourceManager.GetObject("ImageGallery1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap me {
            get {
                object obj = ResourceManager.GetObject("me", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap more {
            get {
                object obj = ResourceManager.GetObject("more", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap myLogo {
            get {
                object obj = ResourceManager.GetObject("myLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap photo_library {
            get {
                object obj = ResourceManager.GetObject("photo_library", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ribbonicon_mytemplate {
            get {
                object obj = ResourceManager.GetObject("ribbonicon_mytemplate", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap share {
            get {
                object obj = ResourceManager.GetObject("share", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SlideEnhance {
            get {
                object obj = ResourceManager.GetObject("SlideEnhance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap SlidesGallery {
            get {
                object obj = ResourceManager.GetObject("SlidesGallery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap slideshare {
            get {
                object obj = ResourceManager.GetObject("slideshare", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap twitter_2 {
            get {
                object obj = ResourceManager.GetObject("twitter_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
