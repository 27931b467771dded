/*
 * Holds the data model for slide designs: layout objects with position and size, themes, color
 * schemes, and a match that pairs a chosen layout with scored images. DeC_LayoutData is filled
 * from flat LayoutObjectData and LayoutSmartArtData records through addObject. addObject parses
 * each record's type string and builds a typed layout object, updating the layout's isSmartArt and
 * ImageType flags as it goes. SmartArt size strings become per-bullet-count entries that
 * getSmartArtPicSize and getSmartArtTextSize look up later. Scored images and layouts sort from
 * highest to lowest score, and DeC_SchemeData maps transition names to PowerPoint entry effects
 * according to the configured PowerPoint version.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ClientUtilities;
using N_WordNetHelper;
using N_EngineGlobals;

namespace N_Design
{
    /// <summary>
    /// Empty base for De_SmartArt, De_Picture and De_TextBox; it carries no state of its own.
    /// </summary>
    public class De_SlideObject
    {

        public De_SlideObject()
        {
        }


    }

    public class De_SmartArt : De_SlideObject
    {
        public De_SmartArt()
        {

        }



    }

    /// <summary>
    /// Describes one picture by file, size, id and cutout; _fromDisk is not set by either
    /// constructor, so it stays false unless a caller assigns it.
    /// </summary>
    public class De_Picture : De_SlideObject
    {
        public string _filename;
        public float _width;
        public float _height;
        public int _id;
        public DeC_ImageData.EnumCutout _cutout;
        public bool _fromDisk;

        /// <summary>
        /// sizeX becomes _width and sizeY becomes _height.
        /// </summary>
        public De_Picture(int id, string filename, float sizeX, float sizeY, DeC_ImageData.EnumCutout cutout)
        {
            _id = id;
            _width = sizeX;
            _height = sizeY;
            _filename = filename;
            _cutout = cutout;
        }


        public De_Picture()
        {
        }
    }

    /// <summary>
    /// Base for design objects that tags each one with an ObjectType; code below casts on that tag,
    /// so Type must match the subclass (getSmartArtPicSize casts any SMART_ART object to
    /// DeTa_SmartArt).
    /// </summary>
    public class De_Object : N_EngineGlobals.THData
    {
        public N_EngineGlobals.ObjectType Type { get; set; }
        public De_Object(N_EngineGlobals.ObjectType type)
        {
            Type = type;
        }
    }

    /// <summary>
    /// Always tagged THEME; stores the theme file and id, the table style name and id, and whether
    /// the template is kept.
    /// </summary>
    public class DeC_theme : De_Object
    {
        public string _themeFilename;
        public int _themeID;
        public string _tableStyle;
        public int _styleID;
        public bool _isKeepTemplate;


        public DeC_theme(string filename, int id, string tableStyle, int styleID, bool keepTemplate)
            : base(ObjectType.THEME)
        {
            _themeFilename = filename;
            _themeID = id;
            _tableStyle = tableStyle;
            _styleID = styleID;
            _isKeepTemplate = keepTemplate;
        }
    }

    /// <summary>
    /// Positioned layout object; constructors take geometry in the order top, left, width, height,
    /// and every constructor starts MatchSlideObjectID at 0.
    /// </summary>
    public class DeTa_LayoutObject : De_Object
    {
        public float _top;
        public float _left;
        public float _width;
        public float _height;
        public int ID;
        public N_EngineGlobals.SpecialType _specialType;
        public int MatchSlideObjectID;

        public DeTa_LayoutObject(N_EngineGlobals.ObjectType type, int id, float t, float l, float w, float h)
            : base(type)
        {
            ID = id;
            _top = t;
            _left = l;
            _width = w;
            _height = h;
            MatchSlideObjectID = 0;


       }

        /// <summary>
        /// Only this constructor sets _specialType; the other two leave it at the enum's default
        /// value.
        /// </summary>
        public DeTa_LayoutObject(N_EngineGlobals.ObjectType type, int id, float t, float l, float w, float h, N_EngineGlobals.SpecialType specialType)
            : base(type)
        {
            ID = id;
            _top = t;
            _left = l;
            _width = w;
            _height = h;
            _specialType = specialType;
            MatchSlideObjectID = 0;


        }



        /// <summary>
        /// Builds a zero-sized object at the origin with ID 0.
        /// </summary>
        public DeTa_LayoutObject(N_EngineGlobals.ObjectType type)
            : base(type)
        {
            ID = 0;
            _top = 0;
            _left = 0;
            _width = 0;
            _height = 0;
            MatchSlideObjectID = 0;


        }


    }

    /// <summary>
    /// FontSize and FontStyle start at 0; addTitle overwrites both from the source record.
    /// </summary>
    public class DeTa_Title : DeTa_LayoutObject
    {
        public int FontSize;
        public int FontStyle;

        public DeTa_Title(int id, float top, float left, float width, float height)
            : base(ObjectType.TITLE, id, top, left, width, height)
        {
            FontSize = 0;
            FontStyle = 0;
        }
    }

    /// <summary>
    /// Text box whose font fields start at 0 and whose bullet sign starts as NAType until
    /// addTextBox copies the record's values.
    /// </summary>
    public class DeTa_TextBox : DeTa_LayoutObject
    {
        public int _fontSize;
        public int _fontStyle;
        public N_EngineGlobals.BulletSignType _bulletSignType;

        public DeTa_TextBox(int id, float top, float left, float width, float height)
            : base(ObjectType.TEXT_BOX, id, top, left, width, height)
        {

            _fontSize = 0;
            _fontStyle = 0;
            _bulletSignType = BulletSignType.NAType;
        }

        /// <summary>
        /// Lets subclasses such as DeTa_PunchTextBox pass their own ObjectType while keeping the
        /// same font and bullet defaults.
        /// </summary>
        public DeTa_TextBox(N_EngineGlobals.ObjectType type, int id, float top, float left, float width, float height)
            : base(type, id, top, left, width, height)
        {

            _fontSize = 0;
            _fontStyle = 0;
            _bulletSignType = BulletSignType.NAType;
        }
    }

    public class DeTa_SubTitle : DeTa_LayoutObject
    {
        public int FontSize;
        public int FontStyle;

        public DeTa_SubTitle(int id, float top, float left, float width, float height)
            : base(ObjectType.SUBTITLE, id, top, left, width, height)
        {
            FontSize = 0;
            FontStyle = 0;
        }

    }


    /// <summary>
    /// Pairs image data with a score; CompareTo is reversed so List.Sort orders highest score
    /// first, e.g. scores 0.2, 0.9 and 0.5 sort to 0.9, 0.5, 0.2.
    /// </summary>
    public class DeC_ScoredImage : IComparable<DeC_ScoredImage>
    {
        public DeC_ImageData _imageData;
        public float _score;


        public int CompareTo(DeC_ScoredImage other)
        {
            // Comparing other against this, instead of this against other, is what makes the order
            // descending.
            return other._score.CompareTo(_score);
        }

        public void freeMemory()
        {
        }
    }

    /// <summary>
    /// Result of matching a slide to a design: the layout, the images chosen for it, the picture
    /// state, the user copy and two flags; _images starts as an empty list.
    /// </summary>
    public class DeC_SlideDesignMatch
    {
        public DeC_LayoutData _layout;
        public List<DeC_ScoredImage> _images;

        public N_EngineGlobals.PictureState _pictureState;


        public UserCopy _userCopy;
        public bool _retainColors;
        public bool _suppressAnimation;


        public DeC_SlideDesignMatch()
        {
            _images = new List<DeC_ScoredImage>();
        }

        /// <summary>
        /// Two matches are equal when their layouts share a LayoutID and their image lists have the
        /// same count with every filename here found somewhere in the other list, in any order.
        /// _pictureState, _userCopy and both flags are not compared. Because membership is checked
        /// in one direction only, [a, a] compared with [a, b] counts as equal.
        /// </summary>
        public bool equals(DeC_SlideDesignMatch other)
        {
            // The same instance is equal to itself, so the field checks are skipped.
            if (other == this) return true;

            // A null layout on exactly one side makes the matches unequal.
            if (other._layout == null && _layout != null) return false;
            if (other._layout != null && _layout == null) return false;

            // By here either both layouts are null or both are set, so other._layout is only
            // dereferenced when it exists.
            if (_layout != null && (other._layout.LayoutID != _layout.LayoutID)) return false;

            if (_images == null && other._images != null) return false;
            if (_images != null && other._images == null) return false;

            if (_images != null)
            {
                // Counts are compared first so the one-way membership loop below cannot pass when
                // the other list holds extra images.
                if (_images.Count != other._images.Count) return false;

                foreach (var image in _images)
                {
                    var found = false;
                    foreach (var otherImage in other._images)
                    {
                        // Strings compared with == match ordinally, so filenames differing only in
                        // case count as different images.
                        if (otherImage._imageData._filename == image._imageData._filename)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        return false;
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Clears the layout's object list and calls freeMemory on each image before emptying
        /// _images; the _layout reference itself is kept, so the match still points at a layout
        /// with no objects.
        /// </summary>
        public void freeMemory()
        {
            if (_layout != null)
            {
                _layout.freeMemory();
            }
            if (_images != null)
            {
                foreach (var image in _images)
                {
                    image.freeMemory();
                }
                _images.Clear();
            }
        }
    }

    /// <summary>
    /// Tagged LAYOUT; the constructor parameters share the property names, so the assignments need
    /// this to reach the properties.
    /// </summary>
    public class DeC_Layout : De_Object
    {
        public string _layoutFilename { get; set; }
        public bool _isSmartArt { get; set; }
        public DeC_Layout(string _layoutFilename, bool _isSmartArt)
            : base(ObjectType.LAYOUT)
        {
            this._layoutFilename = _layoutFilename;
            this._isSmartArt = _isSmartArt;

        }

    }

    /// <summary>
    /// SmartArt layout object that adds the PowerPoint diagram kind, the picture kind, a bullet
    /// limit, font settings, a table of sizes keyed by bullet count, and an optional picture list.
    /// </summary>
    public class DeTa_SmartArt : DeTa_LayoutObject
    {
        public enum PPTSmartArtTypes
        {
            Unkown,
            BasicBlockList,
            PictureCaptionList,
            VerticalBulletList,
            VerticalBoxList,
            HorizontalBulletList,
            PictureAccentList,
            BendingPictureAccentList,
            StackedList,
            DetailedProcess,
            GroupedList,
            HorizontalPictureList,
            ContinuousPictureList,
            VerticalPictureList,
            VerticalPictureAccentList,
            VerticalBlockList,
            VerticalChevronList,
            VerticalArrowList,
            TrapezoidList,
            TableList,
            SegmentedProcess,
            PyramidList,
            TargetList,
            HierarchyList,
            TableHierarchy,
            // Kinds the designer lets a picture list into that have no member above.
            HIERARCHY, BACKGROUND_LIST, BACKGROUND_HORIZ, TABLE_VERT, TABLE_HORIZ
        }

        public enum SmartArtPicType
        {
            BULLETS,
            NONE,
            UNKOWN,
            // The designer's picture-bearing kinds (BULLETS is a bullets-only diagram).
            MANY, BULLET
        };
        public enum SmartArtGroups
        {
            NA,             // used when not smart art but want to set a textbox to this property
            Unkown,
            BlockList,
            VerticalList,
            HorizontalList,
            VERTICAL_TABLE,
            BASIC_MATRIX,
            GEN
        }
        /// <summary>
        /// Not set in the constructor, so it holds the first member, Unkown, until addSmartArt
        /// assigns it.
        /// </summary>
        public PPTSmartArtTypes PPTSmartArtType;
        public SmartArtPicType PictureType;
        public int MaxBullets;
        public int FontSize;
        public int FontStyle;
        /// <summary>
        /// Left null by the constructor; addSmartArt always assigns it, and the size lookups on
        /// DeC_LayoutData iterate it, so a DeTa_SmartArt built any other way needs it set before
        /// those lookups run.
        /// </summary>
        public List<N_EngineGlobals.SAsizeInfo> _sizeInfo;
        public List<De_Picture> PictureList;


        /// <summary>
        /// PictureList starts null rather than empty, and PictureType starts UNKOWN.
        /// </summary>
        public DeTa_SmartArt(int id, float top, float left, float width, float height)
            : base(ObjectType.SMART_ART, id, top, left, width, height)
        {
            PictureType = SmartArtPicType.UNKOWN;
            MaxBullets = 0;
            PictureList = null;
            FontSize = 0;
            FontStyle = 0;
        }


        #region Helper Methods
        /// <summary>
        /// Enum.Parse here is case-sensitive, so "bullets" fails and falls back to UNKOWN with an
        /// error logged. The catch also absorbs a null argument. A numeric string such as "7"
        /// parses without error even when no member has that value.
        /// </summary>
        public static DeTa_SmartArt.SmartArtPicType SmartArtPicType_ConvertStr(string type)
        {

            try
            {
                return (DeTa_SmartArt.SmartArtPicType)Enum.Parse(typeof(DeTa_SmartArt.SmartArtPicType), type);
            }
            catch
            {
                Log.WriteLine(Log.MsgType.Error, "UnKnown SmartArt Pic Type. pic type=" + type);
                return DeTa_SmartArt.SmartArtPicType.UNKOWN;
            }
        }
        /// <summary>
        /// Same conversion as above for the diagram kind, falling back to Unkown and logging an
        /// error when the name is not a member.
        /// </summary>
        public static DeTa_SmartArt.PPTSmartArtTypes PPTSmartArtTypes_ConvertStr(string type)
        {
            try
            {
                return (DeTa_SmartArt.PPTSmartArtTypes)Enum.Parse(typeof(DeTa_SmartArt.PPTSmartArtTypes), type);
            }
            catch
            {
                Log.WriteLine(Log.MsgType.Error, "UnKnown SmartArt Type. type=" + type);
                return DeTa_SmartArt.PPTSmartArtTypes.Unkown;
            }
        }
        /// <summary>
        /// Maps diagram kinds to three groups. Unkown, TableList, HierarchyList, TableHierarchy and
        /// the five upper-case kinds reach the default, which logs a warning and returns Unkown.
        /// NA, VERTICAL_TABLE, BASIC_MATRIX and GEN are never returned here.
        /// </summary>
        public static DeTa_SmartArt.SmartArtGroups GetSmartArtGroup(PPTSmartArtTypes type)
        {
            switch (type)
            {
                case PPTSmartArtTypes.BasicBlockList:
                case PPTSmartArtTypes.PictureCaptionList:
                case PPTSmartArtTypes.BendingPictureAccentList:
                    return SmartArtGroups.BlockList;
                case PPTSmartArtTypes.VerticalBulletList:
                case PPTSmartArtTypes.VerticalBoxList:
                case PPTSmartArtTypes.VerticalPictureList:
                case PPTSmartArtTypes.VerticalPictureAccentList:
                case PPTSmartArtTypes.VerticalBlockList:
                case PPTSmartArtTypes.VerticalChevronList:
                case PPTSmartArtTypes.VerticalArrowList:
                case PPTSmartArtTypes.SegmentedProcess:
                case PPTSmartArtTypes.PyramidList:
                case PPTSmartArtTypes.TargetList:
                    return SmartArtGroups.VerticalList;
                case PPTSmartArtTypes.HorizontalBulletList:
                case PPTSmartArtTypes.PictureAccentList:
                case PPTSmartArtTypes.StackedList:
                case PPTSmartArtTypes.DetailedProcess:
                case PPTSmartArtTypes.GroupedList:
                case PPTSmartArtTypes.HorizontalPictureList:
                case PPTSmartArtTypes.ContinuousPictureList:
                case PPTSmartArtTypes.TrapezoidList:
                    return SmartArtGroups.HorizontalList;
                default:
                    Log.WriteLine(Log.MsgType.Warning, "Could not find group to SmartArt. type= " + type);
                    return SmartArtGroups.Unkown;
            }
        }
        #endregion

    }

    /// <summary>
    /// Scheme descriptor with theme file, path, background, fonts, table style, text, price tier
    /// and two optional slide transitions, one for each PowerPoint version range.
    /// </summary>
    public class DeC_SchemeData
    {
        public int _schemeID;
        public int _mood;
        public string _themeFilename;
        public string _themePath;
        public string _background;
        public string _headerFontName;
        public string _bodyFontName;
        public string _tableStyle;
        public string _title;
        public string _description;
        public PriceTypeEnum _priceType;
        /// <summary>
        /// Null until setTransitions finds a matching effect name, and it stays null on older
        /// versions or unknown names.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.PpEntryEffect? _transition2007;
        public Microsoft.Office.Interop.PowerPoint.PpEntryEffect? _transition2010;

        /// <summary>
        /// Trims and lowercases before matching, so "  Premium " gives Premium; any other text
        /// gives None, while a null string throws when Trim is called.
        /// </summary>
        public static PriceTypeEnum GetPriceType(string priceType)
        {
            switch (priceType.Trim().ToLower())
            {
                case "free":
                    return PriceTypeEnum.Free;
                case "premium":
                    return PriceTypeEnum.Premium;
                default:
                    return PriceTypeEnum.None;
            }
        }

        /// <summary>
        /// The configured PowerPoint version decides which field is written. Versions 12 and 13 set
        /// only _transition2007, 14 and above set only _transition2010, and anything below 12 sets
        /// neither. Each name gets the "ppEffect" prefix, so "Fade" is looked up as ppEffectFade.
        /// An unknown name leaves the field null and logs an error.
        /// </summary>
        public void setTransitions(string transition2007, string transition2010)
        {
            if (EngineSettings._pptVersion >= 12 && EngineSettings._pptVersion < 14)
            {
                _transition2007 = convertTransitionString("ppEffect" + transition2007);

                if (_transition2007.HasValue == false)
                {
                    Log.WriteLine(Log.MsgType.Error, "Illegal PowerPoint 2007 transition: " + transition2007);
                }
            }

            if (EngineSettings._pptVersion >= 14)
            {
                _transition2010 = convertTransitionString("ppEffect" + transition2010);

                if (_transition2010.HasValue == false)
                {
                    Log.WriteLine(Log.MsgType.Error, "Illegal PowerPoint 2010 transition: " + transition2010);
                }
            }
        }

        /// <summary>
        /// Enum.IsDefined with a string is case-sensitive, so a mis-cased name returns null even
        /// though the Parse call would have ignored case.
        /// </summary>
        private static Microsoft.Office.Interop.PowerPoint.PpEntryEffect? convertTransitionString(string transition)
        {
            Microsoft.Office.Interop.PowerPoint.PpEntryEffect? effect = null;
            if (Enum.IsDefined(typeof(Microsoft.Office.Interop.PowerPoint.PpEntryEffect), transition))
            {
                effect = (Microsoft.Office.Interop.PowerPoint.PpEntryEffect)Enum.Parse(typeof(Microsoft.Office.Interop.PowerPoint.PpEntryEffect), transition, true);
            }
            return effect;
        }


    }

    /// <summary>
    /// Slide text box that records which SmartArt group it belongs to.
    /// </summary>
    public class De_TextBox : De_SlideObject
    {
        public DeTa_SmartArt.SmartArtGroups SmartArtGroup;



        public De_TextBox()
        {

        }

    }

    /// <summary>
    /// Center title tagged CENTERTITLE, with font fields starting at 0 until addCenterTitle copies
    /// them from the record.
    /// </summary>
    public class DeTa_CenterTitle : DeTa_LayoutObject
    {
        public int FontSize;
        public int FontStyle;

        public DeTa_CenterTitle(int id, float top, float left, float width, float height)
            : base(ObjectType.CENTERTITLE, id, top, left, width, height)
        {
            FontSize = 0;
            FontStyle = 0;
        }
    }
    /// <summary>
    /// Reuses the type-taking DeTa_TextBox constructor so it is tagged PUNCH_TEXT_BOX while keeping
    /// the text box font and bullet fields.
    /// </summary>
    public class DeTa_PunchTextBox : DeTa_TextBox
    {
        public DeTa_PunchTextBox(int id, float top, float left, float width, float height)
            : base(ObjectType.PUNCH_TEXT_BOX, id, top, left, width, height)
        {

        }

    }

    /// <summary>
    /// Parsed layout: its identity and file, the list of positioned objects built by addObject,
    /// flags for SmartArt and picture use, and a score that sorts layouts highest first.
    /// </summary>
    public class DeC_LayoutData:IComparable<DeC_LayoutData>
    {
        public int LayoutID;
        public string Filename;
        public string Path;
        public int StyleID;
        public List<DeTa_LayoutObject> Objects;
        public bool isSmartArt;
        public N_EngineGlobals.PictureState ImageType;
        public float Score;
        public bool _copySlide;
        public string Type;     // we can use this to tell the layout type ="Section Header", "Blank", "Title Slide", "Title Only", "Two Content", "Four Content", Three Content, Title, "Title and Text","Title and Content", "Title and 2 Content",etc


        /// <summary>
        /// Reversed comparison, as in DeC_ScoredImage, so sorting puts the best-scored layout
        /// first.
        /// </summary>
        public int CompareTo(DeC_LayoutData other)
        {
            return other.Score.CompareTo(Score);
        }

        /// <summary>
        /// Type stays null here, and isTitleSlide calls ToLower on it, so Type must be assigned
        /// before that call.
        /// </summary>
        public DeC_LayoutData()
        {
            Objects = new List<DeTa_LayoutObject>();
            isSmartArt = false;
            ImageType = N_EngineGlobals.PictureState.NAType;
            Score = 0;
        }
        /// <summary>
        /// Copies the scalar fields and deep-clones each object into a new list, so the copy's
        /// objects can change without touching the source. _copySlide is not copied and is false in
        /// the clone.
        /// </summary>
        public DeC_LayoutData cloneIt()
        {
            DeC_LayoutData newObject = new DeC_LayoutData();
            newObject.LayoutID = LayoutID;
            newObject.Filename = Filename;
            newObject.Path = Path;
            newObject.StyleID = StyleID;
            newObject.isSmartArt = isSmartArt;
            newObject.ImageType = ImageType;
            newObject.Score = Score;
            newObject.Objects = new List<DeTa_LayoutObject>();
            foreach (var obj in Objects)
            {
                newObject.Objects.Add((DeTa_LayoutObject)obj.deepClone());
            }
            newObject.Type = Type;
            return newObject;
        }

        /// <summary>
        /// Converts the record's type string and routes it to the matching builder. Types with no
        /// case of their own become plain DeTa_LayoutObject entries through addCommon.
        /// </summary>
        public void addObject(LayoutObjectData layoutObject, LayoutSmartArtData layoutSmartArt)
        {
            N_EngineGlobals.ObjectType type = N_EngineGlobals.ObjectType_Func.convertString(layoutObject.ObjectType);
            switch (type)
            {
                case N_EngineGlobals.ObjectType.SMART_ART:
                    addSmartArt(layoutObject, layoutSmartArt);
                    break;
                case N_EngineGlobals.ObjectType.PICTURE:
                    addPicture(layoutObject);
                    break;
                case N_EngineGlobals.ObjectType.CENTERTITLE:
                    addCenterTitle(layoutObject);
                    break;
                case N_EngineGlobals.ObjectType.SUBTITLE:
                    addSubTitle(layoutObject);
                    break;
                case N_EngineGlobals.ObjectType.TITLE:
                    addTitle(layoutObject);
                    break;
                case N_EngineGlobals.ObjectType.TEXT_BOX:
                    addTextBox(layoutObject);
                    break;
                case N_EngineGlobals.ObjectType.PUNCH_TEXT_BOX:
                    addPunchTextBox(layoutObject);
                    break;
                case N_EngineGlobals.ObjectType.NOTE_TEXT_BOX:
                    addNoteTextBox(layoutObject);
                    break;
                default:
                    addCommon(layoutObject, type);
                    break;
            }
        }

        /// <summary>
        /// Searches SMART_ART objects in list order and stops at the first size entry whose bullet
        /// count matches. That entry's picture size is always returned in the out values, but a
        /// width of -1 marks "no picture size" and yields false. For example, an entry (3 bullets,
        /// -1, -1) gives false with width -1. No match at all gives false with both values -1.
        /// </summary>
        public bool getSmartArtPicSize(int numBullets, out float width, out float height)
        {
            foreach (var obj in Objects)
            {
                if (obj.Type == ObjectType.SMART_ART)
                {
                    DeTa_SmartArt mySmartArt = (DeTa_SmartArt)obj;
                    foreach (var sizeInfo in mySmartArt._sizeInfo)
                    {
                        if (sizeInfo._numBullets == numBullets)
                        {
                            width = sizeInfo._picWidth;
                            height = sizeInfo._picHeight;
                            if (width == -1)
                            {

                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
            width = -1;
            height = -1;
            return false;
        }
        /// <summary>
        /// Same search as getSmartArtPicSize, but it returns the text area size of the first
        /// matching bullet-count entry, with a -1 width again meaning no size.
        /// </summary>
        public bool getSmartArtTextSize(int numBullets, out float width, out float height)
        {
            foreach (var obj in Objects)
            {
                if (obj.Type == ObjectType.SMART_ART)
                {
                    DeTa_SmartArt mySmartArt = (DeTa_SmartArt)obj;
                    foreach (var sizeInfo in mySmartArt._sizeInfo)
                    {
                        if (sizeInfo._numBullets == numBullets)
                        {
                            width = sizeInfo._textWidth;
                            height = sizeInfo._textHeight;
                            if (width == -1)
                            {

                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
            width = -1;
            height = -1;
            return false;
        }
        /// <summary>
        /// Collects the width and height of each PICTURE object in list order, and returns null
        /// instead of an empty list when there are none, so callers must check for null.
        /// </summary>
        public List<ImageSize> getImagesSizeList()
        {
            List<ImageSize> imageList = new List<ImageSize>();
            for (int i = 0; i < Objects.Count; i++)
            {
                if (Objects[i].Type == ObjectType.PICTURE)
                {
                    ImageSize imageSize = new ImageSize();
                    imageSize._width = Objects[i]._width;
                    imageSize._height = Objects[i]._height;
                    imageList.Add(imageSize);
                }
            }
            if (imageList.Count == 0) return null;
            return imageList;
        }

        /// <summary>
        /// Size strings are '#'-separated entries of "bullets,width,height". Splitting leaves a
        /// final element that the loop skips, so "3,100,50#4,80,40#" gives two entries, and a lone
        /// "#" gives none. When both strings are present, the picture string's length sets the
        /// count, entries are paired by index, and the picture entry's bullet count overwrites the
        /// text one. Numbers are parsed with the current culture.
        /// </summary>
        private void addSmartArt(LayoutObjectData layoutObject, LayoutSmartArtData layoutSmartArt)
        {
            DeTa_SmartArt smartArt = new DeTa_SmartArt(layoutObject.ObjectId, Convert.ToSingle(layoutObject.PositionTop), Convert.ToSingle(layoutObject.PositionLeft), Convert.ToSingle(layoutObject.SizeWidth), Convert.ToSingle(layoutObject.SizeHeight));
            var sizeList = new List<N_EngineGlobals.SAsizeInfo>();
            string[] splitPic = null;
            string[] splitText = null;
            if (layoutSmartArt != null && layoutSmartArt.PicSizes != "#")
            {
                splitPic = layoutSmartArt.PicSizes.Split('#');
            }
            if (layoutSmartArt != null && layoutSmartArt.TextSizes != "#")
            {
                splitText = layoutSmartArt.TextSizes.Split('#');
            }
            int len = 0;
            if (splitText != null)
            {
                len = splitText.Length;
            }
            if (splitPic != null)
            {
                len = splitPic.Length;
            }
            for (int i = 0; i < len - 1; i++)
            {
                N_EngineGlobals.SAsizeInfo sasize = new N_EngineGlobals.SAsizeInfo();
                if (splitText != null)
                {
                    string[] splitStrText = splitText[i].Split(',');
                    sasize._numBullets = Convert.ToInt32(splitStrText[0]);
                    sasize._textWidth = (float)Convert.ToDouble(splitStrText[1]);
                    sasize._textHeight = (float)Convert.ToDouble(splitStrText[2]);
                }
                if (splitPic != null)
                {
                    string[] splitStrPic = splitPic[i].Split(',');
                    sasize._numBullets = Convert.ToInt32(splitStrPic[0]);
                    sasize._picWidth = (float)Convert.ToDouble(splitStrPic[1]);
                    sasize._picHeight = (float)Convert.ToDouble(splitStrPic[2]);
                }
                sizeList.Add(sasize);
            }
            smartArt._sizeInfo = sizeList;
            smartArt.FontSize = layoutObject.FontSize;
            // A missing or non-positive font size falls back to 18; the other object kinds copy
            // FontSize with no fallback.
            if (smartArt.FontSize <= 0)
            {
                smartArt.FontSize = 18;
            }

            smartArt.FontStyle = layoutObject.FontStyle;
            // Without a SmartArt record the diagram kind stays Unkown, the picture kind stays
            // UNKOWN and MaxBullets stays 0.
            if (layoutSmartArt != null)
            {
                smartArt.PPTSmartArtType = DeTa_SmartArt.PPTSmartArtTypes_ConvertStr(layoutSmartArt.PPTSmartArtType);
                smartArt.PictureType = DeTa_SmartArt.SmartArtPicType_ConvertStr(layoutSmartArt.PictureType);
                smartArt.MaxBullets = layoutSmartArt.MaxBullets;
            }
            // Marks the whole layout as SmartArt even when no SmartArt record was supplied.
            isSmartArt = true;
            // Only a bullets-only diagram sets NO_IMAGES, and addPicture sets IMAGES, so the last
            // object added wins. A picture added after a bullets diagram leaves IMAGES, and the
            // reverse order leaves NO_IMAGES.
            if (smartArt.PictureType == DeTa_SmartArt.SmartArtPicType.BULLETS)
                ImageType = N_EngineGlobals.PictureState.NO_IMAGES;
            Objects.Add(smartArt);
        }
        /// <summary>
        /// Unlike the text kinds, the picture keeps the record's SpecialType, and adding any
        /// picture marks the layout as using images.
        /// </summary>
        private void addPicture(LayoutObjectData layoutObject)
        {
            var picture = new DeTa_Picture(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight, layoutObject.SpecialType);
            Objects.Add(picture);
            ImageType = N_EngineGlobals.PictureState.IMAGES;
        }
        /// <summary>
        /// Counts PICTURE objects, returning 0 when Objects is null.
        /// </summary>
        public int getCurrentNumOfSideImages()
        {
            if (Objects == null) return 0;
            else return Objects.Count(obj => obj.Type == ObjectType.PICTURE);
        }
        /// <summary>
        /// Copies font size and style straight from the record; a 0 size stays 0.
        /// </summary>
        private void addCenterTitle(LayoutObjectData layoutObject)
        {
            var centerTitle = new DeTa_CenterTitle(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            centerTitle.FontSize = layoutObject.FontSize;
            centerTitle.FontStyle = layoutObject.FontStyle;
            Objects.Add(centerTitle);
        }
        private void addSubTitle(LayoutObjectData layoutObject)
        {
            var subTitle = new DeTa_SubTitle(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            subTitle.FontSize = layoutObject.FontSize;
            subTitle.FontStyle = layoutObject.FontStyle;
            Objects.Add(subTitle);
        }
        private void addTitle(LayoutObjectData layoutObject)
        {
            var title = new DeTa_Title(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            title.FontSize = layoutObject.FontSize;
            title.FontStyle = layoutObject.FontStyle;
            Objects.Add(title);
        }
        /// <summary>
        /// The bullet sign arrives as text and is converted through BulletSignTypeFunc; the punch
        /// and note builders below do the same for their own box types.
        /// </summary>
        private void addTextBox(LayoutObjectData layoutObject)
        {
            DeTa_TextBox tb = new DeTa_TextBox(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            tb._fontSize = layoutObject.FontSize;
            tb._fontStyle = layoutObject.FontStyle;
            tb._bulletSignType = BulletSignTypeFunc.convertString(layoutObject.BulletSignType);
            Objects.Add(tb);
        }

        private void addPunchTextBox(LayoutObjectData layoutObject)
        {
            DeTa_PunchTextBox pb = new DeTa_PunchTextBox(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            pb._fontSize = layoutObject.FontSize;
            pb._fontStyle = layoutObject.FontStyle;
            pb._bulletSignType = BulletSignTypeFunc.convertString(layoutObject.BulletSignType);
            Objects.Add(pb);
        }

        private void addNoteTextBox(LayoutObjectData layoutObject)
        {
            DeTa_NoteTextBox nb = new DeTa_NoteTextBox(layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            nb._fontSize = layoutObject.FontSize;
            nb._fontStyle = layoutObject.FontStyle;
            nb._bulletSignType = BulletSignTypeFunc.convertString(layoutObject.BulletSignType);
            Objects.Add(nb);
        }

        /// <summary>
        /// Fallback builder for every type without a dedicated case; it keeps only the type, id and
        /// geometry.
        /// </summary>
        private void addCommon(LayoutObjectData layoutObject, N_EngineGlobals.ObjectType type)
        {
            DeTa_LayoutObject addObj = new DeTa_LayoutObject(type, layoutObject.ObjectId, layoutObject.PositionTop, layoutObject.PositionLeft, layoutObject.SizeWidth, layoutObject.SizeHeight);
            Objects.Add(addObj);
        }
        /// <summary>
        /// Compares case-insensitively, so "Title Slide" and "TITLE SLIDE" both match but
        /// "TitleSlide" does not.
        /// </summary>
        public bool isTitleSlide()
        {
            if (Type.ToLower() == "title slide")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties Objects without discarding the list, so the layout stays usable:
        /// getImagesSizeList then returns null and getCurrentNumOfSideImages returns 0.
        /// </summary>
        public void freeMemory()
        {
            Objects.Clear();
        }
    }

    /// <summary>
    /// Flat source record for one layout object; addObject parses ObjectType and BulletSignType
    /// from text and copies the rest into the typed objects.
    /// </summary>
    public class LayoutObjectData
    {
        public string ObjectType;
        public int ObjectId;
        public float PositionTop;
        public float PositionLeft;
        public float SizeWidth;
        public float SizeHeight;
        public int FontSize;
        public int FontStyle;
        public string BulletSignType;
        public N_EngineGlobals.SpecialType SpecialType;
    }

    /// <summary>
    /// Flat SmartArt settings for a layout; the kind names go through the enum converters, and
    /// PicSizes and TextSizes use the '#' and ',' format read by addSmartArt.
    /// </summary>
    public class LayoutSmartArtData
    {
        public string PPTSmartArtType;
        public string PictureType;
        public int MaxBullets;
        public string PicSizes;
        public string TextSizes;
    }
}
