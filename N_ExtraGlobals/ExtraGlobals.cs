namespace N_ExtraGlobals
{
    /// <summary>
    /// State shared by the engine's stages beyond N_EngineGlobals.
    /// </summary>
    public static class ExtraGlobals
    {
        /// <summary>
        /// A request to stop the running enhance (set when the user stops it or switches
        /// presentation); the analyzer, designer, builder and extractor check it between steps.
        /// </summary>
        public static volatile bool _stopEnhance = false;
    }
}
