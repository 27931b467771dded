/*
 * Callback signatures for progress, opening or adding presentations, completion with error
 * details, and cleanup.
 */
using System;

namespace N_EngineGlobals
{
    public delegate void AnalysisEvent(int percent, String message);

    public delegate void OpenPresentation(String filename);

    public delegate void AddPresentation();

    public delegate void ProcessingDoneEvent(bool isException, String errMessage);

    public delegate void CleanPrevPres();
}
