// A stand-in for PowerPoint/VSTO: the Office and PowerPoint enumerations the project uses, with Office's numbers.
namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateToggle = -3, msoTriStateMixed = -2 }
    public enum MsoShapeType { msoShapeTypeMixed = -2, msoAutoShape = 1, msoCallout = 2, msoChart = 3, msoComment = 4, msoFreeform = 5, msoGroup = 6, msoEmbeddedOLEObject = 7, msoFormControl = 8, msoLine = 9, msoLinkedOLEObject = 10, msoLinkedPicture = 11, msoOLEControlObject = 12, msoPicture = 13, msoPlaceholder = 14, msoTextEffect = 15, msoMedia = 16, msoTextBox = 17, msoScriptAnchor = 18, msoTable = 19, msoCanvas = 20, msoDiagram = 21, msoInk = 22, msoInkComment = 23, msoSmartArt = 24 }
    /// <summary>
    /// Only a handful of shapes are listed here, where Office defines many more, such as the oval;
    /// a value read from a real shape that is not listed stays an unnamed number.
    /// </summary>
    public enum MsoAutoShapeType { msoShapeMixed = -2, msoShapeRectangle = 1, msoShapeRoundedRectangle = 5, msoShapeActionButtonCustom = 125, msoShapeActionButtonHome = 126, msoShapeActionButtonHelp = 127, msoShapeActionButtonInformation = 128, msoShapeActionButtonBackorPrevious = 129, msoShapeActionButtonForwardorNext = 130, msoShapeActionButtonBeginning = 131, msoShapeActionButtonEnd = 132, msoShapeActionButtonReturn = 133, msoShapeActionButtonDocument = 134, msoShapeActionButtonSound = 135, msoShapeActionButtonMovie = 136, msoShapeRound1Rectangle = 151 }
    public enum MsoAutoSize { msoAutoSizeMixed = -2, msoAutoSizeNone = 0, msoAutoSizeShapeToFitText = 1, msoAutoSizeTextToFitShape = 2 }
    public enum MsoBulletType { msoBulletMixed = -2, msoBulletNone = 0, msoBulletUnnumbered = 1, msoBulletNumbered = 2, msoBulletPicture = 3 }
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2, msoCTPDockPositionBottom = 3, msoCTPDockPositionFloating = 4 }
    public enum MsoColorType { msoColorTypeMixed = -2, msoColorTypeRGB = 1, msoColorTypeScheme = 2 }
    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }
    public enum MsoFillType { msoFillMixed = -2, msoFillSolid = 1, msoFillPatterned = 2, msoFillGradient = 3, msoFillTextured = 4, msoFillBackground = 5, msoFillPicture = 6 }
    // msoGradientPreset: the name the code uses for the preset-colours gradient.
    public enum MsoGradientColorType { msoGradientMixed = -2, msoGradientOneColor = 1, msoGradientTwoColors = 2, msoGradientPresetColors = 3, msoGradientPreset = 3, msoGradientMultiColor = 4 }
    public enum MsoGradientStyle { msoGradientMixed = -2, msoGradientHorizontal = 1, msoGradientVertical = 2, msoGradientDiagonalUp = 3, msoGradientDiagonalDown = 4, msoGradientFromCorner = 5, msoGradientFromTitle = 6, msoGradientFromCenter = 7 }
    /// <summary>
    /// These three enumerations hold only their Mixed member in this stub, while Office also names
    /// every pattern, preset gradient and preset texture.
    /// </summary>
    public enum MsoPatternType { msoPatternMixed = -2 }
    public enum MsoPresetGradientType { msoPresetGradientMixed = -2 }
    public enum MsoPresetTexture { msoPresetTextureMixed = -2 }
    public enum MsoTextureType { msoTextureTypeMixed = -2, msoTexturePreset = 1, msoTextureUserDefined = 2 }
    public enum MsoHyperlinkType { msoHyperlinkRange = 0, msoHyperlinkShape = 1, msoHyperlinkInlineShape = 2 }
    /// <summary>
    /// Only three languages are named here; Office lists one member per supported language.
    /// </summary>
    public enum MsoLanguageID { msoLanguageIDMixed = -2, msoLanguageIDEnglishUS = 1033, msoLanguageIDHebrew = 1037 }
    public enum MsoOrientation { msoOrientationMixed = -2, msoOrientationHorizontal = 1, msoOrientationVertical = 2 }
    public enum MsoParagraphAlignment { msoAlignMixed = -2, msoAlignLeft = 1, msoAlignCenter = 2, msoAlignRight = 3, msoAlignJustify = 4, msoAlignDistribute = 5, msoAlignThaiDistribute = 6, msoAlignJustifyLow = 7 }
    public enum MsoScaleFrom { msoScaleFromTopLeft = 0, msoScaleFromMiddle = 1, msoScaleFromBottomRight = 2 }
    public enum MsoTextCaps { msoCapsMixed = -2, msoNoCaps = 0, msoSmallCaps = 1, msoAllCaps = 2 }
    public enum MsoTextDirection { msoTextDirectionMixed = -2, msoTextDirectionLeftToRight = 1, msoTextDirectionRightToLeft = 2 }
    public enum MsoTextOrientation { msoTextOrientationMixed = -2, msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2, msoTextOrientationDownward = 3, msoTextOrientationVerticalFarEast = 4, msoTextOrientationVertical = 5, msoTextOrientationHorizontalRotatedFarEast = 6 }
    public enum MsoTextUnderlineType { msoUnderlineMixed = -2, msoNoUnderline = 0, msoUnderlineWords = 1, msoUnderlineSingleLine = 2, msoUnderlineDoubleLine = 3, msoUnderlineHeavyLine = 4, msoUnderlineDottedLine = 5, msoUnderlineDottedHeavyLine = 6, msoUnderlineDashLine = 7, msoUnderlineDashHeavyLine = 8, msoUnderlineDashLongLine = 9, msoUnderlineDashLongHeavyLine = 10, msoUnderlineDotDashLine = 11, msoUnderlineDotDashHeavyLine = 12, msoUnderlineDotDotDashLine = 13, msoUnderlineDotDotDashHeavyLine = 14, msoUnderlineWavyLine = 15, msoUnderlineWavyHeavyLine = 16, msoUnderlineWavyDoubleLine = 17 }
    public enum MsoZOrderCmd { msoBringToFront = 0, msoSendToBack = 1, msoBringForward = 2, msoSendBackward = 3, msoBringInFrontOfText = 4, msoSendBehindText = 5 }
    /// <summary>
    /// Only two effects are named here; Office lists a long set of animation effects.
    /// </summary>
    public enum MsoAnimEffect { msoAnimEffectCustom = 0, msoAnimEffectAppear = 1 }
    public enum MsoHorizontalAnchor { msoHorizontalAnchorMixed = -2, msoAnchorNone = 1, msoAnchorCenter = 2 }
    public enum MsoVerticalAnchor { msoVerticalAnchorMixed = -2, msoAnchorTop = 1, msoAnchorTopBaseline = 2, msoAnchorMiddle = 3, msoAnchorBottom = 4, msoAnchorBottomBaseLine = 5 }
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpActionType { ppActionMixed = -2, ppActionNone = 0, ppActionNextSlide = 1, ppActionPreviousSlide = 2, ppActionFirstSlide = 3, ppActionLastSlide = 4, ppActionLastSlideViewed = 5, ppActionEndShow = 6, ppActionHyperlink = 7, ppActionRunMacro = 8, ppActionRunProgram = 9, ppActionNamedSlideShow = 10, ppActionOLEVerb = 11, ppActionPlay = 12 }
    public enum PpAdvanceMode { ppAdvanceModeMixed = -2, ppAdvanceOnClick = 1, ppAdvanceOnTime = 2 }
    public enum PpAfterEffect { ppAfterEffectMixed = -2, ppAfterEffectNothing = 0, ppAfterEffectHide = 1, ppAfterEffectDim = 2, ppAfterEffectHideOnClick = 3 }
    public enum PpAutoSize { ppAutoSizeMixed = -2, ppAutoSizeNone = 0, ppAutoSizeShapeToFitText = 1 }
    public enum PpBorderType { ppBorderTop = 1, ppBorderLeft = 2, ppBorderBottom = 3, ppBorderRight = 4, ppBorderDiagonalDown = 5, ppBorderDiagonalUp = 6 }
    public enum PpBulletType { ppBulletMixed = -2, ppBulletNone = 0, ppBulletUnnumbered = 1, ppBulletNumbered = 2, ppBulletPicture = 3 }
    public enum PpChartUnitEffect { ppChartUnitEffectMixed = -2, ppAnimateBySeries = 1, ppAnimateByCategory = 2, ppAnimateBySeriesElements = 3, ppAnimateByCategoryElements = 4, ppAnimateChartAllAtOnce = 5 }
    public enum PpDirection { ppDirectionMixed = -2, ppDirectionLeftToRight = 1, ppDirectionRightToLeft = 2 }
    public enum PpMediaType { ppMediaTypeMixed = -2, ppMediaTypeOther = 1, ppMediaTypeSound = 2, ppMediaTypeMovie = 3 }
    public enum PpMouseActivation { ppMouseClick = 1, ppMouseOver = 2 }
    public enum PpParagraphAlignment { ppAlignmentMixed = -2, ppAlignLeft = 1, ppAlignCenter = 2, ppAlignRight = 3, ppAlignJustify = 4, ppAlignDistribute = 5, ppAlignThaiDistribute = 6, ppAlignJustifyLow = 7 }
    public enum PpPlaceholderType { ppPlaceholderMixed = -2, ppPlaceholderTitle = 1, ppPlaceholderBody = 2, ppPlaceholderCenterTitle = 3, ppPlaceholderSubtitle = 4, ppPlaceholderVerticalTitle = 5, ppPlaceholderVerticalBody = 6, ppPlaceholderObject = 7, ppPlaceholderChart = 8, ppPlaceholderBitmap = 9, ppPlaceholderMediaClip = 10, ppPlaceholderOrgChart = 11, ppPlaceholderTable = 12, ppPlaceholderSlideNumber = 13, ppPlaceholderHeader = 14, ppPlaceholderFooter = 15, ppPlaceholderDate = 16, ppPlaceholderVerticalObject = 17, ppPlaceholderPicture = 18 }
    /// <summary>
    /// Only three save formats are named here; PowerPoint defines many more, among them PDF and
    /// picture formats.
    /// </summary>
    public enum PpSaveAsFileType { ppSaveAsPresentation = 1, ppSaveAsDefault = 11, ppSaveAsOpenXMLPresentation = 24 }
    public enum PpTextLevelEffect { ppAnimateLevelMixed = -2, ppAnimateLevelNone = 0, ppAnimateByFirstLevel = 1, ppAnimateBySecondLevel = 2, ppAnimateByThirdLevel = 3, ppAnimateByFourthLevel = 4, ppAnimateByFifthLevel = 5, ppAnimateByAllLevels = 16 }
    public enum PpTextStyleType { ppDefaultStyle = 1, ppTitleStyle = 2, ppBodyStyle = 3 }
    public enum PpTextUnitEffect { ppAnimateUnitMixed = -2, ppAnimateByParagraph = 0, ppAnimateByWord = 1, ppAnimateByCharacter = 2 }
    public enum PpViewType { ppViewSlide = 1, ppViewSlideMaster = 2, ppViewNotesPage = 3, ppViewHandoutMaster = 4, ppViewNotesMaster = 5, ppViewOutline = 6, ppViewSlideSorter = 7, ppViewTitleMaster = 8, ppViewNormal = 9 }
    public enum PpEntryEffect
    {
        ppEffectMixed = -2, ppEffectNone = 0, ppEffectCut = 257, ppEffectCutThroughBlack = 258, ppEffectRandom = 513,
        ppEffectBlindsHorizontal = 769, ppEffectBlindsVertical = 770, ppEffectCheckerboardAcross = 1025, ppEffectCheckerboardDown = 1026,
        ppEffectCoverLeft = 1281, ppEffectCoverUp = 1282, ppEffectCoverRight = 1283, ppEffectCoverDown = 1284,
        ppEffectCoverLeftUp = 1285, ppEffectCoverRightUp = 1286, ppEffectCoverLeftDown = 1287, ppEffectCoverRightDown = 1288,
        ppEffectDissolve = 1537, ppEffectFade = 1793,
        ppEffectUncoverLeft = 2049, ppEffectUncoverUp = 2050, ppEffectUncoverRight = 2051, ppEffectUncoverDown = 2052,
        ppEffectUncoverLeftUp = 2053, ppEffectUncoverRightUp = 2054, ppEffectUncoverLeftDown = 2055, ppEffectUncoverRightDown = 2056,
        ppEffectRandomBarsHorizontal = 2305, ppEffectRandomBarsVertical = 2306,
        ppEffectStripsUpLeft = 2561, ppEffectStripsUpRight = 2562, ppEffectStripsDownLeft = 2563, ppEffectStripsDownRight = 2564,
        ppEffectStripsLeftUp = 2565, ppEffectStripsRightUp = 2566, ppEffectStripsLeftDown = 2567, ppEffectStripsRightDown = 2568,
        ppEffectWipeLeft = 2817, ppEffectWipeUp = 2818, ppEffectWipeRight = 2819, ppEffectWipeDown = 2820,
        ppEffectBoxOut = 3073, ppEffectBoxIn = 3074,
        ppEffectFlyFromLeft = 3329, ppEffectFlyFromTop = 3330, ppEffectFlyFromRight = 3331, ppEffectFlyFromBottom = 3332,
        ppEffectFlyFromTopLeft = 3333, ppEffectFlyFromTopRight = 3334, ppEffectFlyFromBottomLeft = 3335, ppEffectFlyFromBottomRight = 3336,
        ppEffectPeekFromLeft = 3337, ppEffectPeekFromDown = 3338, ppEffectPeekFromRight = 3339, ppEffectPeekFromUp = 3340,
        ppEffectCrawlFromLeft = 3341, ppEffectCrawlFromUp = 3342, ppEffectCrawlFromRight = 3343, ppEffectCrawlFromDown = 3344,
        ppEffectZoomIn = 3345, ppEffectZoomInSlightly = 3346, ppEffectZoomOut = 3347, ppEffectZoomOutSlightly = 3348,
        ppEffectZoomCenter = 3349, ppEffectZoomBottom = 3350, ppEffectStretchAcross = 3351, ppEffectStretchLeft = 3352,
        ppEffectStretchUp = 3353, ppEffectStretchRight = 3354, ppEffectStretchDown = 3355, ppEffectSwivel = 3356, ppEffectSpiral = 3357,
        ppEffectSplitHorizontalOut = 3585, ppEffectSplitHorizontalIn = 3586, ppEffectSplitVerticalOut = 3587, ppEffectSplitVerticalIn = 3588,
        ppEffectFlashOnceFast = 3841, ppEffectFlashOnceMedium = 3842, ppEffectFlashOnceSlow = 3843, ppEffectAppear = 3844,
        ppEffectCircleOut = 3845, ppEffectDiamondOut = 3846, ppEffectCombHorizontal = 3847, ppEffectCombVertical = 3848,
        ppEffectFadeSmoothly = 3849, ppEffectNewsflash = 3850, ppEffectPlusOut = 3851, ppEffectPushDown = 3852,
        ppEffectPushLeft = 3853, ppEffectPushRight = 3854, ppEffectPushUp = 3855, ppEffectWedge = 3856,
        ppEffectWheel1Spoke = 3857, ppEffectWheel2Spokes = 3858, ppEffectWheel3Spokes = 3859, ppEffectWheel4Spokes = 3860,
        ppEffectWheel8Spokes = 3861, ppEffectWheelReverse1Spoke = 3862, ppEffectVortexLeft = 3863, ppEffectVortexUp = 3864,
        ppEffectVortexRight = 3865, ppEffectVortexDown = 3866, ppEffectRippleCenter = 3867, ppEffectRippleRightUp = 3868,
        ppEffectRippleLeftUp = 3869, ppEffectRippleLeftDown = 3870, ppEffectRippleRightDown = 3871,
        ppEffectGlitterDiamondLeft = 3872, ppEffectGlitterDiamondUp = 3873, ppEffectGlitterDiamondRight = 3874, ppEffectGlitterDiamondDown = 3875,
        ppEffectGlitterHexagonLeft = 3876, ppEffectGlitterHexagonUp = 3877, ppEffectGlitterHexagonRight = 3878, ppEffectGlitterHexagonDown = 3879,
        ppEffectGalleryLeft = 3880, ppEffectGalleryRight = 3881, ppEffectConveyorLeft = 3882, ppEffectConveyorRight = 3883,
        ppEffectDoorsVertical = 3884, ppEffectDoorsHorizontal = 3885, ppEffectWindowsVertical = 3886, ppEffectWindowsHorizontal = 3887,
        ppEffectWarpIn = 3888, ppEffectWarpOut = 3889, ppEffectFlyThroughIn = 3890, ppEffectFlyThroughOut = 3891,
        ppEffectFlyThroughInBounce = 3892, ppEffectFlyThroughOutBounce = 3893, ppEffectRevealSmoothLeft = 3894, ppEffectRevealSmoothRight = 3895,
        ppEffectRevealBlackLeft = 3896, ppEffectRevealBlackRight = 3897, ppEffectHoneycomb = 3898, ppEffectFerrisWheelLeft = 3899,
        ppEffectFerrisWheelRight = 3900, ppEffectSwitchLeft = 3901, ppEffectSwitchUp = 3902, ppEffectSwitchRight = 3903,
        ppEffectSwitchDown = 3904, ppEffectFlipLeft = 3905, ppEffectFlipUp = 3906, ppEffectFlipRight = 3907, ppEffectFlipDown = 3908,
        ppEffectFlashbulb = 3909, ppEffectShredStripsIn = 3910, ppEffectShredStripsOut = 3911, ppEffectShredRectangleIn = 3912,
        ppEffectShredRectangleOut = 3913, ppEffectCubeLeft = 3914, ppEffectCubeUp = 3915, ppEffectCubeRight = 3916, ppEffectCubeDown = 3917,
        ppEffectRotateLeft = 3918, ppEffectRotateUp = 3919, ppEffectRotateRight = 3920, ppEffectRotateDown = 3921,
        ppEffectBoxLeft = 3922, ppEffectBoxUp = 3923, ppEffectBoxRight = 3924, ppEffectBoxDown = 3925,
        ppEffectOrbitLeft = 3926, ppEffectOrbitUp = 3927, ppEffectOrbitRight = 3928, ppEffectOrbitDown = 3929,
        ppEffectPanLeft = 3930, ppEffectPanUp = 3931, ppEffectPanRight = 3932, ppEffectPanDown = 3933
    }
}
