using Microsoft.Office.Tools.Ribbon;

namespace DraviMex
{
    partial class VBeeRibbon : Microsoft.Office.Tools.Ribbon.OfficeRibbon
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VBeeRibbon));
            this.tabVB = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.groupEnhance = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.box2 = new Microsoft.Office.Tools.Ribbon.RibbonBox();
            this.label2 = new Microsoft.Office.Tools.Ribbon.RibbonLabel();
            this.EnhanceButton = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.label3 = new Microsoft.Office.Tools.Ribbon.RibbonLabel();
            this.separator2 = new Microsoft.Office.Tools.Ribbon.RibbonSeparator();
            this.enhanceSlides = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.groupGallery = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.buttonImageGallery = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonIconGallery = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonSlideGallery = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.groupLibrary = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.buttonMyLibrary = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonMyLogo = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonMyTemplates = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.groupShare = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.buttonShareFacebook = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonShareTwitter = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonSlideShare = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.groupSupport = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.buttonFeedback = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonTellFriend = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.splitButtonLearnMore = new Microsoft.Office.Tools.Ribbon.RibbonMenu();
            this.buttonMoreDemo = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonMoreSupport = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonMoreHomepage = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.separator1 = new Microsoft.Office.Tools.Ribbon.RibbonSeparator();
            this.buttonAccount = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.buttonAbout = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.groupSearch = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.box1 = new Microsoft.Office.Tools.Ribbon.RibbonBox();
            this.buttonSearch = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.tabHome = new Microsoft.Office.Tools.Ribbon.RibbonTab();
            this.groupShare1 = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
            this.button2 = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.button3 = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.button4 = new Microsoft.Office.Tools.Ribbon.RibbonButton();
            this.tabVB.SuspendLayout();
            this.groupEnhance.SuspendLayout();
            this.box2.SuspendLayout();
            this.groupGallery.SuspendLayout();
            this.groupLibrary.SuspendLayout();
            this.groupShare.SuspendLayout();
            this.groupSupport.SuspendLayout();
            this.groupSearch.SuspendLayout();
            this.box1.SuspendLayout();
            this.tabHome.SuspendLayout();
            this.groupShare1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabVB
            // 
            this.tabVB.Groups.Add(this.groupEnhance);
            this.tabVB.Groups.Add(this.groupGallery);
            this.tabVB.Groups.Add(this.groupLibrary);
            this.tabVB.Groups.Add(this.groupShare);
            this.tabVB.Groups.Add(this.groupSupport);
            this.tabVB.Label = "VisualBee";
            this.tabVB.Name = "tabVB";
            // 
            // groupEnhance
            // 
            this.groupEnhance.Items.Add(this.box2);
            this.groupEnhance.Items.Add(this.separator2);
            this.groupEnhance.Items.Add(this.enhanceSlides);
            this.groupEnhance.Label = "Enhance";
            this.groupEnhance.Name = "groupEnhance";
            // 
            // box2
            // 
            this.box2.Items.Add(this.label2);
            this.box2.Items.Add(this.EnhanceButton);
            this.box2.Items.Add(this.label3);
            this.box2.Name = "box2";
            // 
            // label2
            // 
            this.label2.Label = "   ";
            this.label2.Name = "label2";
            // 
            // EnhanceButton
            // 
            this.EnhanceButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.EnhanceButton.Image = global::DraviMex.Properties.Resources.Enhance;
            this.EnhanceButton.Label = "Enhance Presentation";
            this.EnhanceButton.Name = "EnhanceButton";
            this.EnhanceButton.ScreenTip = "Enhance Presentation";
            this.EnhanceButton.ShowImage = true;
            this.EnhanceButton.SuperTip = "Automatic enhancement of your PowerPoint presentation!";
            this.EnhanceButton.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.EnhanceButton_Click);
            // 
            // label3
            // 
            this.label3.Label = "   ";
            this.label3.Name = "label3";
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // enhanceSlides
            // 
            this.enhanceSlides.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.enhanceSlides.Image = global::DraviMex.Properties.Resources.SlideEnhance;
            this.enhanceSlides.Label = "Re-Enhance Slides";
            this.enhanceSlides.Name = "enhanceSlides";
            this.enhanceSlides.ScreenTip = "Enhance updated slides in Presentation";
            this.enhanceSlides.ShowImage = true;
            this.enhanceSlides.SuperTip = resources.GetString("enhanceSlides.SuperTip");
            this.enhanceSlides.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.EnhanceSlidesButton_Click);
            // 
            // groupGallery
            // 
            this.groupGallery.Items.Add(this.buttonImageGallery);
            this.groupGallery.Items.Add(this.buttonIconGallery);
            this.groupGallery.Items.Add(this.buttonSlideGallery);
            this.groupGallery.Label = "Graphics (Free)";
            this.groupGallery.Name = "groupGallery";
            // 
            // buttonImageGallery
            // 
            this.buttonImageGallery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonImageGallery.Image = global::DraviMex.Properties.Resources.ImageGallery1;
            this.buttonImageGallery.Label = "Image Gallery";
            this.buttonImageGallery.Name = "buttonImageGallery";
            this.buttonImageGallery.ScreenTip = "VisualBee Image Gallery";
            this.buttonImageGallery.ShowImage = true;
            this.buttonImageGallery.SuperTip = "View and insert images from the VisualBee Image Gallery";
            this.buttonImageGallery.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonLibrary_Click);
            // 
            // buttonIconGallery
            // 
            this.buttonIconGallery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonIconGallery.Image = global::DraviMex.Properties.Resources.IconGallery1;
            this.buttonIconGallery.Label = "Icon Gallery";
            this.buttonIconGallery.Name = "buttonIconGallery";
            this.buttonIconGallery.ScreenTip = "VisualBee Icon Gallery";
            this.buttonIconGallery.ShowImage = true;
            this.buttonIconGallery.SuperTip = "View and insert icon images from the VisualBee Icon Gallery";
            this.buttonIconGallery.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonLibrary_Click);
            // 
            // buttonSlideGallery
            // 
            this.buttonSlideGallery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonSlideGallery.Image = global::DraviMex.Properties.Resources.SlidesGallery;
            this.buttonSlideGallery.Label = "Slide Gallery";
            this.buttonSlideGallery.Name = "buttonSlideGallery";
            this.buttonSlideGallery.ScreenTip = "VisualBee Slide Gallery";
            this.buttonSlideGallery.ShowImage = true;
            this.buttonSlideGallery.SuperTip = "View and insert pre-designed slides from the VisualBee Slide Gallery";
            this.buttonSlideGallery.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonLibrary_Click);
            // 
            // groupLibrary
            // 
            this.groupLibrary.Items.Add(this.buttonMyLibrary);
            this.groupLibrary.Items.Add(this.buttonMyLogo);
            this.groupLibrary.Items.Add(this.buttonMyTemplates);
            this.groupLibrary.Label = "My Library (Pro)";
            this.groupLibrary.Name = "groupLibrary";
            // 
            // buttonMyLibrary
            // 
            this.buttonMyLibrary.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonMyLibrary.Image = global::DraviMex.Properties.Resources.photo_library;
            this.buttonMyLibrary.Label = " My Images";
            this.buttonMyLibrary.Name = "buttonMyLibrary";
            this.buttonMyLibrary.ScreenTip = "My Images";
            this.buttonMyLibrary.ShowImage = true;
            this.buttonMyLibrary.SuperTip = "Manage your own image library. These images will be used by VisualBee when enhan" +
                "cing your presenation.";
            this.buttonMyLibrary.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonLibrary_Click);
            // 
            // buttonMyLogo
            // 
            this.buttonMyLogo.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonMyLogo.Image = global::DraviMex.Properties.Resources.myLogo;
            this.buttonMyLogo.Label = "My Logo";
            this.buttonMyLogo.Name = "buttonMyLogo";
            this.buttonMyLogo.ScreenTip = "My Logo";
            this.buttonMyLogo.ShowImage = true;
            this.buttonMyLogo.SuperTip = "Have your own Logo added automatically to all your Enhanced presentations.";
            this.buttonMyLogo.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonMyLogo_Click);
            // 
            // buttonMyTemplates
            // 
            this.buttonMyTemplates.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonMyTemplates.Image = global::DraviMex.Properties.Resources.ribbonicon_mytemplate;
            this.buttonMyTemplates.Label = "My Templates";
            this.buttonMyTemplates.Name = "buttonMyTemplates";
            this.buttonMyTemplates.ScreenTip = "My Templates";
            this.buttonMyTemplates.ShowImage = true;
            this.buttonMyTemplates.SuperTip = "Have VisualBee use your own company Templates in the Enhanced presentations.";
            this.buttonMyTemplates.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonMyTemplate_Click);
            // 
            // groupShare
            // 
            this.groupShare.Items.Add(this.buttonShareFacebook);
            this.groupShare.Items.Add(this.buttonShareTwitter);
            this.groupShare.Items.Add(this.buttonSlideShare);
            this.groupShare.Label = "Share Your Presentation";
            this.groupShare.Name = "groupShare";
            // 
            // buttonShareFacebook
            // 
            this.buttonShareFacebook.Image = global::DraviMex.Properties.Resources.facebook;
            this.buttonShareFacebook.Label = "Facebook";
            this.buttonShareFacebook.Name = "buttonShareFacebook";
            this.buttonShareFacebook.ScreenTip = "Share Presentation on Facebook";
            this.buttonShareFacebook.ShowImage = true;
            this.buttonShareFacebook.SuperTip = "Share the current presentation on Facebook";
            this.buttonShareFacebook.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonShareFacebook_Click);
            // 
            // buttonShareTwitter
            // 
            this.buttonShareTwitter.Image = global::DraviMex.Properties.Resources.twitter_2;
            this.buttonShareTwitter.Label = "Twitter";
            this.buttonShareTwitter.Name = "buttonShareTwitter";
            this.buttonShareTwitter.ScreenTip = "Share Presentation";
            this.buttonShareTwitter.ShowImage = true;
            this.buttonShareTwitter.SuperTip = "Share the current presentation on Twitter";
            this.buttonShareTwitter.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonShareTwitter_Click);
            // 
            // buttonSlideShare
            // 
            this.buttonSlideShare.Image = global::DraviMex.Properties.Resources.slideshare;
            this.buttonSlideShare.Label = "SlideShare";
            this.buttonSlideShare.Name = "buttonSlideShare";
            this.buttonSlideShare.ScreenTip = "Share Presentation";
            this.buttonSlideShare.ShowImage = true;
            this.buttonSlideShare.SuperTip = "Share the current presentation on SlideShare";
            this.buttonSlideShare.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonSlideShare_Click);
            // 
            // groupSupport
            // 
            this.groupSupport.Items.Add(this.buttonFeedback);
            this.groupSupport.Items.Add(this.buttonTellFriend);
            this.groupSupport.Items.Add(this.splitButtonLearnMore);
            this.groupSupport.Items.Add(this.separator1);
            this.groupSupport.Items.Add(this.buttonAccount);
            this.groupSupport.Items.Add(this.buttonAbout);
            this.groupSupport.Label = "Support and Settings";
            this.groupSupport.Name = "groupSupport";
            // 
            // buttonFeedback
            // 
            this.buttonFeedback.Image = global::DraviMex.Properties.Resources.feedback;
            this.buttonFeedback.Label = "Give us Feedback";
            this.buttonFeedback.Name = "buttonFeedback";
            this.buttonFeedback.ShowImage = true;
            this.buttonFeedback.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonFeedback_Click);
            // 
            // buttonTellFriend
            // 
            this.buttonTellFriend.Image = global::DraviMex.Properties.Resources.share;
            this.buttonTellFriend.Label = "Tell a Friend";
            this.buttonTellFriend.Name = "buttonTellFriend";
            this.buttonTellFriend.ShowImage = true;
            this.buttonTellFriend.Visible = false;
            // 
            // splitButtonLearnMore
            // 
            this.splitButtonLearnMore.Image = global::DraviMex.Properties.Resources.more;
            this.splitButtonLearnMore.Items.Add(this.buttonMoreDemo);
            this.splitButtonLearnMore.Items.Add(this.buttonMoreSupport);
            this.splitButtonLearnMore.Items.Add(this.buttonMoreHomepage);
            this.splitButtonLearnMore.Label = "Learn More";
            this.splitButtonLearnMore.Name = "splitButtonLearnMore";
            this.splitButtonLearnMore.ShowImage = true;
            // 
            // buttonMoreDemo
            // 
            this.buttonMoreDemo.Label = "Watch Demo Video";
            this.buttonMoreDemo.Name = "buttonMoreDemo";
            this.buttonMoreDemo.ShowImage = true;
            this.buttonMoreDemo.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonMoreDemo_Click);
            // 
            // buttonMoreSupport
            // 
            this.buttonMoreSupport.Label = "Support Center";
            this.buttonMoreSupport.Name = "buttonMoreSupport";
            this.buttonMoreSupport.ShowImage = true;
            this.buttonMoreSupport.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonMoreSupport_Click);
            // 
            // buttonMoreHomepage
            // 
            this.buttonMoreHomepage.Label = "VisualBee Homepage";
            this.buttonMoreHomepage.Name = "buttonMoreHomepage";
            this.buttonMoreHomepage.ShowImage = true;
            this.buttonMoreHomepage.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonMoreHomepage_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // buttonAccount
            // 
            this.buttonAccount.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonAccount.Image = global::DraviMex.Properties.Resources.me;
            this.buttonAccount.Label = "My Account";
            this.buttonAccount.Name = "buttonAccount";
            this.buttonAccount.ScreenTip = "My VisualBee Account";
            this.buttonAccount.ShowImage = true;
            this.buttonAccount.SuperTip = "My VisualBee Account";
            this.buttonAccount.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonAccount_Click);
            // 
            // buttonAbout
            // 
            this.buttonAbout.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonAbout.Image = global::DraviMex.Properties.Resources.about;
            this.buttonAbout.Label = "About";
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.ScreenTip = "About VisualBee";
            this.buttonAbout.ShowImage = true;
            this.buttonAbout.SuperTip = "Version information and license agreement.";
            this.buttonAbout.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonAbout_Click);
            // 
            // groupSearch
            // 
            this.groupSearch.Items.Add(this.box1);
            this.groupSearch.Name = "groupSearch";
            // 
            // box1
            // 
            this.box1.Items.Add(this.buttonSearch);
            this.box1.Name = "box1";
            // 
            // buttonSearch
            // 
            this.buttonSearch.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonSearch.Image = global::DraviMex.Properties.Resources.bm;
            this.buttonSearch.Label = "Search for Presentations";
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.ScreenTip = "Search for Presentations";
            this.buttonSearch.ShowImage = true;
            this.buttonSearch.SuperTip = "Search the web and download presentations and other documents.";
            this.buttonSearch.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonSearch_Click);
            // 
            // tabHome
            // 
            this.tabHome.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabHome.ControlId.OfficeId = "TabHome";
            this.tabHome.Groups.Add(this.groupShare1);
            this.tabHome.Groups.Add(this.groupSearch);
            this.tabHome.Label = "TabHome";
            this.tabHome.Name = "tabHome";
            // 
            // groupShare1
            // 
            this.groupShare1.Items.Add(this.button2);
            this.groupShare1.Items.Add(this.button3);
            this.groupShare1.Items.Add(this.button4);
            this.groupShare1.Label = "Share";
            this.groupShare1.Name = "groupShare1";
            // 
            // button2
            // 
            this.button2.Image = global::DraviMex.Properties.Resources.facebook;
            this.button2.Label = " ";
            this.button2.Name = "button2";
            this.button2.ScreenTip = "Share Presentation on Facebook";
            this.button2.ShowImage = true;
            this.button2.SuperTip = "Share the current presentation on Facebook";
            this.button2.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonShareFacebook_Click);
            // 
            // button3
            // 
            this.button3.Image = global::DraviMex.Properties.Resources.twitter_2;
            this.button3.Label = " ";
            this.button3.Name = "button3";
            this.button3.ScreenTip = "Share Presentation";
            this.button3.ShowImage = true;
            this.button3.SuperTip = "Share the current presentation on Twitter";
            this.button3.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonShareTwitter_Click);
            // 
            // button4
            // 
            this.button4.Image = global::DraviMex.Properties.Resources.slideshare;
            this.button4.Label = " ";
            this.button4.Name = "button4";
            this.button4.ScreenTip = "Share Presentation";
            this.button4.ShowImage = true;
            this.button4.SuperTip = "Share the current presentation on SlideShare";
            this.button4.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.buttonSlideShare_Click);
            // 
            // VBeeRibbon
            // 
            this.Name = "VBeeRibbon";
            this.RibbonType = "Microsoft.PowerPoint.Presentation";
            this.Tabs.Add(this.tabHome);
            this.Tabs.Add(this.tabVB);
            this.Load += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs>(this.VBeeRibbon_Load);
            this.Close += new System.EventHandler(this.VBeeRibbon_Close);
            this.tabVB.ResumeLayout(false);
            this.tabVB.PerformLayout();
            this.groupEnhance.ResumeLayout(false);
            this.groupEnhance.PerformLayout();
            this.box2.ResumeLayout(false);
            this.box2.PerformLayout();
            this.groupGallery.ResumeLayout(false);
            this.groupGallery.PerformLayout();
            this.groupLibrary.ResumeLayout(false);
            this.groupLibrary.PerformLayout();
            this.groupShare.ResumeLayout(false);
            this.groupShare.PerformLayout();
            this.groupSupport.ResumeLayout(false);
            this.groupSupport.PerformLayout();
            this.groupSearch.ResumeLayout(false);
            this.groupSearch.PerformLayout();
            this.box1.ResumeLayout(false);
            this.box1.PerformLayout();
            this.tabHome.ResumeLayout(false);
            this.tabHome.PerformLayout();
            this.groupShare1.ResumeLayout(false);
            this.groupShare1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal RibbonTab tabVB;
        internal RibbonTab tabHome;
        internal RibbonGroup groupEnhance;
        internal RibbonButton EnhanceButton;
        internal RibbonButton buttonMyLibrary;
        internal RibbonGroup groupLibrary;
        internal RibbonButton buttonAbout;
        internal RibbonButton buttonAccount;
        internal RibbonButton enhanceSlides;
        internal RibbonGroup groupSupport;
        internal RibbonButton buttonFeedback;
        internal RibbonButton buttonTellFriend;
        internal RibbonMenu splitButtonLearnMore;
        internal RibbonButton buttonMoreDemo;
        internal RibbonButton buttonMoreSupport;
        internal RibbonButton buttonMoreHomepage;
        internal RibbonButton buttonMyLogo;
        internal RibbonButton buttonMyTemplates;
        internal RibbonGroup groupShare;
        internal RibbonButton buttonShareFacebook;
        internal RibbonButton buttonShareTwitter;
        internal RibbonButton buttonSlideShare;
        internal RibbonGroup groupGallery;
        internal RibbonButton buttonImageGallery;
        internal RibbonGroup groupSearch;
        internal RibbonBox box1;
        internal RibbonSeparator separator1;
        internal RibbonSeparator separator2;
        internal RibbonBox box2;
        internal RibbonLabel label2;
        internal RibbonLabel label3;
        internal RibbonButton buttonIconGallery;
        internal RibbonGroup groupShare1;
        internal RibbonButton button2;
        internal RibbonButton button3;
        internal RibbonButton button4;
        internal RibbonButton buttonSlideGallery;
        internal RibbonButton buttonSearch;
    }

    partial class ThisRibbonCollection
    {
        internal VBeeRibbon VBeeRibbon
        {
            get { return this.GetRibbon<VBeeRibbon>(); }
        }
    }
}
