using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ClientComServices;
using ClientUtilities;
using Microsoft.Office.Interop.PowerPoint;
using N_Analyzer;
using N_Builder;
using N_Cleaner;
using N_Database;
using N_Design;
using N_Designer;
using N_EngineGlobals;
using N_ExtraGlobals;
using N_Extractor;
using N_Normalizer;
using N_Presentation;

namespace N_Engine
{
    /// <summary>
    /// Runs an enhance on a worker thread: Extractor -> Cleaner -> Normalizer -> Analyzer -> Designer
    /// -> download of the design files into the temp folder -> Builder. A redesign of one slide
    /// (GUIparams._redesignSlideNum) reuses the presentation model and designer of the last full run.
    /// Progress goes out through AnalysisEvent, the end through ProcessingDoneEvent; a stopped run
    /// ends in the userAbort callback.
    /// </summary>
    public class Engine
    {
        private readonly Microsoft.Office.Interop.PowerPoint.Application _application;
        private readonly Action _userAbort;
        private readonly object _lock = new object();

        private Pr_Presentation _presentation;
        private Designer _designer;
        private string _origPresentationName;
        private string _title; // the saved presentation's, read by the share hub once the window has let the model go
        private Thread _thread;

        public bool _isDuringEnhance = false;

        public Engine(Microsoft.Office.Interop.PowerPoint.Application application, Action userAbort)
        {
            _application = application;
            _userAbort = userAbort;
        }

        /// <summary>
        /// Starts the run and returns at once; false when there is nothing to enhance (no slides, or a
        /// slide redesign with no earlier run to reuse).
        /// </summary>
        public bool engineer(AnalysisEvent analysisEvent, ProcessingDoneEvent doneEvent, AddPresentation addPresentation,
                             OpenPresentation openPresentation, CleanPrevPres cleanPrevPres, ClientComService comService,
                             Database database, Presentation origPres, string name, string path)
        {
            if (origPres == null || origPres.Slides.Count == 0)
                return false;
            if (GUIparams._redesignSlideNum != -1 && (_presentation == null || _designer == null))
                return false;

            lock (_lock)
            {
                if (_isDuringEnhance)
                    return false;
                _isDuringEnhance = true;
            }
            ExtraGlobals._stopEnhance = false;
            _origPresentationName = name;
            _thread = new Thread(() => run(analysisEvent, doneEvent, addPresentation, openPresentation, cleanPrevPres, comService, database, origPres, name, path));
            _thread.Name = "Enhance";
            _thread.IsBackground = true;
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            return true;
        }

        private void run(AnalysisEvent analysisEvent, ProcessingDoneEvent doneEvent, AddPresentation addPresentation,
                         OpenPresentation openPresentation, CleanPrevPres cleanPrevPres, ClientComService comService,
                         Database database, Presentation origPres, string name, string path)
        {
            bool doneSent = false;
            ProcessingDoneEvent done = (isException, errMessage) =>
            {
                doneSent = true;
                lock (_lock) { _isDuringEnhance = false; }
                doneEvent(isException, errMessage);
            };
            try
            {
                if (GUIparams._redesignSlideNum == -1)
                {
                    _presentation = null;
                    analysisEvent(0, "Reading Presentation...");
                    // Malformed link addresses are removed first: the builder writes every extracted
                    // address back, and a malformed one fails there.
                    BadLinks.findBadLinks(origPres);
                    if (BadLinks.getNumBadLinks() > 0)
                        Log.WriteLine(Log.MsgType.WARNING, "Removed " + BadLinks.getNumBadLinks() + " bad hyperlinks");

                    Pr_Presentation presentation = new Extractor(origPres, false, analysisEvent, name, path).extract(GUIparams._maintainImages, GUIparams._maintainTheme);
                    if (isStopped(done, cleanPrevPres))
                        return;
                    if (presentation == null)
                    {
                        done(true, "Cannot read the presentation");
                        return;
                    }
                    analysisEvent(20, "Cleaning Presentation...");
                    new Cleaner().clean(presentation);
                    if (isStopped(done, cleanPrevPres))
                        return;
                    analysisEvent(30, "Normalizing Presentation...");
                    new Normalizer(GUIparams._maintainImages).Normalize(presentation);
                    if (isStopped(done, cleanPrevPres))
                        return;
                    analysisEvent(40, "Analyzing Presentation...");
                    new Analyzer(database).analyze(presentation);
                    if (isStopped(done, cleanPrevPres))
                        return;
                    _designer = new Designer(database, analysisEvent);
                    _presentation = presentation;
                }

                _designer.design(_presentation);
                if (isStopped(done, cleanPrevPres))
                    return;

                if (GUIparams._redesignSlideNum == -1)
                    analysisEvent(80, "Downloading Design Files...");
                if (!downloadFiles(comService, _presentation._designInfo.FilesToDownload, done))
                    return;
                if (isStopped(done, cleanPrevPres))
                    return;

                new Builder(_application, origPres, analysisEvent, comService.GetUsername()).build(_presentation, done, addPresentation, openPresentation, cleanPrevPres);
                // The builder returns without the done event when it was stopped.
                if (!doneSent && !isStopped(done, cleanPrevPres))
                    done(true, "The build ended without a result");
            }
            catch (Exception e)
            {
                Log.WriteError("Enhance failed", e);
                if (!doneSent && !isStopped(done, cleanPrevPres))
                    done(true, e.Message);
            }
            finally
            {
                lock (_lock) { _isDuringEnhance = false; }
            }
        }

