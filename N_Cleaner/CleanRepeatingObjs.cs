/*
 * Finds objects that reappear at nearly the same place on many slides, removes them and leaves an
 * advisor message on each slide they are removed from. getRepeatingObjs puts each slide object
 * into the first group whose sample has the same type, lies within 20 units on position and size,
 * and has matching content. If no group matches, the object starts a new group. The groups are
 * then sorted largest first. removeRepeatedObjs applies per-type count and share-of-slides
 * thresholds, and extra edge-position tests for text boxes, before deleting every member of a
 * qualifying group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N_EngineGlobals;
using N_Presentation;
using System.Diagnostics.CodeAnalysis;
using ClientUtilities;

namespace N_Cleaner
{
  /// <summary>
  /// Holds one candidate repeating object and its matches; later objects are compared only against
  /// the first member, never against the others.
  /// </summary>
  public class ObjGroup
  {
    readonly List<ObjInstance> _objs;
    public ObjGroup(Pr_SlideObject objSample, int slideNum)
    {
      _objs = new List<ObjInstance>(){ new ObjInstance(objSample, slideNum)};
    }

    public void addObj(ObjInstance objInstance)
    {
      _objs.Add(objInstance);
    }

    public List<ObjInstance> objects()
    {
      return _objs;
    }

    /// <summary>
    /// Index 0 always exists because the constructor inserts the first instance.
    /// </summary>
    public Pr_SlideObject objSample()
    {
      return _objs[0]._obj;
    }
  }


  /// <summary>
  /// The slide number is the zero-based index into _pSlides; messages show it plus one.
  /// </summary>
  public class ObjInstance {
    public Pr_SlideObject _obj;
    public int _slideNum;

    public ObjInstance(Pr_SlideObject obj, int slideNum)
    {
      _obj = obj;
      _slideNum = slideNum;
    }

  }

  public class CleanRepeatingObjs : ICleaner
  {
    /// <summary>
    /// Minimum copies for non-text groups, and the minimum slide count for any grouping at all.
    /// </summary>
    const int SLIDE_NUM_THRESHOLD = 3;
    readonly List<ObjGroup> _repeatingObjs;
    
    public CleanRepeatingObjs()
    {
      _repeatingObjs = new List<ObjGroup>();
    }

    /// <summary>
    /// Grouping must run first because removal only reads the groups built here; the result is
    /// always true.
    /// </summary>
    public bool clean(Pr_Presentation presentation)
    {
      getRepeatingObjs(presentation);
      removeRepeatedObjs(presentation);
      return true;
    }


    void removeRepeatedObjs(Pr_Presentation presentation)
    {
      foreach (var repeatedObj in _repeatingObjs)
      {
        ObjectType objType = repeatedObj.objSample()._type;
        if (objType == ObjectType.TEXT_BOX)
        {
          // Default text box rule is at least 5 copies on at least 70% of slides, e.g. 20 slides
          // needs 14 copies; slide or page number text relaxes this to 2 copies and 20%, so 20
          // slides needs 4.
          int thresholdSlidePercent = 70;
          int minRepeatCount = 5;
          if (isSlideNum(((Pr_TextBox)repeatedObj.objSample())._text.getJoinedParagraphs().getText()))
          {
            minRepeatCount = 2;
            thresholdSlidePercent = 20;
          }

          // Integer arithmetic truncates, so with 7 slides the 70% bar is 7 * 70 / 100 = 4.
          if (repeatedObj.objects().Count >= minRepeatCount && repeatedObj.objects().Count >= (presentation._pSlides.Count * thresholdSlidePercent / 100))
          {
            bool insideLeft = true;
            bool insideTop = true;

            const float minWidth = 120;
            const float maxWidth = 720 - minWidth;
            const float minHeight = 90;
            const float maxHeight = 540 - minHeight;

            // insideLeft becomes false when either horizontal edge lies strictly between 120 and
            // 600; Left 50 with Width 100 has its right edge at 150, so it fails, while Left 0
            // with Width 720 keeps both edges outside the band and passes.
            if ((repeatedObj.objSample().Left > minWidth && repeatedObj.objSample().Left < maxWidth) ||
                (repeatedObj.objSample().Left + repeatedObj.objSample().Width > minWidth && 
                repeatedObj.objSample().Left + repeatedObj.objSample().Width < maxWidth))
            {
              insideLeft = false;
            }

            if ((repeatedObj.objSample().Top > minHeight && repeatedObj.objSample().Top < maxHeight) ||
                (repeatedObj.objSample().Top + repeatedObj.objSample().Height > minHeight &&
                repeatedObj.objSample().Top + repeatedObj.objSample().Height < maxHeight))
            {
              insideTop = false;
            }

            // A qualifying text box is kept only when it fails both tests; passing either the
            // horizontal or the vertical one is enough for removal.
            if (!insideLeft && !insideTop)
              continue;

          }
          else
          {
            continue;
          }
        }
        else if (objType == ObjectType.OT_FLASH)
        {
          // Flash groups need at least 3 copies and 30% of slides.
          if (repeatedObj.objects().Count < SLIDE_NUM_THRESHOLD ||
            repeatedObj.objects().Count < (presentation._pSlides.Count * 30 / 100))
          {
            continue;
          }
        }
        else if (repeatedObj.objects().Count < SLIDE_NUM_THRESHOLD ||
          repeatedObj.objects().Count < (presentation._pSlides.Count * 50 / 100))
        {
          continue;
        }

        string msg = "Removing " + repeatedObj.objSample()._type + " from Slides ";
                  
        foreach (var slide in repeatedObj.objects())
        {
          msg = msg + (slide._slideNum + 1) + " ";

          string objTypeName = repeatedObj.objSample()._type.ToString();

          if (repeatedObj.objSample()._type == ObjectType.SHAPE)
          {
            try
            {
              // Drops the first eight characters of the shape type name; a shorter name throws,
              // and the handler falls back to "SHAPE".
              objTypeName = (repeatedObj.objSample() as Pr_Shape)._autoShapeType.ToString().Substring(8).ToUpper();
            }
            catch (Exception)
            {
              Log.WriteLine("Non standard Shape type:"+ (repeatedObj.objSample() as Pr_Shape)._autoShapeType.ToString());
              objTypeName = "SHAPE";
            }
          }

          presentation._pSlides[slide._slideNum]._slideMessages.addMessage(
            MESSAGE_TYPE.ADVISOR,
            "Removed a " + objTypeName+" object"
            + " from slide as it repeats in " + repeatedObj.objects().Count + " Slides." +
            " If important, consider moving it to Presentation Template.", 
            "http://www.slideadvisor.example/advisor.html#repetitiveobject");
          // The object is removed from the slide's list and its ID is recorded in
          // _cleanerRemoveObjIds.
          presentation._pSlides[slide._slideNum]._pObjects.Remove(slide._obj);
          presentation._pSlides[slide._slideNum]._cleanerRemoveObjIds.Add(slide._obj.ID);
        }
        
        Log.WriteLine(msg);
      }    
    }

    void getRepeatingObjs(Pr_Presentation presentation)
    {
      // Presentations with fewer than 3 slides produce no groups, so nothing is removed.
      if (presentation._pSlides.Count < SLIDE_NUM_THRESHOLD)
        return;

      for (int slideNum = 0; slideNum < presentation._pSlides.Count; slideNum++)
      {
        foreach (var slideObj in presentation._pSlides[slideNum]._pObjects)
        {
          bool found = false;
          // An object matching several groups' samples joins only the first of them, so it is
          // removed once.
          foreach (var repeatObj in _repeatingObjs)
          {
            if (objMatch(slideObj, repeatObj.objSample()))
            {
              repeatObj.addObj(new ObjInstance(slideObj, slideNum));
              found = true;
              break;
            }
          }

          if (!found)
          {
            _repeatingObjs.Add(new ObjGroup(slideObj, slideNum));
          }
        }
      }

      // Largest groups come first, so removal and logging run in descending copy count.
      _repeatingObjs.Sort((a, b) => b.objects().Count.CompareTo(a.objects().Count));
    }

    bool objMatch(Pr_SlideObject slideObj, Pr_SlideObject repeatObj)
    {
      if (slideObj._type != repeatObj._type)
        return false;

      // Each of the four dimensions may differ by up to 20: Left 100 against 118 still matches,
      // against 121 it does not.
      if (Math.Abs(slideObj.Left - repeatObj.Left) > 20 ||
          Math.Abs(slideObj.Top - repeatObj.Top) > 20 ||
          Math.Abs(slideObj.Width - repeatObj.Width) > 20 ||
          Math.Abs(slideObj.Height - repeatObj.Height) > 20)
        return false;

      switch (slideObj._type)
      {
        // These types never match, so each such object stays alone in its own group.
        case ObjectType.OT_IMAGE:
        case ObjectType.OT_VIDEO:
        case ObjectType.OT_AUDIO:
        case ObjectType.TABLE:
        case ObjectType.CHART:
        case ObjectType.COPIED:
        case ObjectType.GROUP:
        case ObjectType.LINE:
          return false;
        case ObjectType.TEXT_BOX:
          Pr_TextBox slideTxt = slideObj as Pr_TextBox;
          Pr_TextBox repeatTxt = repeatObj as Pr_TextBox;

          if (slideTxt == null || repeatTxt == null)
            return false;

          Pr_Paragraph slideTxtJoined = slideTxt._text.getJoinedParagraphs();
          Pr_Paragraph repeatTxtJoined = repeatTxt._text.getJoinedParagraphs();

          return textsMatch(slideTxtJoined.getText(), repeatTxtJoined.getText());
        case ObjectType.PICTURE:
          Pr_Picture slideFill = slideObj as Pr_Picture;
          Pr_Picture repeatFill = repeatObj as Pr_Picture;

          if (slideFill == null || repeatFill == null)
            return false;

          return slideFill._filename == repeatFill._filename;
        case ObjectType.SHAPE:
          Pr_Shape slideShape = slideObj as Pr_Shape;
          Pr_Shape repeatShape = repeatObj as Pr_Shape;

          if (slideShape == null || repeatShape == null)
            return false;

          return slideShape._autoShapeType == repeatShape._autoShapeType;
        // Flash objects match on type and geometry alone.
        case ObjectType.OT_FLASH:
          return true;
        // Unlisted types are logged and treated as non-matching.
        default:
          Log.WriteLine("Object type "+slideObj._type + " not defined in Cleaner.");
          return false;
      }
    }

    /// <summary>
    /// Texts match when they are identical, or when both reduce to the same letters and those
    /// letters are empty, "page" or "slide"; "Slide 3" and "slide 12" both reduce to "slide".
    /// </summary>
    bool textsMatch(string first, string second)
    {
      if (first == second)
        return true;

      return textsMatchRemoveDigits(first, second);
    }

    bool textsMatchRemoveDigits(string first, string second)
    {
      string firstCharText = onlyLetters(first);
      string secondCharText = onlyLetters(second);

      return isSlideNum(firstCharText) && (firstCharText == secondCharText);
    }

    /// <summary>
    /// Keeps letters only and lowercases them, so digits, punctuation and spaces disappear.
    /// </summary>
    string onlyLetters(string s)
    {
      string letters = "";
      foreach (char c in s)
      {
        if (char.IsLetter(c))
        {
          letters = letters + c;
        }
      }

      return letters.Trim().ToLower();
    }

    /// <summary>
    /// Returns true when the letters are empty, "page" or "slide": "Page 4" and "12" qualify,
    /// "Chapter 1" does not.
    /// </summary>
    bool isSlideNum(string s)
    {
      string text = onlyLetters(s);
      return (text == "" || text == "page" || text == "slide");
    }
    
  }
}
