/*
 * Holds on/off switches that choose which geocoding reference sources to use, plus a folder for
 * dynamically loaded reference dataset descriptions. SetDefaults or SetReferenceSources fill the
 * switches, and SetReferenceSources parses a comma-separated list of full or short source names
 * and only ever turns switches on. GetReferenceSourcesString and GetReferenceSourcesShortString go
 * the other way, turning the switches back into a list of names in a fixed order, with
 * ShouldUseAllReferenceSources forcing in all but two entries. GetDynamicReferenceDatasets loads
 * every *.georefconf file found directly in the folder set through DynamicReferencesFolder. Name
 * lookups in both directions go through ReferenceSourceTypeManager, so the text forms depend on
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using VALREREL.ZenneLor.Common.Core.Configurations;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations.ReferenceDatasets
{
    /// <summary>
    /// Marked serializable, so field-based serializers such as BinaryFormatter copy
    /// _DynamicReferencesFolder directly and bypass the existence check in the
    /// DynamicReferencesFolder setter. A new instance has every switch false and a null folder, so
    /// GetReferenceSourcesString returns an empty string until SetDefaults or SetReferenceSources
    /// has been called.
    /// </summary>
    [Serializable]
    public class ReferenceDatasetConfiguration
    {

        /// <summary>
        /// Backing store for DynamicReferencesFolder. When assigned through the property, it names
        /// a directory that existed at assignment time and ends with the platform directory
        /// separator. It stays null until a valid folder is assigned, and
        /// GetDynamicReferenceDatasets reads it directly rather than through the property.
        /// </summary>
        private string _DynamicReferencesFolder;

        #region Boolean Properties

        /// <summary>
        /// Master switch read only by the two name-list builders. There it adds every entry except
        /// the 2008 and 2005 TIGER lines, whatever their own switches say. It changes no other
        /// property, and SetReferenceSources never sets it, not even for the token "all".
        /// </summary>
        public bool ShouldUseAllReferenceSources
        {
            get;
            set;
        }
        
        public bool ShouldUseLocalParcelGeometries
        {
            get;
            set;
        }
        
        public bool ShouldUseLocalParcelCentroids
        {
            get;
            set;
        }
        
        /// <summary>
        /// Paired with ReferenceSourceType.BoundarySolutionsParcelCentroids in both name-list
        /// builders and in SetReferenceSources; any new handling of that type has to use this
        /// switch to stay consistent.
        /// </summary>
        public bool ShouldUseBoundarySolutionsParcelGeometries
        {
            get;
            set;
        }
        
        public bool ShouldUseNavteq2008
        {
            get;
            set;
        }

        public bool ShouldUseNavteq2012
        {
            get;
            set;
        }
        
        public bool ShouldUseESRIStreetMapsNorthAmerica
        {
            get;
            set;
        }

        /// <summary>
        /// Not covered by ShouldUseAllReferenceSources in the name-list builders, so it only
        /// appears there when set on its own. SetDefaults leaves it false, while the "all" token in
        /// SetReferenceSources turns it on.
        /// </summary>
        public bool ShouldUseCensus2005TigerLines
        {
            get;
            set;
        }

        public bool ShouldUseCensus2000Places
        {
            get;
            set;
        }

        public bool ShouldUseCensus2000MinorCivilDivisions
        {
            get;
            set;
        }

        public bool ShouldUseCensus2000CountySubRegions
        {
            get;
            set;
        }

        public bool ShouldUseCensus2000Counties
        {
            get;
            set;
        }

        public bool ShouldUseCensus2000ZCTAs
        {
            get;
            set;
        }

        /// <summary>
        /// Like the 2005 switch, the name-list builders read only this flag and ignore
        /// ShouldUseAllReferenceSources. SetDefaults turns it on, so the default lists contain both
        /// the 2010 and the 2008 TIGER line entries. The "all" token in SetReferenceSources leaves
        /// it unchanged.
        /// </summary>
        public bool ShouldUseCensus2008TigerLines
        {
            get;
            set;
        }

        public bool ShouldUseCensus2008TigerLinesAsTable
        {
            get;
            set;
        }

        public bool ShouldUseCensus2008TigerLinesAsView
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010TigerLines
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010Places
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010ConsolidatedCities
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010CountySubRegions
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010Counties
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010ZCTAs
        {
            get;
            set;
        }

        public bool ShouldUseCensus2010States
        {
            get;
            set;
        }

        /// <summary>
        /// LocalGeocoder reads this flag, not this class: the dynamic datasets are loaded from
        /// DynamicReferencesFolder whether it is set or not.
        /// </summary>
        public bool ShouldUseDynamicReferences
        {
            get;
            set;
        }

        public bool ShouldUseUSPSTigerZipPlus4
        {
            get;
            set;
        }

        #endregion

        #region Other Properties

        /// <summary>
        /// Folder scanned by GetDynamicReferenceDatasets. An assignment that does not name an
        /// existing directory is dropped without an error, so the previous value (null on a new
        /// instance) remains. Read the property back to confirm that a value took effect.
        /// </summary>
        public string DynamicReferencesFolder
        {
            get
            {
                return _DynamicReferencesFolder;
            }
            set
            {
                // Directory.Exists returns false for null, empty and missing paths, so none of
                // these reach the field. The check runs only at assignment; a folder removed later
                // is caught by the separate check in GetDynamicReferenceDatasets.
                if (Directory.Exists(value))
                {
                    // Normalises the trailing separator so the stored path always ends with one.
                    // On Windows, C:\refs is stored as C:\refs\ and C:\refs\ is stored unchanged.
                    if(value.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        _DynamicReferencesFolder = value;
                    }
                    else
                    {
                        _DynamicReferencesFolder = value + Path.DirectorySeparatorChar;
                    }
                }
            }
        }

        #endregion

        #region Constructors and Instantiators

        /// <summary>
        /// Leaves every switch false and the folder null. Call SetDefaults for the standard
        /// selection, or SetReferenceSources for a parsed one, before building name lists.
        /// </summary>
        public ReferenceDatasetConfiguration()
        {
        }

        /// <summary>
        /// Sets the standard selection. It does not touch ShouldUseDynamicReferences or
        /// DynamicReferencesFolder, so they keep whatever they held before. Because
        /// ShouldUseAllReferenceSources ends up true, the individual false values below matter only
        /// to code that reads those switches directly. In the name lists built afterwards, the 2005
        /// TIGER entry is the only one left out.
        /// </summary>
        public void SetDefaults()
        {
            ShouldUseAllReferenceSources = true;
            ShouldUseLocalParcelGeometries = false;
            ShouldUseLocalParcelCentroids = true;
            ShouldUseBoundarySolutionsParcelGeometries = true;
            ShouldUseNavteq2008 = true;
            ShouldUseNavteq2012 = true;
            ShouldUseESRIStreetMapsNorthAmerica = false;
            ShouldUseCensus2005TigerLines = false;
            ShouldUseCensus2000Places = true;
            ShouldUseCensus2000MinorCivilDivisions = true;
            ShouldUseCensus2000CountySubRegions = true;
            ShouldUseCensus2000Counties = true;
            ShouldUseCensus2000ZCTAs = true;
            ShouldUseCensus2010TigerLines = true;
            ShouldUseCensus2008TigerLines = true;
            ShouldUseCensus2008TigerLinesAsTable = true;
            ShouldUseCensus2008TigerLinesAsView = false;
            ShouldUseCensus2010Places = true;
            ShouldUseCensus2010ConsolidatedCities = true;
            ShouldUseCensus2010CountySubRegions = true;
            ShouldUseCensus2010Counties = true;
            ShouldUseCensus2010ZCTAs = true;
            ShouldUseCensus2010States = true;
            ShouldUseUSPSTigerZipPlus4 = true;
            
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Builds the list of full reference source names for the current switches. Entries are
        /// tested in a fixed order: parcels, street networks, TIGER lines, ZIP+4, ZCTAs, places,
        /// consolidated cities, county subregions, counties, states. Each matching name from
        /// ReferenceSourceTypeManager is appended with StringUtils.ConcatCSV, so the output follows
        /// the order of the if statements, not the order of the properties. For example, with only
        /// ShouldUseCensus2010Counties and ShouldUseCensus2010States on, the result holds the
        /// Census2010Counties name followed by the Census2010States name.
        /// </summary>
        public string GetReferenceSourcesString()
        {
            ReferenceSourceTypeManager referenceSourceTypeManager = new ReferenceSourceTypeManager();
            // Starts empty. If no tested switch is on, no append happens and this empty string is
            // returned.
            string ret = "";

            // Each entry is added when its own switch or the master switch is on, so with
            // ShouldUseAllReferenceSources true the individual value makes no difference for that
            // entry.
            if (ShouldUseLocalParcelGeometries || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.ParcelGeometries));
            }

            if (ShouldUseLocalParcelCentroids || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.ParcelCentroids));
            }

            if (ShouldUseBoundarySolutionsParcelGeometries || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.BoundarySolutionsParcelCentroids));
            }

            if (ShouldUseNavteq2008 || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Navteq2008));
            }

            if (ShouldUseNavteq2012 || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Navteq2012));
            }

            if (ShouldUseESRIStreetMapsNorthAmerica || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.ESRIStreetMapNorthAmerica));
            }

            if (ShouldUseCensus2010TigerLines || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010TigerLines));
            }

            // There is no master-switch test here or for 2005 below; these two TIGER entries
            // follow their own switches alone.
            if (ShouldUseCensus2008TigerLines)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2008TigerLines));
            }

            if (ShouldUseCensus2005TigerLines)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2005TigerLines));
            }

            if (ShouldUseUSPSTigerZipPlus4 || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.USPSTigerZipPlus4));
            }

            // From here down to the counties, each 2010 entry is appended before its 2000
            // counterpart.
            if (ShouldUseCensus2010ZCTAs || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010ZCTAs));
            }

            if (ShouldUseCensus2000ZCTAs || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000ZCTAs));
            }

            if (ShouldUseCensus2010Places || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010Places));
            }

            if (ShouldUseCensus2000Places || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000Places));
            }

            if (ShouldUseCensus2010ConsolidatedCities || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010ConsolidatedCities));
            }

            if (ShouldUseCensus2010CountySubRegions || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010CountySubRegions));
            }

            if (ShouldUseCensus2000CountySubRegions || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000CountySubRegions));
            }

            if (ShouldUseCensus2010Counties || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010Counties));
            }

            if (ShouldUseCensus2000Counties || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000Counties));
            }

            if (ShouldUseCensus2010States || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010States));
            }

            // Callers get an empty string, never null, when nothing was selected.
            return ret;
        }

        /// <summary>
        /// Uses the same tests and order as GetReferenceSourcesString but appends
        /// GetReferenceSourceShortName results, giving the abbreviated form. A change to the
        /// conditions in one builder has to be repeated in the other for both lists to describe the
        /// same selection. SetReferenceSources matches names from the same two lookups.
        /// </summary>
        public string GetReferenceSourcesShortString()
        {
            ReferenceSourceTypeManager referenceSourceTypeManager = new ReferenceSourceTypeManager();
            string ret = "";

            if (ShouldUseLocalParcelGeometries || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.ParcelGeometries));
            }

            if (ShouldUseLocalParcelCentroids || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.ParcelCentroids));
            }

            if (ShouldUseBoundarySolutionsParcelGeometries || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.BoundarySolutionsParcelCentroids));
            }

            if (ShouldUseNavteq2008 || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Navteq2008));
            }

            if (ShouldUseNavteq2012 || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Navteq2012));
            }

            if (ShouldUseESRIStreetMapsNorthAmerica || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.ESRIStreetMapNorthAmerica));
            }

            if (ShouldUseCensus2010TigerLines || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010TigerLines));
            }

            // As in the full-name list, only the entry's own switch counts for the 2008 and 2005
            // TIGER lines.
            if (ShouldUseCensus2008TigerLines)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2008TigerLines));
            }

            if (ShouldUseCensus2005TigerLines)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2005TigerLines));
            }

            if (ShouldUseUSPSTigerZipPlus4 || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.USPSTigerZipPlus4));
            }

            if (ShouldUseCensus2010ZCTAs || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010ZCTAs));
            }

            if (ShouldUseCensus2000ZCTAs || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000ZCTAs));
            }

            if (ShouldUseCensus2010Places || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010Places));
            }

            if (ShouldUseCensus2000Places || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000Places));
            }

            if (ShouldUseCensus2010ConsolidatedCities || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010ConsolidatedCities));
            }

            if (ShouldUseCensus2010CountySubRegions || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010CountySubRegions));
            }

            if (ShouldUseCensus2000CountySubRegions || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000CountySubRegions));
            }

            if (ShouldUseCensus2010Counties || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010Counties));
            }

            if (ShouldUseCensus2000Counties || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000Counties));
            }

            if (ShouldUseCensus2010States || ShouldUseAllReferenceSources)
            {
                ret = StringUtils.ConcatCSV(ret, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010States));
            }

            // Empty when no switch tested here is on.
            return ret;
        }

        /// <summary>
        /// Returns null, not an empty list, when the folder is unset or no longer exists, so
        /// callers must check for null. An existing folder with no matching files gives an empty
        /// list.
        /// </summary>
        public List<ReferenceDataConfiguration> GetDynamicReferenceDatasets()
        {
            List<ReferenceDataConfiguration> ret = null;
            ReferenceDataConfiguration referenceDataConfiguration = null;

            // Reads the field directly. A null value makes Directory.Exists return false, which
            // covers an instance whose folder was never set.
            if (Directory.Exists(_DynamicReferencesFolder))
            {
                // Only the top level is searched, so matching files in subfolders are not loaded.
                string[] files = Directory.GetFiles(_DynamicReferencesFolder, "*.georefconf", SearchOption.TopDirectoryOnly);
                // The capacity equals the file count because exactly one entry is added per file.
                ret = new List<ReferenceDataConfiguration>(files.Length);
                foreach (string file in files)
                {
                    referenceDataConfiguration = null;
                    // Whatever LoadFormXMLFile places in the out parameter is added, so the list
                    // holds one item per file in the order GetFiles returned them. No exception is
                    // caught here, so a failure while loading any file leaves the method without
                    // returning a list.
                    StoreableConfiguration.LoadFormXMLFile<ReferenceDataConfiguration>(out referenceDataConfiguration, file);
                    ret.Add(referenceDataConfiguration);
                }
            }

            return ret;
        }

        #endregion

        /// <summary>
        /// Parses a comma-separated list of reference source names and turns on the matching
        /// switches. It only sets switches to true and never clears any. Call it on a fresh
        /// instance to get exactly the listed sources, or after SetDefaults to add to the defaults.
        /// Each token is compared, ignoring case, with "all", then with every full name, then with
        /// every short name.
        /// </summary>
        public void SetReferenceSources(string referenceSources)
        {
            // Null or empty input leaves every switch as it was.
            if (!string.IsNullOrEmpty(referenceSources))
            {


                ReferenceSourceTypeManager referenceSourceTypeManager = new ReferenceSourceTypeManager();
                // For example, "x, ALL" gives the tokens "x" and " ALL". After trimming, the
                // second equals "all" ignoring case and selects the first branch.
                string[] referenceSourceNames = referenceSources.Split(',');

                string referenceSourceName;
                foreach (string referenceSourcesOption in referenceSourceNames)
                {
                    // Lets callers put spaces around commas; only leading and trailing whitespace
                    // is removed.
                    referenceSourceName = referenceSourcesOption.Trim();

                    // Compared with ignoreCase true, so "All" and "ALL" also take this branch.
                    if (string.Compare(referenceSourceName, "all", true) == 0)
                    {
                        //all                        
                        ShouldUseCensus2000Counties = true;
                        ShouldUseCensus2000CountySubRegions = true;
                        ShouldUseCensus2000MinorCivilDivisions = true;
                        ShouldUseCensus2000Places = true;
                        ShouldUseCensus2000ZCTAs = true;
                        ShouldUseCensus2005TigerLines = true;
                        ShouldUseCensus2010ConsolidatedCities = true;
                        ShouldUseCensus2010Counties = true;
                        ShouldUseCensus2010CountySubRegions = true;
                        ShouldUseCensus2010Places = true;
                        ShouldUseCensus2010States = true;
                        ShouldUseCensus2010TigerLines = true;
                        ShouldUseCensus2010ZCTAs = true;
                        ShouldUseESRIStreetMapsNorthAmerica = true;
                        ShouldUseLocalParcelCentroids = true;
                        ShouldUseLocalParcelGeometries = true;
                        ShouldUseBoundarySolutionsParcelGeometries = true;
                        ShouldUseNavteq2008 = true;
                        ShouldUseNavteq2012 = true;
                        ShouldUseUSPSTigerZipPlus4 = true;
                        // Returns at once: tokens after "all" are never examined, while tokens
                        // before it have already been applied. This branch does not set
                        // ShouldUseAllReferenceSources, ShouldUseCensus2008TigerLines or the 2008
                        // table and view switches.
                        return;
                    }
                    //exact name match
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000Counties), true) == 0)
                    {
                        // The chain is a single else-if, so each token sets at most one switch.
                        // Full names are checked for every type before any short name, so a token
                        // equal to one type's full name and another type's short name selects the
                        // full-name type.
                        ShouldUseCensus2000Counties = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000CountySubRegions), true) == 0)
                    {
                        ShouldUseCensus2000CountySubRegions = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000MinorCivilDivisions), true) == 0)
                    {
                        ShouldUseCensus2000MinorCivilDivisions = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000Places), true) == 0)
                    {
                        ShouldUseCensus2000Places = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2000ZCTAs), true) == 0)
                    {
                        ShouldUseCensus2000ZCTAs = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2005TigerLines), true) == 0)
                    {
                        ShouldUseCensus2005TigerLines = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010ConsolidatedCities), true) == 0)
                    {
                        ShouldUseCensus2010ConsolidatedCities = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010Counties), true) == 0)
                    {
                        ShouldUseCensus2010Counties = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010CountySubRegions), true) == 0)
                    {
                        ShouldUseCensus2010CountySubRegions = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010Places), true) == 0)
                    {
                        ShouldUseCensus2010Places = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010States), true) == 0)
                    {
                        ShouldUseCensus2010States = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010TigerLines), true) == 0)
                    {
                        ShouldUseCensus2010TigerLines = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2008TigerLines), true) == 0)
                    {
                        ShouldUseCensus2008TigerLines = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Census2010ZCTAs), true) == 0)
                    {
                        ShouldUseCensus2010ZCTAs = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.ESRIStreetMapNorthAmerica), true) == 0)
                    {
                        ShouldUseESRIStreetMapsNorthAmerica = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.ParcelCentroids), true) == 0)
                    {
                        ShouldUseLocalParcelCentroids = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.ParcelGeometries), true) == 0)
                    {
                        ShouldUseLocalParcelGeometries = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.BoundarySolutionsParcelCentroids), true) == 0)
                    {
                        // The BoundarySolutionsParcelCentroids name turns on
                        // ShouldUseBoundarySolutionsParcelGeometries, the same pairing the
                        // name-list builders use.
                        ShouldUseBoundarySolutionsParcelGeometries = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Navteq2008), true) == 0)
                    {
                        ShouldUseNavteq2008 = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.Navteq2012), true) == 0)
                    {
                        ShouldUseNavteq2012 = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceName(ReferenceSourceType.USPSTigerZipPlus4), true) == 0)
                    {
                        ShouldUseUSPSTigerZipPlus4 = true;
                    }
                    //short name match
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000Counties), true) == 0)
                    {
                        // Reached only when no full name matched. The same switches are set here
                        // from the abbreviated forms, so short names are accepted as well.
                        ShouldUseCensus2000Counties = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000CountySubRegions), true) == 0)
                    {
                        ShouldUseCensus2000CountySubRegions = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000MinorCivilDivisions), true) == 0)
                    {
                        ShouldUseCensus2000MinorCivilDivisions = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000Places), true) == 0)
                    {
                        ShouldUseCensus2000Places = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2000ZCTAs), true) == 0)
                    {
                        ShouldUseCensus2000ZCTAs = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2005TigerLines), true) == 0)
                    {
                        ShouldUseCensus2005TigerLines = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010ConsolidatedCities), true) == 0)
                    {
                        ShouldUseCensus2010ConsolidatedCities = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010Counties), true) == 0)
                    {
                        ShouldUseCensus2010Counties = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010CountySubRegions), true) == 0)
                    {
                        ShouldUseCensus2010CountySubRegions = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010Places), true) == 0)
                    {
                        ShouldUseCensus2010Places = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010States), true) == 0)
                    {
                        ShouldUseCensus2010States = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010TigerLines), true) == 0)
                    {
                        ShouldUseCensus2010TigerLines = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2008TigerLines), true) == 0)
                    {
                        ShouldUseCensus2008TigerLines = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Census2010ZCTAs), true) == 0)
                    {
                        ShouldUseCensus2010ZCTAs = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.ESRIStreetMapNorthAmerica), true) == 0)
                    {
                        ShouldUseESRIStreetMapsNorthAmerica = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.ParcelCentroids), true) == 0)
                    {
                        ShouldUseLocalParcelCentroids = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.ParcelGeometries), true) == 0)
                    {
                        ShouldUseLocalParcelGeometries = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.BoundarySolutionsParcelCentroids), true) == 0)
                    {
                        ShouldUseBoundarySolutionsParcelGeometries = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Navteq2008), true) == 0)
                    {
                        ShouldUseNavteq2008 = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.Navteq2012), true) == 0)
                    {
                        ShouldUseNavteq2012 = true;
                    }
                    else if (string.Compare(referenceSourceName, referenceSourceTypeManager.GetReferenceSourceShortName(ReferenceSourceType.USPSTigerZipPlus4), true) == 0)
                    {
                        // A token that matches neither "all" nor any full or short name falls
                        // through every test and is ignored without an error.
                        ShouldUseUSPSTigerZipPlus4 = true;
                    }
                }
            }
        }
    }
}