        /// <summary>
        /// Each file on the server goes to the temp folder under its own name, where the builder
        /// reads it.
        /// </summary>
        private bool downloadFiles(ClientComService comService, HashSet<string> files, ProcessingDoneEvent done)
        {
            if (files == null)
                return true;
            // The designer's TextStatistic made a TextBox on this thread, which installs a WinForms
            // context here: WebClient would post its completion to this thread, blocked waiting for it.
            SynchronizationContext.SetSynchronizationContext(null);
            foreach (string file in files)
            {
                if (ExtraGlobals._stopEnhance)
                    return true;
                string local = EngineSettings.TempDirectory + Path.GetFileName(file.Replace('\\', '/'));
                if (!comService._httpFileService.Downloadfile(file, local))
                {
                    done(true, "Cannot download " + file + ". " + comService._httpFileService.GetErrorMsg());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A stopped run leaves no new presentation, reports its end and calls userAbort.
        /// </summary>
        private bool isStopped(ProcessingDoneEvent done, CleanPrevPres cleanPrevPres)
        {
            if (!ExtraGlobals._stopEnhance)
                return false;
            Log.WriteLine(Log.MsgType.IMPORTANT, "Enhance stopped");
            try
            {
                if (NewPresentation._newPres != null)
                    cleanPrevPres();
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Cannot close the new presentation after stop. Error = " + e.Message);
            }
            done(true, "Enhance stopped");
            _userAbort();
            return true;
        }

        /// <summary>
        /// Asks the running steps to stop (each polls ExtraGlobals._stopEnhance); the run then ends in
        /// userAbort. With no run going, userAbort is called at once.
        /// </summary>
        public void stop()
        {
            bool running;
            lock (_lock)
            {
                ExtraGlobals._stopEnhance = true;
                running = _isDuringEnhance;
            }
            if (!running)
                _userAbort();
        }

        public void freeMemory()
        {
            if (_designer != null)
                _designer.freeMemory();
            if (_presentation != null)
                _presentation.freeMemory();
            Builder.clearMem();
        }

        public void nullPresentation()
        {
            _presentation = null;
            _designer = null;
            NewPresentation._newPres = null;
        }

        /// <summary>
        /// Asks where to save the new presentation; null when the user cancels or the save fails.
        /// </summary>
        public string savePresentation()
        {
            if (NewPresentation._newPres == null)
                return null;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PowerPoint Presentation (*.pptx)|*.pptx";
                dialog.FileName = Path.GetFileNameWithoutExtension(_origPresentationName ?? "Presentation") + " - enhanced.pptx";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                try
                {
                    NewPresentation._newPres.SaveAs(dialog.FileName);
                    // The share form shows the first slide's thumbnail and deletes it on exit. It goes to the
                    // system's temp folder: the enhance window empties its own temp folder when it closes.
                    NewPresentation._fbThumbFilename = Path.Combine(Path.GetTempPath(), "publish_" + new Random().Next(5000) + ".png");
                    NewPresentation._newPres.Slides[1].Export(NewPresentation._fbThumbFilename, "PNG", 240, 180);
                    _title = getPresentationTitle();
                    return dialog.FileName;
                }
                catch (Exception e)
                {
                    Log.WriteLine(Log.MsgType.ERROR, "Cannot save the presentation. Error = " + e.Message);
                    return null;
                }
            }
        }

        public int getNumberOfSlides()
        {
            return NewPresentation._newPres == null ? 0 : NewPresentation._newPres.Slides.Count;
        }

        /// <summary>
        /// The first title found in the slides (after the save, the one found then), else the original's file name.
        /// </summary>
        public string getPresentationTitle()
        {
            if (_presentation == null && _title != null)
                return _title;
            if (_presentation != null)
            {
                foreach (Pr_Slide slide in _presentation._pSlides)
                {
                    foreach (Pr_SlideObject obj in slide._pObjects)
                    {
                        Pr_Text text = obj is Pr_Title ? ((Pr_Title)obj).Text : obj is Pr_CenterTitle ? ((Pr_CenterTitle)obj).Text : null;
                        if (text != null && text.getTextAsStrings(0).Count > 0)
                            return string.Join(" ", text.getTextAsStrings(0)).Trim();
                    }
                }
            }
            return Path.GetFileNameWithoutExtension(_origPresentationName ?? "");
        }

        /// <summary>
        /// The current design of a slide (1-based) as a line of text for designer mode.
        /// </summary>
        public string getDesignerInfo(int slideNum)
        {
            De_Slide info = getSlideDesign(slideNum);
            if (info == null || info._currentDesign == null)
                return "";
            DeC_SlideDesignMatch design = info._currentDesign;
            string layout = design._layout == null ? "No Layout" : design._layout.Filename + " (ID " + design._layout.LayoutID + ", style " + design._layout.StyleID + ")";
            return "Slide " + slideNum + ": " + layout + ", " + design._pictureState + ", images " + (design._images == null ? 0 : design._images.Count);
        }

        /// <summary>
        /// True when the slide (1-based) shows a copy of the original rather than a designed layout.
        /// </summary>
        public bool isCopiedSlide(int slideNum, out bool notSelected, out bool userCopy, out bool nullLayout)
        {
            De_Slide info = getSlideDesign(slideNum);
            DeC_SlideDesignMatch design = info == null ? null : info._currentDesign;
            notSelected = design != null && design._pictureState == PictureState.SLIDE_NOT_SELECTED;
            userCopy = design != null && design._userCopy != UserCopy.NO;
            nullLayout = info == null || info._layout == null;
            return notSelected || userCopy || nullLayout || info._layout._copySlide;
        }

        private De_Slide getSlideDesign(int slideNum)
        {
            if (_presentation == null || slideNum < 1 || slideNum > _presentation._pSlides.Count)
                return null;
            return _presentation._pSlides[slideNum - 1]._designInfo;
        }
    }
}
