/*
 * Chooses a presentation scheme and one of its layout styles from the database and turns that
 * choice into a DeC_theme. Pick either chooses at random among schemes whose mood equals the
 * requested one, or takes a scheme by ID. It then draws a layout style at random from the scheme's
 * set in _schemesLayoutStyle and stores the results in the public fields. SetSchemeInfo runs the
 * mood path and then writes fonts, background and cleared theme file fields into the picked
 * scheme. That scheme is the object held in the database's scheme list, so these writes change it
 * for every later user of the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using N_Database;
using N_Design;
using N_EngineGlobals;

namespace N_Designer
{
    public class PickScheme
    {
        /// <summary>
        /// Null until a Pick finds a scheme; a later Pick that finds none keeps the previous pick.
        /// </summary>
        public DeC_SchemeData _pickedSchemeData;
        /// <summary>
        /// 0 until a layout style is chosen; a Pick that finds no layout styles leaves the previous
        /// value in place.
        /// </summary>
        public int _pickedLayoutStyleID;

        /// <summary>
        /// Filled by TryGetValue during Pick, so it becomes null when the picked scheme has no
        /// entry.
        /// </summary>
        public HashSet<int> _layoutStyles;

        private Database _database;

        public PickScheme(Database database)
        {
            _database = database;
            _pickedSchemeData = null;
            _pickedLayoutStyleID = 0;
            _layoutStyles = null;
        }

        #region Scheme Picking Iterview API

        public bool Pick(int mood, int debugChoosenSchemeID)
        {
            // for debug usage only.. if debugChoosenSchemeID is not 0, just use this schemeID
            if (debugChoosenSchemeID == 0)
            {
                // Null here means no scheme has this mood.
                List<DeC_SchemeData> possibleSchemes = FindSchemsByMood(mood);

                if (possibleSchemes != null)
                {
                    string schemesIDs = "";
                    foreach (DeC_SchemeData schem in possibleSchemes)
                        schemesIDs += schem._schemeID.ToString() + ", ";
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Potential Schemes ID= " + schemesIDs);

                    // Every scheme with the mood has an equal chance; with three matches the index
                    // is 0, 1 or 2.
                    int index = PickRandomNum(possibleSchemes.Count);
                    _pickedSchemeData = possibleSchemes[index];
                    // Runs only on the mood path. It renames the shared scheme's theme file, adding
                    // "-internal" only when the name does not already end with it.
                    CheckInternalUse();

                    // this is a 1:M connection
                    if (_database._schemesLayoutStyle.TryGetValue(_pickedSchemeData._schemeID,out _layoutStyles))
                    {                       
                        // The set is copied to an array so that one element can be taken by random
                        // index; the array follows the set's enumeration order.
                        int[] arr = new int[_layoutStyles.Count];
                        _layoutStyles.CopyTo(arr);
                        int otherIndex = PickRandomNum(arr.Length);
                        _pickedLayoutStyleID = arr[otherIndex];

                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Choosen Layout Style ID= " + _pickedLayoutStyleID.ToString());

                        string groupsIDs = "";
                        foreach (int i in arr)
                            groupsIDs += i.ToString() + ", ";
                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Scheme Layout Styles group= " + groupsIDs);

                        return true;
                    }
                    // On the mood path a missing layout-style entry makes Pick return false,
                    // though _pickedSchemeData has already been set.
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Could Not find layout styles for scheme ID = " + _pickedSchemeData._schemeID.ToString());

                    return false;
                }
                else
                {
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "No Scheme Found!");
                    return false;
                }
            }
            else
            {
                // The ID path does not call CheckInternalUse.
                DeC_SchemeData selectedScheme = FindSchemeByID(debugChoosenSchemeID);
                if (selectedScheme != null)
                {
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Designer choosen schemes ID= " + debugChoosenSchemeID);

                    _pickedSchemeData = selectedScheme;

                    // this is a 1:M connection
                    if (_database._schemesLayoutStyle.TryGetValue(_pickedSchemeData._schemeID, out _layoutStyles))
                    {
                        int[] arr = new int[_layoutStyles.Count];
                        _layoutStyles.CopyTo(arr);
                        int otherIndex = PickRandomNum(arr.Length);

                        //if we choosing layout style and has re-enhanced this presentation, we will repeat same theme
                        if (CustomTags.reenhancePresentation)
                        {
                            // When re-enhancing, the stored style ID is used instead of the random
                            // draw.
                            _pickedLayoutStyleID = (int)CustomTags._styleID;
                        }
                        else
                        {
                            _pickedLayoutStyleID = arr[otherIndex];
                        }

                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Choosen Layout Style ID= " + _pickedLayoutStyleID.ToString());

                        string groupsIDs = "";
                        foreach (int i in arr)
                            groupsIDs += i.ToString() + ", ";
                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFORMATION, "Scheme Layout Styles group= " + groupsIDs);

                    }
                    else
                        ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "Could Not find layout styles for scheme ID = " + _pickedSchemeData._schemeID.ToString());

                    // Unlike the mood path, this returns true even when no layout styles were
                    // found, leaving _pickedLayoutStyleID unchanged.
                    return true;
                }
                else
                {
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARNING, "No Scheme By ID Found!");
                    return false;
                }
            }
        }

        // generates a theme based on scheme information - and random layout style choosen in the process
        public DeC_theme SetSchemeInfo(string bodyFontName, string headerFontName, bool isBackgroundLight, int mood)
        {
            // Pick's result is ignored. If no scheme was ever picked, this throws as Designer does
            // when its random pick finds none.
            Pick(mood, 0);
            if (_pickedSchemeData == null)
                throw new Exception("Could not locate Scheme for presentation!");
            // These writes go to the scheme object held in the database list, so the fonts and
            // background stay on it for later picks.
            _pickedSchemeData._bodyFontName = bodyFontName;
            _pickedSchemeData._headerFontName = headerFontName;

            _pickedSchemeData._background = isBackgroundLight ? "light" : "dark";
            // Clearing the file name also discards any -internal name that CheckInternalUse set
            // during Pick.
            _pickedSchemeData._themeFilename = "";
            _pickedSchemeData._themePath = "";

            DeC_theme _pickedTheme = new DeC_theme(null, _pickedSchemeData._schemeID, _pickedSchemeData._tableStyle, _pickedLayoutStyleID, true);
            return _pickedTheme;
        }
        #endregion
        #region pickSchemeAssist

        private static readonly Random _random = new Random();

        private int PickRandomNum(int max)
        {
            // One shared Random serves all calls. max must be greater than 0, or Next throws.
            int index = _random.Next(max);
            return index;
        }

        private List<DeC_SchemeData> FindSchemsByMood(int mood)
        {
            List<DeC_SchemeData> possibleSchemes = new List<DeC_SchemeData>();

            // Compares the scheme's mood, cast to int, with the requested mood.
            foreach (DeC_SchemeData schem in _database._schemesList)
                if ((int)schem._mood == mood)
                    possibleSchemes.Add(schem);

            // Returns null rather than an empty list, and Pick relies on that null check.
            if (possibleSchemes.Count > 0)
                return possibleSchemes;

            return null;
        }

        private DeC_SchemeData FindSchemeByID(int id)
        {
            // Returns the first scheme with a matching ID, or null.
            foreach (DeC_SchemeData schem in _database._schemesList)
                if (schem._schemeID == id)
                    return schem;

            return null;
        }

        // add string -internal to theme name if wanting to save theme in internal use (for that isBackground has to change ) dirty hack
        private void CheckInternalUse()
        {
            // Blue.thmx becomes Blue-internal.thmx, and a second call leaves it unchanged; any
            // directory part of the stored name is dropped, since only the bare name and the
            // extension are rebuilt.
            if (GUIparams._internalUse && !Path.GetFileNameWithoutExtension(_pickedSchemeData._themeFilename).EndsWith("-internal"))
                _pickedSchemeData._themeFilename = Path.GetFileNameWithoutExtension(_pickedSchemeData._themeFilename)
                                          + "-internal" + Path.GetExtension(_pickedSchemeData._themeFilename);
        }
        #endregion
    }
}
