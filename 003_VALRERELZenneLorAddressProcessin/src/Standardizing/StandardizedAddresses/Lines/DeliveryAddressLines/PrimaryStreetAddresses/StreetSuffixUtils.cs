/*
 * Supplies the static data for normalizing a street suffix: one standard abbreviation per suffix,
 * a long list of recognized spellings as named strings, and one array of variant spellings per
 * suffix. During type initialization each variant array and its standard abbreviation go into a
 * SynonymSet constructor, giving one named set per suffix. The set fields come after the arrays
 * and strings they read, and that order is what keeps their constructor arguments non-null. None
 * of the set initializers reads the ABBRV_ strings. STREET_SUFFIX_SYNS starts out as an empty
 * ArrayList.
 */
namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.DeliveryAddressLines.PrimaryStreetAddresses
{
    using VALREREL.ZenneLor.Common.Synonyms;
    using System.Collections;

    public partial class StreetSuffixUtils
    {
        #region STANDARD FORMS
        /// <summary>
        /// Each standard abbreviation is paired with one SYN_ array; this one goes to
        /// SYN_ALLEY_SET. These are public static fields, not const or readonly, and each is read
        /// when its SYN_*_SET initializer runs during type initialization. Assigning a new value
        /// later changes the field but not the string reference already handed to the set
        /// constructor.
        /// </summary>
        public static string STREET_SUFFIX_ALLEY                            = "Aly";
        /// <summary>
        /// 'Anx' is also the first entry of SYN_ANNEX, so the standard spelling itself sits in
        /// SYN_ANNEX_SET next to 'Anex', 'Annex' and 'Annx'.
        /// </summary>
        public static string STREET_SUFFIX_ANNEX                            = "Anx";
        /// <summary>
        /// SYN_ARCADE holds only this 'Arc' and the full word 'Arcade', so its set has just two
        /// members.
        /// </summary>
        public static string STREET_SUFFIX_ARCADE                           = "Arc";
        /// <summary>
        /// Standard for SYN_AVENUE_SET. That array lists twelve spellings, for example 'Av',
        /// 'Avenu' and 'Aevnue', and every one of them shares this 'Ave' as its set's standard.
        /// </summary>
        public static string STREET_SUFFIX_AVENUE                           = "Ave";
        /// <summary>
        /// SYN_BAYOO_SET pairs this 'Byu' with the array holding 'Byu', 'Bayoo' and 'Bayou'.
        /// </summary>
        public static string STREET_SUFFIX_BAYOO                            = "Byu";
        /// <summary>
        /// SYN_BEACH holds only 'Bch' and 'Beach', so both spellings group under this value.
        /// </summary>
        public static string STREET_SUFFIX_BEACH                            = "Bch";
        /// <summary>
        /// SYN_BEND pairs 'Bnd' with the full word 'Bend'.
        /// </summary>
        public static string STREET_SUFFIX_BEND                             = "Bnd";
        /// <summary>
        /// Singular and plural get separate standards, 'Blf' here and 'Blfs' next, each with its
        /// own array, so 'Bluff' and 'Bluffs' end up in different sets.
        /// </summary>
        public static string STREET_SUFFIX_BLUFF                            = "Blf";
        public static string STREET_SUFFIX_BLUFFS                           = "Blfs";
        public static string STREET_SUFFIX_BOTTOM                           = "Btm";
        /// <summary>
        /// SYN_BOULEVARD_SET ties this 'Blvd' to eleven spellings, including truncated forms such
        /// as 'Boulevar' and 'Boulava' and the shortening 'Boul'.
        /// </summary>
        public static string STREET_SUFFIX_BOULEVARD                        = "Blvd";
        /// <summary>
        /// Two-letter standard; SYN_BRANCH adds 'Brnch' and 'Branch' to it.
        /// </summary>
        public static string STREET_SUFFIX_BRANCH                           = "Br";
        /// <summary>
        /// 'Brg' is the second entry of SYN_BRIDGE, after 'Brdge'. A standard does not have to be
        /// the first element of its array for the set to be built.
        /// </summary>
        public static string STREET_SUFFIX_BRIDGE                           = "Brg";
        public static string STREET_SUFFIX_BROOK                            = "Brk";
        public static string STREET_SUFFIX_BROOKS                           = "Brks";
        /// <summary>
        /// SYN_BURG pairs 'Bg' with 'Burg'; the plural 'Bgs' and 'Burgs' have their own array and
        /// set.
        /// </summary>
        public static string STREET_SUFFIX_BURG                             = "Bg";
        public static string STREET_SUFFIX_BURGS                            = "Bgs";
        /// <summary>
        /// SYN_BYPASS lists this 'Byp', the step-by-step truncations 'Bypa' and 'Bypas', the full
        /// 'Bypass', and 'Byps'.
        /// </summary>
        public static string STREET_SUFFIX_BYPASS                           = "Byp";
        /// <summary>
        /// SYN_CAMP adds 'Cmp' and 'Camp' to this two-letter standard.
        /// </summary>
        public static string STREET_SUFFIX_CAMP                             = "Cp";
        public static string STREET_SUFFIX_CANYON                           = "Cyn";
        public static string STREET_SUFFIX_CAPE                             = "Cpe";
        /// <summary>
        /// SYN_CAUSEWAY supplies 'Causway', 'Causewy' and 'Causeway' alongside this 'Cswy'.
        /// </summary>
        public static string STREET_SUFFIX_CAUSEWAY                         = "Cswy";
        /// <summary>
        /// SYN_CENTER collects both 'Center' and 'Centre' as well as shortenings like 'Cen',
        /// 'Centr' and 'Cntr', all under this 'Ctr'.
        /// </summary>
        public static string STREET_SUFFIX_CENTER                           = "Ctr";
        public static string STREET_SUFFIX_CENTERS                          = "Ctrs";
        /// <summary>
        /// SYN_CIRCLE includes letter-swapped spellings such as 'Cirlce' and 'Cilcre', plus
        /// 'Cercle', all paired with 'Cir'.
        /// </summary>
        public static string STREET_SUFFIX_CIRCLE                           = "Cir";
        public static string STREET_SUFFIX_CIRCLES                          = "Cirs";
        public static string STREET_SUFFIX_CLIFF                            = "Clf";
        public static string STREET_SUFFIX_CLIFFS                           = "Clfs";
        /// <summary>
        /// Paired with SYN_CLUB, which also lists the two-letter 'Cl' and the swapped spelling
        /// 'Culb'.
        /// </summary>
        public static string STREET_SUFFIX_CLUB                             = "Clb";
        public static string STREET_SUFFIX_COMMON                           = "Cmn";
        /// <summary>
        /// SYN_CORNER adds the dropped-letter spellings 'Corne' and 'Cornr' to 'Cor' and 'Corner'.
        /// </summary>
        public static string STREET_SUFFIX_CORNER                           = "Cor";
        public static string STREET_SUFFIX_CORNERS                          = "Cors";
        public static string STREET_SUFFIX_COURSE                           = "Crse";
        /// <summary>
        /// SYN_COURT groups 'Crt' and 'Court' with this 'Ct'; 'Courts' and 'Cts' sit in the
        /// separate SYN_COURTS with standard 'Cts'.
        /// </summary>
        public static string STREET_SUFFIX_COURT                            = "Ct";
        public static string STREET_SUFFIX_COURTS                           = "Cts";
        public static string STREET_SUFFIX_COVE                             = "Cv";
        public static string STREET_SUFFIX_COVES                            = "Cvs";
        /// <summary>
        /// SYN_CREEK pairs this with 'Creek' and the spelling 'Krk'.
        /// </summary>
        public static string STREET_SUFFIX_CREEK                            = "Crk";
        /// <summary>
        /// SYN_CRESCENT covers dropped-letter spellings such as 'Cresent', 'Crsent' and 'Crsnt'
        /// next to the full 'Crescent'.
        /// </summary>
        public static string STREET_SUFFIX_CRESCENT                         = "Cres";
        public static string STREET_SUFFIX_CREST                            = "Crst";
        /// <summary>
        /// These fields are ordered by the full suffix word, not by value, so 'Xing' sits between
        /// Crest and Curve. SYN_CROSSING lists it with 'Krossing', 'Crossng', 'Crossing' and a
        /// one-character 'x'.
        /// </summary>
        public static string STREET_SUFFIX_CROSSING                         = "Xing";
        /// <summary>
        /// SYN_CROSSROAD pairs 'Xrd' with only 'Crossroad'.
        /// </summary>
        public static string STREET_SUFFIX_CROSSROAD                        = "Xrd";
        /// <summary>
        /// Four-letter standard; SYN_CURVE holds it and 'Curve'.
        /// </summary>
        public static string STREET_SUFFIX_CURVE                            = "Curv";
        public static string STREET_SUFFIX_DALE                             = "Dl";
        public static string STREET_SUFFIX_DAM                              = "Dm";
        public static string STREET_SUFFIX_DIVIDE                           = "Dv";
        /// <summary>
        /// SYN_DRIVE adds 'Driv', 'Drive' and 'Drv'; the plural 'Drives' belongs to SYN_DRIVES,
        /// whose standard is 'Drs'.
        /// </summary>
        public static string STREET_SUFFIX_DRIVE                            = "Dr";
        public static string STREET_SUFFIX_DRIVES                           = "Drs";
        public static string STREET_SUFFIX_ESTATE                           = "Est";
        public static string STREET_SUFFIX_ESTATES                          = "Ests";
        /// <summary>
        /// SYN_EXPRESSWAY holds 'Expw', 'Expy', 'Expressway', 'Expr', 'Expri' and the shorter word
        /// 'Express'; all six share this standard.
        /// </summary>
        public static string STREET_SUFFIX_EXPRESSWAY                       = "Expy";
        /// <summary>
        /// SYN_EXTENSION pairs 'Extension', 'Extn' and 'Extnsn' with 'Ext'; 'Exts' is the separate
        /// plural standard.
        /// </summary>
        public static string STREET_SUFFIX_EXTENSION                        = "Ext";
        public static string STREET_SUFFIX_EXTENSIONS                       = "Exts";
        /// <summary>
        /// The standard is the whole word 'Fall', like several other short words kept unabbreviated
        /// here, such as 'Loop', 'Mall' and 'Path'.
        /// </summary>
        public static string STREET_SUFFIX_FALL                             = "Fall";
        public static string STREET_SUFFIX_FALLS                            = "Fls";
        public static string STREET_SUFFIX_FERRY                            = "Fry";
        public static string STREET_SUFFIX_FIELD                            = "Fld";
        public static string STREET_SUFFIX_FIELDS                           = "Flds";
        public static string STREET_SUFFIX_FLAT                             = "Flt";
        public static string STREET_SUFFIX_FLATS                            = "Flts";
        public static string STREET_SUFFIX_FORD                             = "Frd";
        public static string STREET_SUFFIX_FORDS                            = "Frds";
        /// <summary>
        /// Standard for SYN_FOREST_SET, which is built from a two-entry array.
        /// </summary>
        public static string STREET_SUFFIX_FOREST                           = "Frst";
        public static string STREET_SUFFIX_FORGE                            = "Frg";
        public static string STREET_SUFFIX_FORGES                           = "Frgs";
        public static string STREET_SUFFIX_FORK                             = "Frk";
        public static string STREET_SUFFIX_FORKS                            = "Frks";
        /// <summary>
        /// SYN_FORT lists 'Ft', 'Frt' and 'Fort', all grouped under this value.
        /// </summary>
        public static string STREET_SUFFIX_FORT                             = "Ft";
        /// <summary>
        /// SYN_FREEWAY contains seven spellings, from 'Fway' to 'Freewy', all tied to 'Fwy'.
        /// </summary>
        public static string STREET_SUFFIX_FREEWAY                          = "Fwy";
        /// <summary>
        /// Standard for SYN_GARDEN_SET; 'Gdn' differs from the plural standard 'Gdns' only by the
        /// trailing s.
        /// </summary>
        public static string STREET_SUFFIX_GARDEN                           = "Gdn";
        public static string STREET_SUFFIX_GARDENS                          = "Gdns";
        /// <summary>
        /// SYN_GATEWAY groups 'Gatewy', 'Gatway' and 'Gtway' under this 'Gtwy'.
        /// </summary>
        public static string STREET_SUFFIX_GATEWAY                          = "Gtwy";
        public static string STREET_SUFFIX_GLEN                             = "Gln";
        public static string STREET_SUFFIX_GLENS                            = "Glns";
        public static string STREET_SUFFIX_GREEN                            = "Grn";
        public static string STREET_SUFFIX_GREENS                           = "Grns";
        public static string STREET_SUFFIX_GROVE                            = "Grv";
        public static string STREET_SUFFIX_GROVES                           = "Grvs";
        /// <summary>
        /// SYN_HARBOR adds 'Harbor', 'Harbr' and 'Hrbor'; 'Hbrs' is the plural standard declared
        /// next.
        /// </summary>
        public static string STREET_SUFFIX_HARBOR                           = "Hbr";
        public static string STREET_SUFFIX_HARBORS                          = "Hbrs";
        public static string STREET_SUFFIX_HAVEN                            = "Hvn";
        /// <summary>
        /// Only the plural has a standard in this family; SYN_HEIGHTS also carries the singular
        /// spellings 'Height' and 'Ht', so they share this 'Hts'.
        /// </summary>
        public static string STREET_SUFFIX_HEIGHTS                          = "Hts";
        /// <summary>
        /// SYN_HIGHWAY groups spellings starting 'Hway', 'Hyway' and 'Hiway' with the full
        /// 'Highway' under 'Hwy'.
        /// </summary>
        public static string STREET_SUFFIX_HIGHWAY                          = "Hwy";
        public static string STREET_SUFFIX_HILL                             = "Hl";
        public static string STREET_SUFFIX_HILLS                            = "Hls";
        /// <summary>
        /// A singular standard, but SYN_HOLLOW also contains 'Hollows' and 'Holws', so plural
        /// spellings fall into this set as well.
        /// </summary>
        public static string STREET_SUFFIX_HOLLOW                           = "Holw";
        public static string STREET_SUFFIX_INLET                            = "Inlt";
        /// <summary>
        /// 'Is', 'Iss' and 'Isle' are three separate standards with three arrays; 'Islnd' pairs
        /// with 'Is' and 'Islnds' with 'Iss'.
        /// </summary>
        public static string STREET_SUFFIX_ISLAND                           = "Is";
        public static string STREET_SUFFIX_ISLANDS                          = "Iss";
        /// <summary>
        /// SYN_ISLE contains only 'Isle' itself, so its set has no spelling other than this
        /// standard.
        /// </summary>
        public static string STREET_SUFFIX_ISLE                             = "Isle";
        /// <summary>
        /// SYN_JUNCTION pairs 'Junction', 'Jction', 'Jctn' and 'Juncton' with 'Jct'.
        /// </summary>
        public static string STREET_SUFFIX_JUNCTION                         = "Jct";
        public static string STREET_SUFFIX_JUNCTIONS                        = "Jcts";
        /// <summary>
        /// SYN_KEY pairs 'Ky' with 'Key'; 'Kys' and 'Keys' form the plural set.
        /// </summary>
        public static string STREET_SUFFIX_KEY                              = "Ky";
        public static string STREET_SUFFIX_KEYS                             = "Kys";
        public static string STREET_SUFFIX_KNOLL                            = "Knl";
        public static string STREET_SUFFIX_KNOLLS                           = "Knls";
        /// <summary>
        /// SYN_LAKE pairs 'Lk' with 'Lake' only.
        /// </summary>
        public static string STREET_SUFFIX_LAKE                             = "Lk";
        public static string STREET_SUFFIX_LAKES                            = "Lks";
        /// <summary>
        /// SYN_LAND holds only 'Land', so its set contains nothing but this standard.
        /// </summary>
        public static string STREET_SUFFIX_LAND                             = "Land";
        /// <summary>
        /// SYN_LANDING adds 'Lndng' and 'Landing' to 'Lndg'.
        /// </summary>
        public static string STREET_SUFFIX_LANDING                          = "Lndg";
        /// <summary>
        /// SYN_LANE pairs only 'Ln' and 'Lane'.
        /// </summary>
        public static string STREET_SUFFIX_LANE                             = "Ln";
        public static string STREET_SUFFIX_LIGHT                            = "Lgt";
        public static string STREET_SUFFIX_LIGHTS                           = "Lgts";
        /// <summary>
        /// SYN_LOAF pairs this two-letter 'Lf' with 'Loaf'.
        /// </summary>
        public static string STREET_SUFFIX_LOAF                             = "Lf";
        public static string STREET_SUFFIX_LOCK                             = "Lck";
        public static string STREET_SUFFIX_LOCKS                            = "Lcks";
        public static string STREET_SUFFIX_LODGE                            = "Ldg";
        /// <summary>
        /// SYN_LOOP adds the plural 'Loops'; no separate plural standard exists, so both spellings
        /// share 'Loop'.
        /// </summary>
        public static string STREET_SUFFIX_LOOP                             = "Loop";
        /// <summary>
        /// SYN_MALL holds only 'Mall', the same text as this standard.
        /// </summary>
        public static string STREET_SUFFIX_MALL                             = "Mall";
        public static string STREET_SUFFIX_MANOR                            = "Mnr";
        public static string STREET_SUFFIX_MANORS                           = "Mnrs";
        public static string STREET_SUFFIX_MEADOW                           = "Mdw";
        public static string STREET_SUFFIX_MEADOWS                          = "Mdws";
        /// <summary>
        /// SYN_MEWS holds only 'Mews', the same text as this standard.
        /// </summary>
        public static string STREET_SUFFIX_MEWS                             = "Mews";
        public static string STREET_SUFFIX_MILL                             = "Ml";
        public static string STREET_SUFFIX_MILLS                            = "Mls";
        public static string STREET_SUFFIX_MISSION                          = "Msn";
        /// <summary>
        /// SYN_MOTORWAY pairs 'Mtwy' with 'Motorway'.
        /// </summary>
        public static string STREET_SUFFIX_MOTORWAY                         = "Mtwy";
        /// <summary>
        /// Three standards cover this family, 'Mt', 'Mtn' and 'Mtns', each with its own array and
        /// set; SYN_MOUNT adds 'Mnt' and 'Mount' to this one.
        /// </summary>
        public static string STREET_SUFFIX_MOUNT                            = "Mt";
        public static string STREET_SUFFIX_MOUNTAIN                         = "Mtn";
        public static string STREET_SUFFIX_MOUNTAINS                        = "Mtns";
        public static string STREET_SUFFIX_NECK                             = "Nck";
        /// <summary>
        /// SYN_ORCHARD adds 'Orchrd' and 'Orchard' to 'Orch'.
        /// </summary>
        public static string STREET_SUFFIX_ORCHARD                          = "Orch";
        public static string STREET_SUFFIX_OVAL                             = "Oval";
        /// <summary>
        /// SYN_OVERPASS pairs 'Opas' with 'Overpass' and 'Ovlps'.
        /// </summary>
        public static string STREET_SUFFIX_OVERPASS                         = "Opas";
        /// <summary>
        /// SYN_PARK lists 'Park' and 'Prk'; 'Parks' has its own standard declared next.
        /// </summary>
        public static string STREET_SUFFIX_PARK                             = "Park";
        /// <summary>
        /// Standard equal to the full plural word; SYN_PARKS adds 'Prks' and 'Pks' to it.
        /// </summary>
        public static string STREET_SUFFIX_PARKS                            = "Parks";
        /// <summary>
        /// Standard for SYN_PARKWAY_SET, whose array has eight spellings including 'Parkwy',
        /// 'Parkw' and 'Pway'.
        /// </summary>
        public static string STREET_SUFFIX_PARKWAY                          = "Pkwy";
        /// <summary>
        /// Plural standard; SYN_PARKWAYS adds 'Parkways' and 'Pkways'.
        /// </summary>
        public static string STREET_SUFFIX_PARKWAYS                         = "Pkwys";
        public static string STREET_SUFFIX_PASS                             = "Pass";
        /// <summary>
        /// SYN_PASSAGE pairs 'Psge' with 'Passage'.
        /// </summary>
        public static string STREET_SUFFIX_PASSAGE                          = "Psge";
        public static string STREET_SUFFIX_PATH                             = "Path";
        public static string STREET_SUFFIX_PIKE                             = "Pike";
        public static string STREET_SUFFIX_PINE                             = "Pne";
        public static string STREET_SUFFIX_PINES                            = "Pnes";
        /// <summary>
        /// SYN_PLACE pairs only 'Pl' and 'Place'.
        /// </summary>
        public static string STREET_SUFFIX_PLACE                            = "Pl";
        public static string STREET_SUFFIX_PLAIN                            = "Pln";
        public static string STREET_SUFFIX_PLAINS                           = "Plns";
        /// <summary>
        /// 'Plz' is the last of SYN_PLAZA's three entries, after 'Plaza' and 'Plza'.
        /// </summary>
        public static string STREET_SUFFIX_PLAZA                            = "Plz";
        public static string STREET_SUFFIX_POINT                            = "Pt";
        public static string STREET_SUFFIX_POINTS                           = "Pts";
        public static string STREET_SUFFIX_PORT                             = "Prt";
        public static string STREET_SUFFIX_PORTS                            = "Prts";
        /// <summary>
        /// Two-letter standard; SYN_PRAIRIE adds 'Prairie', 'Prarie' and 'Prr'.
        /// </summary>
        public static string STREET_SUFFIX_PRAIRIE                          = "Pr";
        /// <summary>
        /// SYN_RADIAL pairs 'Rad', 'Radial' and 'Radiel' with 'Radl'.
        /// </summary>
        public static string STREET_SUFFIX_RADIAL                           = "Radl";
        public static string STREET_SUFFIX_RAMP                             = "Ramp";
        /// <summary>
        /// SYN_RANCH includes the plural 'Ranches', so that spelling also groups under this
        /// singular standard.
        /// </summary>
        public static string STREET_SUFFIX_RANCH                            = "Rnch";
        public static string STREET_SUFFIX_RAPID                            = "Rpd";
        public static string STREET_SUFFIX_RAPIDS                           = "Rpds";
        public static string STREET_SUFFIX_REST                             = "Rst";
        public static string STREET_SUFFIX_RIDGE                            = "Rdg";
        public static string STREET_SUFFIX_RIDGES                           = "Rdgs";
        public static string STREET_SUFFIX_RIVER                            = "Riv";
        /// <summary>
        /// Standard for SYN_ROAD_SET; 'Roads' is grouped separately under 'Rds'.
        /// </summary>
        public static string STREET_SUFFIX_ROAD                             = "Rd";
        public static string STREET_SUFFIX_ROADS                            = "Rds";
        /// <summary>
        /// SYN_ROUTE adds 'Rt' and 'Route' to 'Rte'.
        /// </summary>
        public static string STREET_SUFFIX_ROUTE                            = "Rte";
        /// <summary>
        /// Row, Rue and Run are standards equal to their own words, and each set is built from a
        /// single-entry array.
        /// </summary>
        public static string STREET_SUFFIX_ROW                              = "Row";
        public static string STREET_SUFFIX_RUE                              = "Rue";
        public static string STREET_SUFFIX_RUN                              = "Run";
        /// <summary>
        /// SYN_SHOAL pairs 'Shoal' and 'Shoar' with 'Shl'; the plural spellings go to 'Shls'.
        /// </summary>
        public static string STREET_SUFFIX_SHOAL                            = "Shl";
        public static string STREET_SUFFIX_SHOALS                           = "Shls";
        public static string STREET_SUFFIX_SHORE                            = "Shr";
        public static string STREET_SUFFIX_SHORES                           = "Shrs";
        /// <summary>
        /// SYN_SKYWAY pairs 'Skwy' with 'Skyway'.
        /// </summary>
        public static string STREET_SUFFIX_SKYWAY                           = "Skwy";
        /// <summary>
        /// Standard for SYN_SPRING_SET; the plural standard 'Spgs' is declared on the next line.
        /// </summary>
        public static string STREET_SUFFIX_SPRING                           = "Spg";
        public static string STREET_SUFFIX_SPRINGS                          = "Spgs";
        /// <summary>
        /// Standard for SYN_SPUR_SET; 'Spurs' is the next standard.
        /// </summary>
        public static string STREET_SUFFIX_SPUR                             = "Spur";
        public static string STREET_SUFFIX_SPURS                            = "Spurs";
        /// <summary>
        /// SYN_SQUARE pairs five spellings, from 'Sq' to 'Square', with this standard.
        /// </summary>
        public static string STREET_SUFFIX_SQUARE                           = "Sq";
        public static string STREET_SUFFIX_SQUARES                          = "Sqs";
        /// <summary>
        /// SYN_STATION adds 'Station', 'Statn' and 'Stn' to 'Sta'.
        /// </summary>
        public static string STREET_SUFFIX_STATION                          = "Sta";
        /// <summary>
        /// SYN_STRAVENUE has eight spellings, from 'Stra' to 'Strvnue', all grouped under this
        /// four-letter standard.
        /// </summary>
        public static string STREET_SUFFIX_STRAVENUE                        = "Stra";
        public static string STREET_SUFFIX_STREAM                           = "Strm";
        /// <summary>
        /// SYN_STREET pairs 'St' with 'Str', 'Street' and 'Strt'.
        /// </summary>
        public static string STREET_SUFFIX_STREET                           = "St";
        public static string STREET_SUFFIX_STREETS                          = "Sts";
        /// <summary>
        /// SYN_SUMMIT adds 'Sumit', 'Sumitt' and 'Summit' to 'Smt'.
        /// </summary>
        public static string STREET_SUFFIX_SUMMIT                           = "Smt";
        /// <summary>
        /// SYN_TERRACE adds 'Terr' and 'Terrace' to 'Ter'.
        /// </summary>
        public static string STREET_SUFFIX_TERRACE                          = "Ter";
        /// <summary>
        /// Standard for SYN_THROUGHWAY_SET, built from 'Thrwy' and 'Throughway'.
        /// </summary>
        public static string STREET_SUFFIX_THROUGHWAY                       = "Trwy";
        public static string STREET_SUFFIX_TRACE                            = "Trce";
        /// <summary>
        /// SYN_TRACK groups 'Trk', 'Trak', 'Track' and 'Trks' under this four-letter standard.
        /// </summary>
        public static string STREET_SUFFIX_TRACK                            = "Trak";
        /// <summary>
        /// SYN_TRAFFICWAY adds 'Trafficway', 'Trfwy' and 'Traffway' to 'Trfy'.
        /// </summary>
        public static string STREET_SUFFIX_TRAFFICWAY                       = "Trfy";
        /// <summary>
        /// SYN_TRAIL groups 'Trl', 'Trls' and 'Trail' under this standard.
        /// </summary>
        public static string STREET_SUFFIX_TRAIL                            = "Trl";
        /// <summary>
        /// SYN_TUNNEL groups six singular and plural spellings under 'Tunl'.
        /// </summary>
        public static string STREET_SUFFIX_TUNNEL                           = "Tunl";
        /// <summary>
        /// SYN_TURNPIKE lists 'Tpke' first and this 'Tpk' second among six spellings.
        /// </summary>
        public static string STREET_SUFFIX_TURNPIKE                         = "Tpk";
        /// <summary>
        /// SYN_UNDERPASS pairs 'Upas' with 'Underpass' and 'Undrpss'.
        /// </summary>
        public static string STREET_SUFFIX_UNDERPASS                        = "Upas";
        /// <summary>
        /// SYN_UNION pairs 'Un' with 'Union'; 'Uns' is the plural standard.
        /// </summary>
        public static string STREET_SUFFIX_UNION                            = "Un";
        public static string STREET_SUFFIX_UNIONS                           = "Uns";
        /// <summary>
        /// SYN_VALLEY lists 'Vlly', 'Vally', 'Vy' and 'Valley' alongside this 'Vly', which sits
        /// third in the array.
        /// </summary>
        public static string STREET_SUFFIX_VALLEY                           = "Vly";
        public static string STREET_SUFFIX_VALLEYS                          = "Vlys";
        /// <summary>
        /// SYN_VIADUCT pairs 'Vdct', 'Viadct' and 'Viaduct' with 'Via'.
        /// </summary>
        public static string STREET_SUFFIX_VIADUCT                          = "Via";
        /// <summary>
        /// SYN_VIEW adds 'Vie' and 'View' to 'Vw'.
        /// </summary>
        public static string STREET_SUFFIX_VIEW                             = "Vw";
        public static string STREET_SUFFIX_VIEWS                            = "Vws";
        /// <summary>
        /// SYN_VILLAGE groups spellings such as 'Villag', 'Villg' and 'Villiage' under 'Vlg'.
        /// </summary>
        public static string STREET_SUFFIX_VILLAGE                          = "Vlg";
        public static string STREET_SUFFIX_VILLAGES                         = "Vlgs";
        /// <summary>
        /// SYN_VILLE pairs 'Vl' with 'Vile' and 'Ville'.
        /// </summary>
        public static string STREET_SUFFIX_VILLE                            = "Vl";
        /// <summary>
        /// SYN_VISTA groups 'Vist', 'Vst', 'Vsta', 'Vista' and 'Viw' under 'Vis'.
        /// </summary>
        public static string STREET_SUFFIX_VISTA                            = "Vis";
        /// <summary>
        /// SYN_WALK holds only 'Walk'.
        /// </summary>
        public static string STREET_SUFFIX_WALK                             = "Walk";
        public static string STREET_SUFFIX_WALKS                            = "Walk";
        public static string STREET_SUFFIX_WALL                             = "Wl";
        /// <summary>
        /// SYN_WAY adds only 'Wy'; the plural 'Ways' has its own set.
        /// </summary>
        public static string STREET_SUFFIX_WAY                              = "Way";
        public static string STREET_SUFFIX_WAYS                             = "Ways";
        public static string STREET_SUFFIX_WELL                             = "Wl";
        /// <summary>
        /// SYN_WELLS pairs 'Wls' with 'Wells'.
        /// </summary>
        public static string STREET_SUFFIX_WELLS                            = "Wls";

        #endregion
        #region ABBREVIATED FORMS

        /// <summary>
        /// Named spellings that may be written for a suffix. The set initializers never read these
        /// fields; SYN_ arrays spell their entries as separate literals, so editing a value here
        /// leaves every SynonymSet unchanged.
        /// </summary>
        public static string ABBRV_ALLEE                                    = "Allee";
        public static string ABBRV_ALLEY                                    = "Aly";
        public static string ABBRV_ALLY                                     = "Ally";
        public static string ABBRV_ALY                                      = "Aly";
        /// <summary>
        /// 'Anex', 'Annex', 'Annx' and 'Anx' here match the four literals of SYN_ANNEX exactly.
        /// </summary>
        public static string ABBRV_ANEX                                     = "Anex";
        public static string ABBRV_ANNEX                                    = "Annex";
        public static string ABBRV_ANNX                                     = "Annx";
        public static string ABBRV_ANX                                      = "Anx";
        public static string ABBRV_ARC                                      = "Arc";
        public static string ABBRV_ARCADE                                   = "Arcade";
        /// <summary>
        /// 'Av' is also the first literal of SYN_AVENUE, which pairs with 'Ave'.
        /// </summary>
        public static string ABBRV_AV                                       = "Av";
        public static string ABBRV_AVE                                      = "Ave";
        public static string ABBRV_AVEN                                     = "Aven";
        public static string ABBRV_AVENE                                    = "Avene";
        public static string ABBRV_AVENU                                    = "Avenu";
        public static string ABBRV_AVENUE                                   = "Avenue";
        public static string ABBRV_AVN                                      = "Avn";
        public static string ABBRV_AVNUE                                    = "Avnue";
        /// <summary>
        /// 'Aevnue' also appears as a literal in SYN_AVENUE, so SYN_AVENUE_SET pairs that spelling
        /// with 'Ave'.
        /// </summary>
        public static string ABBRV_AEVNUE                                   = "Aevnue";
        public static string ABBRV_BAYOO                                    = "Bayoo";
        /// <summary>
        /// 'Bayou' is in SYN_BAYOO, whose set pairs it with 'Byu'.
        /// </summary>
        public static string ABBRV_BAYOU                                    = "Bayou";
        public static string ABBRV_BCH                                      = "Bch";
        public static string ABBRV_BEACH                                    = "Beach";
        public static string ABBRV_BEND                                     = "Bend";
        public static string ABBRV_BG                                       = "Bg";
        public static string ABBRV_BGS                                      = "Bgs";
        public static string ABBRV_BLF                                      = "Blf";
        public static string ABBRV_BLFS                                     = "Blfs";
        /// <summary>
        /// 'Bluf' is in SYN_BLUFF and so groups with the standard 'Blf'.
        /// </summary>
        public static string ABBRV_BLUF                                     = "Bluf";
        public static string ABBRV_BLUFF                                    = "Bluff";
        public static string ABBRV_BLUFFS                                   = "Bluffs";
        public static string ABBRV_BLVD                                     = "Blvd";
        public static string ABBRV_BVD                                      = "Bvd";
        public static string ABBRV_BIVD                                     = "Bivd";
        public static string ABBRV_BIV                                      = "Biv";
        public static string ABBRV_BLV                                      = "Blv";
        public static string ABBRV_BL                                       = "Bl";
        public static string ABBRV_BND                                      = "Bnd";
        /// <summary>
        /// 'Bot' is in SYN_BOTTOM, giving it the standard 'Btm'.
        /// </summary>
        public static string ABBRV_BOT                                      = "Bot";
        public static string ABBRV_BOTTM                                    = "Bottm";
        public static string ABBRV_BOTTOM                                   = "Bottom";
        /// <summary>
        /// 'Boul' is in SYN_BOULEVARD, giving it the standard 'Blvd'.
        /// </summary>
        public static string ABBRV_BOUL                                     = "Boul";
        public static string ABBRV_BOULEVARD                                = "Boulevard";
        public static string ABBRV_BOULV                                    = "Boulv";
        public static string ABBRV_BOULVARD                                 = "Boulvard";
        public static string ABBRV_BR                                       = "Br";
        public static string ABBRV_BRANCH                                   = "Branch";
        public static string ABBRV_BRDGE                                    = "Brdge";
        public static string ABBRV_BRG                                      = "Brg";
        public static string ABBRV_BRIDGE                                   = "Bridge";
        public static string ABBRV_BRK                                      = "Brk";
        public static string ABBRV_BRKS                                     = "Brks";
        /// <summary>
        /// 'Brnch' is in SYN_BRANCH, paired with 'Br'.
        /// </summary>
        public static string ABBRV_BRNCH                                    = "Brnch";
        public static string ABBRV_BROOK                                    = "Brook";
        public static string ABBRV_BROOKS                                   = "Brooks";
        public static string ABBRV_BTM                                      = "Btm";
        public static string ABBRV_BVLD                                     = "Bvld";
        public static string ABBRV_BURG                                     = "Burg";
        public static string ABBRV_BURGS                                    = "Burgs";
        public static string ABBRV_BYP                                      = "Byp";
        public static string ABBRV_BYPA                                     = "Bypa";
        public static string ABBRV_BYPAS                                    = "Bypas";
        public static string ABBRV_BYPASS                                   = "Bypass";
        /// <summary>
        /// 'Byps' is in SYN_BYPASS, paired with 'Byp'.
        /// </summary>
        public static string ABBRV_BYPS                                     = "Byps";
        public static string ABBRV_BYU                                      = "Byu";
        public static string ABBRV_CAMP                                     = "Camp";
        /// <summary>
        /// 'Canyn' is in SYN_CANYON, paired with 'Cyn'.
        /// </summary>
        public static string ABBRV_CANYN                                    = "Canyn";
        public static string ABBRV_CANYON                                   = "Canyon";
        public static string ABBRV_CAPE                                     = "Cape";
        public static string ABBRV_CAUSEWAY                                 = "Causeway";
        public static string ABBRV_CAUSWAY                                  = "Cau… Wddsf";
        /// <summary>
        /// 'Cen' is in SYN_CENTER, paired with 'Ctr'.
        /// </summary>
        public static string ABBRV_CEN                                      = "Cen";
        public static string ABBRV_CENT                                     = "Cent";
        public static string ABBRV_CENTER                                   = "Center";
        public static string ABBRV_CENTERS                                  = "Centers";
        public static string ABBRV_CENTR                                    = "Centr";
        /// <summary>
        /// 'Centre' is in SYN_CENTER too, so both national spellings share 'Ctr'.
        /// </summary>
        public static string ABBRV_CENTRE                                   = "Centre";
        public static string ABBRV_CIR                                      = "Cir";
        public static string ABBRV_CIRC                                     = "Circ";
        public static string ABBRV_CIRCL                                    = "Circl";
        public static string ABBRV_CIRCLE                                   = "Circle";
        /// <summary>
        /// 'Circles' is in SYN_CIRCLES, paired with the plural standard 'Cirs'.
        /// </summary>
        public static string ABBRV_CIRCLES                                  = "Circles";
        public static string ABBRV_CIRS                                     = "Cirs";
        public static string ABBRV_CK                                       = "Ck";
        public static string ABBRV_CLB                                      = "Clb";
        public static string ABBRV_CLF                                      = "Clf";
        public static string ABBRV_CLFS                                     = "Clfs";
        public static string ABBRV_CLIFF                                    = "Cliff";
        public static string ABBRV_CLIFFS                                   = "Cliffs";
        public static string ABBRV_CLUB                                     = "Club";
        public static string ABBRV_CMN                                      = "Cmn";
        /// <summary>
        /// 'Cmp' is in SYN_CAMP, paired with 'Cp'.
        /// </summary>
        public static string ABBRV_CMP                                      = "Cmp";
        public static string ABBRV_CNTER                                    = "Cnter";
        public static string ABBRV_CNTR                                     = "Cntr";
        /// <summary>
        /// 'Cnyn' is in SYN_CANYON, paired with 'Cyn'.
        /// </summary>
        public static string ABBRV_CNYN                                     = "Cnyn";
        public static string ABBRV_COMMON                                   = "Common";
        public static string ABBRV_COR                                      = "Cor";
        public static string ABBRV_CORNER                                   = "Corner";
        public static string ABBRV_CORNERS                                  = "Corners";
        public static string ABBRV_CORS                                     = "Cors";
        public static string ABBRV_COURSE                                   = "Course";
        public static string ABBRV_COURT                                    = "Court";
        public static string ABBRV_COVE                                     = "Cove";
        public static string ABBRV_COVES                                    = "Coves";
        public static string ABBRV_CP                                       = "Cp";
        public static string ABBRV_CPE                                      = "Cpe";
        public static string ABBRV_CR                                       = "Cr";
        public static string ABBRV_CRCL                                     = "Crcl";
        public static string ABBRV_CRCLE                                    = "Crcle";
        public static string ABBRV_CRECENT                                  = "Crecent";
        public static string ABBRV_CREEK                                    = "Creek";
        public static string ABBRV_CRES                                     = "Cres";
        public static string ABBRV_CRESCENT                                 = "Crescent";
        /// <summary>
        /// 'Cresent' is in SYN_CRESCENT, paired with 'Cres'.
        /// </summary>
        public static string ABBRV_CRESENT                                  = "Cresent";
        public static string ABBRV_CREST                                    = "Crest";
        public static string ABBRV_CRK                                      = "Crk";
        public static string ABBRV_CROSSING                                 = "Crossing";
        public static string ABBRV_CROSSROAD                                = "Crossroad";
        public static string ABBRV_CRSCNT                                   = "Crscnt";
        public static string ABBRV_CRSE                                     = "Crse";
        public static string ABBRV_CRSENT                                   = "Crsent";
        /// <summary>
        /// 'Crsnt' is in SYN_CRESCENT, paired with 'Cres'.
        /// </summary>
        public static string ABBRV_CRSNT                                    = "Crsnt";
        public static string ABBRV_CRSSING                                  = "Crssing";
        public static string ABBRV_CRSSNG                                   = "Crssng";
        public static string ABBRV_CRST                                     = "Crst";
        /// <summary>
        /// 'Crt' is in SYN_COURT, paired with 'Ct'.
        /// </summary>
        public static string ABBRV_CRT                                      = "Crt";
        public static string ABBRV_CRTS                                     = "Crts";
        public static string ABBRV_CSWY                                     = "Cswy";
        public static string ABBRV_CT                                       = "Ct";
        public static string ABBRV_CTR                                      = "Ctr";
        public static string ABBRV_CTRS                                     = "Ctrs";
        public static string ABBRV_CTS                                      = "Cts";
        public static string ABBRV_CURV                                     = "Curv";
        public static string ABBRV_CURVE                                    = "Curve";
        public static string ABBRV_CV                                       = "Cv";
        public static string ABBRV_CVS                                      = "Cvs";
        public static string ABBRV_CYN                                      = "Cyn";
        public static string ABBRV_DALE                                     = "Dale";
        public static string ABBRV_DAM                                      = "Dam";
        /// <summary>
        /// 'Div' is in SYN_DIVIDE, paired with 'Dv'.
        /// </summary>
        public static string ABBRV_DIV                                      = "Div";
        public static string ABBRV_DIVIDE                                   = "Divide";
        public static string ABBRV_DL                                       = "Dl";
        public static string ABBRV_DM                                       = "Dm";
        public static string ABBRV_DR                                       = "Dr";
        /// <summary>
        /// 'Driv' is in SYN_DRIVE, paired with 'Dr'.
        /// </summary>
        public static string ABBRV_DRIV                                     = "Driv";
        public static string ABBRV_DRIVE                                    = "Drive";
        public static string ABBRV_DRIVES                                   = "Drives";
        public static string ABBRV_DRV                                      = "Drv";
        public static string ABBRV_DV                                       = "Dv";
        /// <summary>
        /// 'Dvd' is in SYN_DIVIDE as well, so it also pairs with 'Dv'.
        /// </summary>
        public static string ABBRV_DVD                                      = "Dvd";
        public static string ABBRV_EST                                      = "Est";
        public static string ABBRV_ESTATE                                   = "Estate";
        public static string ABBRV_ESTATES                                  = "Estates";
        public static string ABBRV_ESTS                                     = "Ests";
        public static string ABBRV_EXP                                      = "Exp";
        public static string ABBRV_EXPR                                     = "Expr";
        /// <summary>
        /// 'Express' is in SYN_EXPRESSWAY, so this shorter word pairs with 'Expy'.
        /// </summary>
        public static string ABBRV_EXPRESS                                  = "Express";
        public static string ABBRV_EXPRESSWAY                               = "Expressway";
        /// <summary>
        /// 'Expw' is the first literal of SYN_EXPRESSWAY, paired with 'Expy'.
        /// </summary>
        public static string ABBRV_EXPW                                     = "Expw";
        public static string ABBRV_EXPY                                     = "Expy";
        public static string ABBRV_EXT                                      = "Ext";
        public static string ABBRV_EXTENSION                                = "Extension";
        public static string ABBRV_EXTENSIONS                               = "Extensions";
        public static string ABBRV_EXTN                                     = "Extn";
        /// <summary>
        /// 'Extnsn' is in SYN_EXTENSION, paired with 'Ext'.
        /// </summary>
        public static string ABBRV_EXTNSN                                   = "Extnsn";
        public static string ABBRV_EXTS                                     = "Exts";
        public static string ABBRV_FALL                                     = "Fall";
        public static string ABBRV_FALLS                                    = "Falls";
        public static string ABBRV_FERRY                                    = "Ferry";
        public static string ABBRV_FIELD                                    = "Field";
        public static string ABBRV_FIELDS                                   = "Fields";
        public static string ABBRV_FLAT                                     = "Flat";
        public static string ABBRV_FLATS                                    = "Flats";
        public static string ABBRV_FLD                                      = "Fld";
        public static string ABBRV_FLDS                                     = "Flds";
        public static string ABBRV_FLS                                      = "Fls";
        public static string ABBRV_FLT                                      = "Flt";
        public static string ABBRV_FLTS                                     = "Flts";
        public static string ABBRV_FORD                                     = "Ford";
        public static string ABBRV_FORDS                                    = "Fords";
        public static string ABBRV_FOREST                                   = "Forest";
        public static string ABBRV_FORESTS                                  = "Forests";
        /// <summary>
        /// 'Forg' is in SYN_FORGE, paired with 'Frg'.
        /// </summary>
        public static string ABBRV_FORG                                     = "Forg";
        public static string ABBRV_FORGE                                    = "Forge";
        public static string ABBRV_FORGES                                   = "Forges";
        public static string ABBRV_FORK                                     = "Fork";
        public static string ABBRV_FORKS                                    = "Forks";
        public static string ABBRV_FORT                                     = "Frt";
        public static string ABBRV_FRD                                      = "Frd";
        public static string ABBRV_FRDS                                     = "Frds";
        public static string ABBRV_FREEWAY                                  = "Freeway";
        public static string ABBRV_FREEWY                                   = "Freewy";
        public static string ABBRV_FRG                                      = "Frg";
        public static string ABBRV_FRGS                                     = "Frgs";
        public static string ABBRV_FRK                                      = "Frk";
        public static string ABBRV_FRKS                                     = "Frks";
        /// <summary>
        /// 'Frry' is in SYN_FERRY, paired with 'Fry'.
        /// </summary>
        public static string ABBRV_FRRY                                     = "Frry";
        public static string ABBRV_FRST                                     = "Frst";
        public static string ABBRV_FRT                                      = "Frt";
        /// <summary>
        /// 'Frway' is in SYN_FREEWAY, paired with 'Fwy'.
        /// </summary>
        public static string ABBRV_FRWAY                                    = "Frway";
        public static string ABBRV_FRWY                                     = "Frwy";
        public static string ABBRV_FRY                                      = "Fry";
        public static string ABBRV_FT                                       = "Ft";
        public static string ABBRV_FWY                                      = "Fwy";
        public static string ABBRV_GARDEN                                   = "Garden";
        public static string ABBRV_GARDENS                                  = "Gardens";
        /// <summary>
        /// 'Gardn' is in SYN_GARDEN, paired with 'Gdn'.
        /// </summary>
        public static string ABBRV_GARDN                                    = "Gardn";
        public static string ABBRV_GATEWAY                                  = "Gateway";
        public static string ABBRV_GATEWY                                   = "Gateway";
        public static string ABBRV_GATWAY                                   = "Gatway";
        public static string ABBRV_GDN                                      = "Gdn";
        public static string ABBRV_GDNS                                     = "Gdns";
        public static string ABBRV_GLEN                                     = "Glen";
        public static string ABBRV_GLENS                                    = "Glens";
        public static string ABBRV_GLN                                      = "Gln";
        public static string ABBRV_GLNS                                     = "Glns";
        /// <summary>
        /// 'Grden' is in SYN_GARDEN, paired with 'Gdn'.
        /// </summary>
        public static string ABBRV_GRDEN                                    = "Grden";
        public static string ABBRV_GRDN                                     = "Grdn";
        /// <summary>
        /// 'Grdns' is in SYN_GARDENS, paired with 'Gdns'.
        /// </summary>
        public static string ABBRV_GRDNS                                    = "Grdns";
        public static string ABBRV_GREEN                                    = "Green";
        public static string ABBRV_GREENS                                   = "Greens";
        public static string ABBRV_GRN                                      = "Grn";
        public static string ABBRV_GRNS                                     = "Grns";
        /// <summary>
        /// 'Grov' is in SYN_GROVE, paired with 'Grv'.
        /// </summary>
        public static string ABBRV_GROV                                     = "Grov";
        public static string ABBRV_GROVE                                    = "Grove";
        public static string ABBRV_GROVES                                   = "Groves";
        public static string ABBRV_GRV                                      = "Grv";
        public static string ABBRV_GRVS                                     = "Grvs";
        public static string ABBRV_GTWAY                                    = "Gtway";
        public static string ABBRV_GTWY                                     = "Gtwy";
        public static string ABBRV_HARB                                     = "Harb";
        public static string ABBRV_HARBOR                                   = "Harbor";
        public static string ABBRV_HARBORS                                  = "Harbors";
        /// <summary>
        /// 'Harbr' is in SYN_HARBOR, paired with 'Hbr'.
        /// </summary>
        public static string ABBRV_HARBR                                    = "Harbr";
        public static string ABBRV_HAVEN                                    = "Haven";
        /// <summary>
        /// 'Havn' is in SYN_HAVEN, paired with 'Hvn'.
        /// </summary>
        public static string ABBRV_HAVN                                     = "Havn";
        public static string ABBRV_HBR                                      = "Hbr";
        /// <summary>
        /// 'Height' is in SYN_HEIGHTS, so the singular word pairs with the plural standard 'Hts'.
        /// </summary>
        public static string ABBRV_HEIGHT                                   = "Height";
        public static string ABBRV_HEIGHTS                                  = "Heights";
        /// <summary>
        /// 'Hgts' is in SYN_HEIGHTS, paired with 'Hts'.
        /// </summary>
        public static string ABBRV_HGTS                                     = "Hgts";
        public static string ABBRV_HIGHWAY                                  = "Highway";
        public static string ABBRV_HIGHWY                                   = "Highwy";
        public static string ABBRV_HILL                                     = "Hill";
        public static string ABBRV_HILLS                                    = "Hills";
        /// <summary>
        /// 'Hiway' is in SYN_HIGHWAY, paired with 'Hwy'.
        /// </summary>
        public static string ABBRV_HIWAY                                    = "Hiway";
        public static string ABBRV_HIWY                                     = "Hiwy";
        public static string ABBRV_HL                                       = "Hl";
        public static string ABBRV_HLLW                                     = "Hllw";
        public static string ABBRV_HLS                                      = "Hls";
        public static string ABBRV_HOLLOW                                   = "Hollow";
        /// <summary>
        /// 'Hollows' is in SYN_HOLLOW, so this plural pairs with the singular standard 'Holw'.
        /// </summary>
        public static string ABBRV_HOLLOWS                                  = "Hollows";
        public static string ABBRV_HOLW                                     = "Holw";
        public static string ABBRV_HOLWS                                    = "Holws";
        public static string ABBRV_HRBOR                                    = "Hrbor";
        /// <summary>
        /// 'Ht' is in SYN_HEIGHTS, paired with 'Hts'.
        /// </summary>
        public static string ABBRV_HT                                       = "Ht";
        public static string ABBRV_HTS                                      = "Hts";
        public static string ABBRV_HVN                                      = "Hvn";
        public static string ABBRV_HWAY                                     = "Hway";
        /// <summary>
        /// 'Hyway' is in SYN_HIGHWAY, paired with 'Hwy'.
        /// </summary>
        public static string ABBRV_HYWAY                                    = "Hyway";
        public static string ABBRV_HYWY                                     = "Hywy";
        public static string ABBRV_HWY                                      = "Hwy";
        public static string ABBRV_HYW                                      = "Hyw";
        public static string ABBRV_INLET                                    = "Inlet";
        public static string ABBRV_INLT                                     = "Inlt";
        public static string ABBRV_IS                                       = "Is";
        public static string ABBRV_ISLAND                                   = "Island";
        public static string ABBRV_ISLANDS                                  = "Islands";
        public static string ABBRV_ISLE                                     = "Isle";
        public static string ABBRV_ISLES                                    = "Isles";
        /// <summary>
        /// 'Islnd' is in SYN_ISLAND, paired with 'Is'.
        /// </summary>
        public static string ABBRV_ISLND                                    = "Islnd";
        /// <summary>
        /// 'Islnds' is in SYN_ISLANDS, paired with 'Iss'.
        /// </summary>
        public static string ABBRV_ISLNDS                                   = "Islnds";
        public static string ABBRV_ISS                                      = "Iss";
        public static string ABBRV_JCT                                      = "Jct";
        /// <summary>
        /// 'Jction' is in SYN_JUNCTION, paired with 'Jct'.
        /// </summary>
        public static string ABBRV_JCTION                                   = "Jction";
        public static string ABBRV_JCTN                                     = "Jctn";
        /// <summary>
        /// 'Jctns' is in SYN_JUNCTIONS, paired with 'Jcts'.
        /// </summary>
        public static string ABBRV_JCTNS                                    = "Jctns";
        public static string ABBRV_JCTS                                     = "Jcts";
        public static string ABBRV_JUNCTION                                 = "Junction";
        public static string ABBRV_JUNCTIONS                                = "Junctions";
        public static string ABBRV_JUNCTN                                   = "Junctn";
        /// <summary>
        /// 'Juncton' is in SYN_JUNCTION, paired with 'Jct'.
        /// </summary>
        public static string ABBRV_JUNCTON                                  = "Juncton";
        public static string ABBRV_KEY                                      = "Key";
        public static string ABBRV_KEYS                                     = "Keys";
        public static string ABBRV_KNL                                      = "Knl";
        public static string ABBRV_KNLS                                     = "Knls";
        /// <summary>
        /// 'Knol' is in SYN_KNOLL, paired with 'Knl'.
        /// </summary>
        public static string ABBRV_KNOL                                     = "Knol";
        public static string ABBRV_KNOLL                                    = "Knoll";
        public static string ABBRV_KNOLLS                                   = "Knolls";
        public static string ABBRV_KY                                       = "Ky";
        public static string ABBRV_KYS                                      = "Kys";
        public static string ABBRV_LA                                       = "La";
        public static string ABBRV_LAKE                                     = "Lake";
        public static string ABBRV_LAKES                                    = "Lakes";
        public static string ABBRV_LAND                                     = "Land";
        public static string ABBRV_LANDING                                  = "Landing";
        public static string ABBRV_LANE                                     = "Lane";
        public static string ABBRV_LANES                                    = "Lanes";
        public static string ABBRV_LCK                                      = "Lck";
        public static string ABBRV_LCKS                                     = "Lcks";
        public static string ABBRV_LDG                                      = "Ldg";
        /// <summary>
        /// 'Ldge' is in SYN_LODGE, paired with 'Ldg'.
        /// </summary>
        public static string ABBRV_LDGE                                     = "Ldge";
        public static string ABBRV_LF                                       = "Lf";
        public static string ABBRV_LGT                                      = "Lgt";
        public static string ABBRV_LIGHT                                    = "Light";
        public static string ABBRV_LIGHTS                                   = "Lights";
        public static string ABBRV_LK                                       = "Lk";
        public static string ABBRV_LKS                                      = "Lks";
        public static string ABBRV_LN                                       = "Ln";
        public static string ABBRV_LNDG                                     = "Lndg";
        /// <summary>
        /// 'Lndng' is in SYN_LANDING, paired with 'Lndg'.
        /// </summary>
        public static string ABBRV_LNDNG                                    = "Lndng";
        public static string ABBRV_LOAF                                     = "Loaf";
        public static string ABBRV_LOCK                                     = "Lock";
        public static string ABBRV_LOCKS                                    = "Locks";
        public static string ABBRV_LODG                                     = "Lodg";
        public static string ABBRV_LODGE                                    = "Lodge";
        public static string ABBRV_LOOP                                     = "Loop";
        /// <summary>
        /// 'Loops' is in SYN_LOOP, paired with 'Loop'.
        /// </summary>
        public static string ABBRV_LOOPS                                    = "Loops";
        public static string ABBRV_MALL                                     = "Mall";
        public static string ABBRV_MANOR                                    = "Manor";
        public static string ABBRV_MANORS                                   = "Manors";
        public static string ABBRV_MDW                                      = "Mdw";
        public static string ABBRV_MDWS                                     = "Mdws";
        public static string ABBRV_MEADOW                                   = "Meadow";
        public static string ABBRV_MEADOWS                                  = "Meadows";
        /// <summary>
        /// 'Medows' is in SYN_MEADOWS, paired with 'Mdws'.
        /// </summary>
        public static string ABBRV_MEDOWS                                   = "Medows";
        public static string ABBRV_MEWS                                     = "Mews";
        public static string ABBRV_MILL                                     = "Mill";
        public static string ABBRV_MILLS                                    = "Mills";
        public static string ABBRV_MISSION                                  = "Mission";
        /// <summary>
        /// 'Missn' is in SYN_MISSION, paired with 'Msn'.
        /// </summary>
        public static string ABBRV_MISSN                                    = "Missn";
        public static string ABBRV_ML                                       = "Ml";
        public static string ABBRV_MLS                                      = "Mls";
        public static string ABBRV_MNR                                      = "Mnr";
        public static string ABBRV_MNRS                                     = "Mnrs";
        /// <summary>
        /// 'Mnt' is in SYN_MOUNT, paired with 'Mt'.
        /// </summary>
        public static string ABBRV_MNT                                      = "Mnt";
        /// <summary>
        /// 'Mntain' is in SYN_MOUNTAIN, paired with 'Mtn'.
        /// </summary>
        public static string ABBRV_MNTAIN                                   = "Mntain";
        public static string ABBRV_MNTN                                     = "Mntn";
        /// <summary>
        /// 'Mntns' is in SYN_MOUNTAINS, paired with 'Mtns'.
        /// </summary>
        public static string ABBRV_MNTNS                                    = "Mntns";
        public static string ABBRV_MOTORWAY                                 = "Motorway";
        public static string ABBRV_MOUNT                                    = "Mount";
        public static string ABBRV_MOUNTAIN                                 = "Mountain";
        public static string ABBRV_MOUNTAINS                                = "Mountains";
        /// <summary>
        /// 'Mountin' is in SYN_MOUNTAIN, paired with 'Mtn'.
        /// </summary>
        public static string ABBRV_MOUNTIN                                  = "Mountin";
        public static string ABBRV_MSN                                      = "Msn";
        public static string ABBRV_MSSN                                     = "Mssn";
        public static string ABBRV_MT                                       = "Mt";
        /// <summary>
        /// 'Mtin' is in SYN_MOUNTAIN, paired with 'Mtn'.
        /// </summary>
        public static string ABBRV_MTIN                                     = "Mtin";
        public static string ABBRV_MTN                                      = "Mtn";
        public static string ABBRV_NCK                                      = "Nck";
        public static string ABBRV_NECK                                     = "Neck";
        public static string ABBRV_ORCH                                     = "Orch";
        public static string ABBRV_ORCHARD                                  = "Orchard";
        /// <summary>
        /// 'Orchrd' is in SYN_ORCHARD, paired with 'Orch'.
        /// </summary>
        public static string ABBRV_ORCHRD                                   = "Orchrd";
        public static string ABBRV_OVAL                                     = "Oval";
        public static string ABBRV_OVERPASS                                 = "Overpass";
        /// <summary>
        /// 'Ovl' is in SYN_OVAL, paired with 'Oval'.
        /// </summary>
        public static string ABBRV_OVL                                      = "Ovl";
        public static string ABBRV_PARK                                     = "Park";
        public static string ABBRV_PARKS                                    = "Parks";
        /// <summary>
        /// 'Prks' is in SYN_PARKS, paired with 'Parks'.
        /// </summary>
        public static string ABBRV_PRKS                                     = "Prks";
        /// <summary>
        /// 'Pks' is in SYN_PARKS, paired with 'Parks'.
        /// </summary>
        public static string ABBRV_PKS                                      = "Pks";
        public static string ABBRV_PARKWAY                                  = "Parkway";
        public static string ABBRV_PARKWAYS                                 = "Parkways";
        public static string ABBRV_PARKWY                                   = "Parkwy";
        public static string ABBRV_PARKWYS                                  = "Parkwys";
        public static string ABBRV_PASS                                     = "Pass";
        public static string ABBRV_PASSAGE                                  = "Passage";
        public static string ABBRV_PATH                                     = "Path";
        /// <summary>
        /// 'Paths' is in SYN_PATH, paired with the singular 'Path'.
        /// </summary>
        public static string ABBRV_PATHS                                    = "Paths";
        public static string ABBRV_PIKE                                     = "Pike";
        /// <summary>
        /// 'Pikes' is in SYN_PIKE, paired with the singular 'Pike'.
        /// </summary>
        public static string ABBRV_PIKES                                    = "Pikes";
        public static string ABBRV_PINE                                     = "Pine";
        public static string ABBRV_PINES                                    = "Pines";
        public static string ABBRV_PK                                       = "Pk";
        /// <summary>
        /// 'Pkway' is in SYN_PARKWAY, paired with 'Pkwy'.
        /// </summary>
        public static string ABBRV_PKWAY                                    = "Pkway";
        /// <summary>
        /// 'Pkways' is in SYN_PARKWAYS, paired with 'Pkwys'.
        /// </summary>
        public static string ABBRV_PKWAYS                                   = "Pkways";
        public static string ABBRV_PKWY                                     = "Pkwy";
        public static string ABBRV_PKWYS                                    = "Pkwys";
        public static string ABBRV_PKY                                      = "Pky";
        public static string ABBRV_PKYS                                     = "Pkys";
        public static string ABBRV_PL                                       = "Pl";
        public static string ABBRV_PLACE                                    = "Place";
        public static string ABBRV_PLAIN                                    = "Plain";
        /// <summary>
        /// 'Plaines' is in SYN_PLAINS, paired with 'Plns'.
        /// </summary>
        public static string ABBRV_PLAINES                                  = "Plaines";
        public static string ABBRV_PLAINS                                   = "Plains";
        public static string ABBRV_PLAZA                                    = "Plaza";
        public static string ABBRV_PLN                                      = "Pln";
        public static string ABBRV_PLNS                                     = "Plns";
        public static string ABBRV_PLZ                                      = "Plz";
        /// <summary>
        /// 'Plza' is in SYN_PLAZA, paired with 'Plz'.
        /// </summary>
        public static string ABBRV_PLZA                                     = "Plza";
        public static string ABBRV_PNES                                     = "Pnes";
        public static string ABBRV_POINT                                    = "Point";
        public static string ABBRV_POINTS                                   = "Points";
        public static string ABBRV_PORT                                     = "Port";
        public static string ABBRV_PORTS                                    = "Ports";
        public static string ABBRV_PR                                       = "Pr";
        public static string ABBRV_PRAIRIE                                  = "Prairie";
        /// <summary>
        /// 'Prarie' is in SYN_PRAIRIE, paired with 'Pr'.
        /// </summary>
        public static string ABBRV_PRARIE                                   = "Prarie";
        public static string ABBRV_PRK                                      = "Prk";
        /// <summary>
        /// 'Prr' is in SYN_PRAIRIE, paired with 'Pr'.
        /// </summary>
        public static string ABBRV_PRR                                      = "Prr";
        public static string ABBRV_PRT                                      = "Prt";
        public static string ABBRV_PRTS                                     = "Prts";
        public static string ABBRV_PT                                       = "Pt";
        public static string ABBRV_PTS                                      = "Pts";
        /// <summary>
        /// 'Rad' is in SYN_RADIAL, paired with 'Radl'.
        /// </summary>
        public static string ABBRV_RAD                                      = "Rad";
        public static string ABBRV_RADIAL                                   = "Radial";
        /// <summary>
        /// 'Radiel' is in SYN_RADIAL, paired with 'Radl'.
        /// </summary>
        public static string ABBRV_RADIEL                                   = "Radiel";
        public static string ABBRV_RADL                                     = "Radl";
        public static string ABBRV_RAMP                                     = "Ramp";
        public static string ABBRV_RANCH                                    = "Ranch";
        /// <summary>
        /// 'Ranches' is in SYN_RANCH, paired with the singular 'Rnch'.
        /// </summary>
        public static string ABBRV_RANCHES                                  = "Ranches";
        public static string ABBRV_RAPID                                    = "Rapid";
        public static string ABBRV_RAPIDS                                   = "Rapids";
        public static string ABBRV_RD                                       = "Rd";
        public static string ABBRV_RDG                                      = "Rdg";
        public static string ABBRV_RDGE                                     = "Rdge";
        public static string ABBRV_RDGS                                     = "Rdgs";
        public static string ABBRV_RDS                                      = "Rds";
        public static string ABBRV_REST                                     = "Rest";
        public static string ABBRV_RIDGE                                    = "Ridge";
        public static string ABBRV_RIDGES                                   = "Ridges";
        public static string ABBRV_RIV                                      = "Riv";
        public static string ABBRV_RIVER                                    = "River";
        public static string ABBRV_RIVR                                     = "Rivr";
        public static string ABBRV_RNCH                                     = "Rnch";
        public static string ABBRV_RNCHS                                    = "Rnchs";
        public static string ABBRV_ROAD                                     = "Road";
        public static string ABBRV_ROADS                                    = "Roads";
        public static string ABBRV_ROUTE                                    = "Route";
        public static string ABBRV_RTE                                      = "Rte";
        /// <summary>
        /// 'Rt' is in SYN_ROUTE, paired with 'Rte'.
        /// </summary>
        public static string ABBRV_RT                                       = "Rt";
        public static string ABBRV_ROW                                      = "Row";
        public static string ABBRV_RPD                                      = "Rpd";
        public static string ABBRV_RPDS                                     = "Rpds";
        public static string ABBRV_RST                                      = "Rst";
        public static string ABBRV_RUE                                      = "Rue";
        public static string ABBRV_RUN                                      = "Run";
        /// <summary>
        /// 'Rvr' is in SYN_RIVER, paired with 'Riv'.
        /// </summary>
        public static string ABBRV_RVR                                      = "Rvr";
        public static string ABBRV_SHL                                      = "Shl";
        public static string ABBRV_SHLS                                     = "Shls";
        public static string ABBRV_SHOAL                                    = "Shoal";
        public static string ABBRV_SHOALS                                   = "Shoals";
        /// <summary>
        /// 'Shoar' is in SYN_SHOAL, paired with 'Shl'.
        /// </summary>
        public static string ABBRV_SHOAR                                    = "Shoar";
        /// <summary>
        /// 'Shoars' is in SYN_SHOALS, paired with 'Shls'.
        /// </summary>
        public static string ABBRV_SHOARS                                   = "Shoars";
        public static string ABBRV_SHORE                                    = "Shore";
        public static string ABBRV_SHORES                                   = "Shores";
        public static string ABBRV_SHR                                      = "Shr";
        public static string ABBRV_SHRS                                     = "Shrs";
        public static string ABBRV_SKYWAY                                   = "Skyway";
        public static string ABBRV_SMT                                      = "Smt";
        public static string ABBRV_SPG                                      = "Spg";
        public static string ABBRV_SPGS                                     = "Spgs";
        /// <summary>
        /// 'Spng' is in SYN_SPRING, paired with 'Spg'.
        /// </summary>
        public static string ABBRV_SPNG                                     = "Spng";
        /// <summary>
        /// 'Spngs' is in SYN_SPRINGS, paired with 'Spgs'.
        /// </summary>
        public static string ABBRV_SPNGS                                    = "Spngs";
        public static string ABBRV_SPRING                                   = "Spring";
        public static string ABBRV_SPRINGS                                  = "Springs";
        public static string ABBRV_SPRNG                                    = "Sprng";
        public static string ABBRV_SPRNGS                                   = "Sprngs";
        public static string ABBRV_SPUR                                     = "Spur";
        public static string ABBRV_SPURS                                    = "Spurs";
        public static string ABBRV_SQ                                       = "Sq";
        /// <summary>
        /// 'Sqr' is in SYN_SQUARE, paired with 'Sq'.
        /// </summary>
        public static string ABBRV_SQR                                      = "Sqr";
        public static string ABBRV_SQRE                                     = "Sqre";
        public static string ABBRV_SQRS                                     = "Sqrs";
        /// <summary>
        /// 'Squ' is in SYN_SQUARE, paired with 'Sq'.
        /// </summary>
        public static string ABBRV_SQU                                      = "Squ";
        public static string ABBRV_SQUARE                                   = "Square";
        public static string ABBRV_SQUARES                                  = "Squares";
        public static string ABBRV_ST                                       = "St";
        public static string ABBRV_STA                                      = "Sta";
        public static string ABBRV_STATION                                  = "Station";
        /// <summary>
        /// 'Statn' is in SYN_STATION, paired with 'Sta'.
        /// </summary>
        public static string ABBRV_STATN                                    = "Statn";
        /// <summary>
        /// 'Stn' is in SYN_STATION, paired with 'Sta'.
        /// </summary>
        public static string ABBRV_STN                                      = "Stn";
        /// <summary>
        /// 'Str' is in SYN_STREET, paired with 'St'.
        /// </summary>
        public static string ABBRV_STR                                      = "Str";
        public static string ABBRV_STRA                                     = "Stra";
        /// <summary>
        /// 'Strav' is in SYN_STRAVENUE, paired with 'Stra'.
        /// </summary>
        public static string ABBRV_STRAV                                    = "Strav";
        public static string ABBRV_STRAVE                                   = "Strave";
        public static string ABBRV_STRAVEN                                  = "Straven";
        public static string ABBRV_STRAVENUE                                = "Stravenue";
        public static string ABBRV_STRAVN                                   = "Stravn";
        public static string ABBRV_STREAM                                   = "Stream";
        public static string ABBRV_STREET                                   = "Street";
        public static string ABBRV_STREEST                                  = "Streest";
        public static string ABBRV_STREETS                                  = "Streets";
        public static string ABBRV_STRE                                     = "Stre";
        public static string ABBRV_STREE                                    = "Stree";
        /// <summary>
        /// 'Streme' is in SYN_STREAM, paired with 'Strm'.
        /// </summary>
        public static string ABBRV_STREME                                   = "Streme";
        public static string ABBRV_STRM                                     = "Strm";
        /// <summary>
        /// 'Strt' is in SYN_STREET, paired with 'St'.
        /// </summary>
        public static string ABBRV_STRT                                     = "Strt";
        public static string ABBRV_STRVN                                    = "Strvn";
        public static string ABBRV_STRVNUE                                  = "Strvnue";
        /// <summary>
        /// 'Sumit' is in SYN_SUMMIT, paired with 'Smt'.
        /// </summary>
        public static string ABBRV_SUMIT                                    = "Sumit";
        public static string ABBRV_SUMITT                                   = "Sumitt";
        public static string ABBRV_SUMMIT                                   = "Summit";
        public static string ABBRV_TER                                      = "Ter";
        /// <summary>
        /// 'Terr' is in SYN_TERRACE, paired with 'Ter'.
        /// </summary>
        public static string ABBRV_TERR                                     = "Terr";
        public static string ABBRV_TERRACE                                  = "Terrace";
        public static string ABBRV_THROUGHWAY                               = "Throughway";
        public static string ABBRV_TPK                                      = "Tpk";
        /// <summary>
        /// 'Tpke' is the first literal of SYN_TURNPIKE, paired with 'Tpk'.
        /// </summary>
        public static string ABBRV_TPKE                                     = "Tpke";
        public static string ABBRV_TR                                       = "Tr";
        public static string ABBRV_TRACE                                    = "Trace";
        public static string ABBRV_TRACES                                   = "Traces";
        public static string ABBRV_TRACK                                    = "Track";
        public static string ABBRV_TRACKS                                   = "Tracks";
        public static string ABBRV_TRAFFICWAY                               = "Trafficway";
        public static string ABBRV_TRAIL                                    = "Trail";
        public static string ABBRV_TRAILS                                   = "Trails";
        public static string ABBRV_TRAK                                     = "Trak";
        public static string ABBRV_TRCE                                     = "Trce";
        public static string ABBRV_TRFY                                     = "Trfy";
        public static string ABBRV_TRK                                      = "Trk";
        /// <summary>
        /// 'Trks' is in SYN_TRACK, paired with the singular standard 'Trak'.
        /// </summary>
        public static string ABBRV_TRKS                                     = "Trks";
        public static string ABBRV_TRL                                      = "Trl";
        /// <summary>
        /// 'Trls' is in SYN_TRAIL, paired with the singular standard 'Trl'.
        /// </summary>
        public static string ABBRV_TRLS                                     = "Trls";
        /// <summary>
        /// 'Trnpk' is in SYN_TURNPIKE, paired with 'Tpk'.
        /// </summary>
        public static string ABBRV_TRNPK                                    = "Trnpk";
        public static string ABBRV_TRPK                                     = "Trpk";
        /// <summary>
        /// 'Tunel' is in SYN_TUNNEL, paired with 'Tunl'.
        /// </summary>
        public static string ABBRV_TUNEL                                    = "Tunel";
        public static string ABBRV_TUNL                                     = "Tunl";
        public static string ABBRV_TUNLS                                    = "Tunls";
        public static string ABBRV_TUNNEL                                   = "Tunnel";
        /// <summary>
        /// 'Tunnels' is in SYN_TUNNEL, paired with the singular 'Tunl'.
        /// </summary>
        public static string ABBRV_TUNNELS                                  = "Tunnels";
        public static string ABBRV_TUNNL                                    = "Tunnl";
        public static string ABBRV_TURNPIKE                                 = "Turnpike";
        /// <summary>
        /// 'Turnpk' is in SYN_TURNPIKE, paired with 'Tpk'.
        /// </summary>
        public static string ABBRV_TURNPK                                   = "Turnpk";
        public static string ABBRV_UN                                       = "Un";
        public static string ABBRV_UNDERPASS                                = "Underpass";
        public static string ABBRV_UNION                                    = "Union";
        public static string ABBRV_UNIONS                                   = "Unions";
        public static string ABBRV_VALLEY                                   = "Valley";
        public static string ABBRV_VALLEYS                                  = "Valleys";
        public static string ABBRV_VALLY                                    = "Vally";
        /// <summary>
        /// 'Vdct' is in SYN_VIADUCT, paired with 'Via'.
        /// </summary>
        public static string ABBRV_VDCT                                     = "Vdct";
        public static string ABBRV_VIA                                      = "Via";
        public static string ABBRV_VIADCT                                   = "Viadct";
        public static string ABBRV_VIADUCT                                  = "Viaduct";
        public static string ABBRV_VIEW                                     = "View";
        public static string ABBRV_VIEWS                                    = "Views";
        public static string ABBRV_VILL                                     = "Vill";
        /// <summary>
        /// 'Villag' is in SYN_VILLAGE, paired with 'Vlg'.
        /// </summary>
        public static string ABBRV_VILLAG                                   = "Villag";
        public static string ABBRV_VILLAGE                                  = "Village";
        public static string ABBRV_VILLAGES                                 = "Villages";
        public static string ABBRV_VILLE                                    = "Ville";
        public static string ABBRV_VILLG                                    = "Villg";
        /// <summary>
        /// 'Villiage' is in SYN_VILLAGE, paired with 'Vlg'.
        /// </summary>
        public static string ABBRV_VILLIAGE                                 = "Villiage";
        public static string ABBRV_VIS                                      = "Vis";
        /// <summary>
        /// 'Vist' is in SYN_VISTA, paired with 'Vis'.
        /// </summary>
        public static string ABBRV_VIST                                     = "Vist";
        public static string ABBRV_VISTA                                    = "Vista";
        public static string ABBRV_VL                                       = "Vl";
        public static string ABBRV_VLG                                      = "Vlg";
        public static string ABBRV_VLGS                                     = "Vlgs";
        /// <summary>
        /// 'Vlly' is in SYN_VALLEY, paired with 'Vly'.
        /// </summary>
        public static string ABBRV_VLLY                                     = "Vlly";
        public static string ABBRV_VLY                                      = "Vly";
        public static string ABBRV_VLYS                                     = "Vlys";
        /// <summary>
        /// 'Vst' is in SYN_VISTA, paired with 'Vis'.
        /// </summary>
        public static string ABBRV_VST                                      = "Vst";
        /// <summary>
        /// 'Vsta' is in SYN_VISTA, paired with 'Vis'.
        /// </summary>
        public static string ABBRV_VSTA                                     = "Vsta";
        public static string ABBRV_VW                                       = "Vw";
        public static string ABBRV_VWS                                      = "Vws";
        public static string ABBRV_WALK                                     = "Walk";
        public static string ABBRV_WALKS                                    = "Walks";
        public static string ABBRV_WALL                                     = "Wall";
        public static string ABBRV_WAY                                      = "Way";
        public static string ABBRV_WAYS                                     = "Ways";
        public static string ABBRV_WELL                                     = "Well";
        public static string ABBRV_WELLS                                    = "Wells";
        public static string ABBRV_WLS                                      = "Wls";
        /// <summary>
        /// 'Wy' is in SYN_WAY, paired with 'Way'.
        /// </summary>
        public static string ABBRV_WY                                       = "Wy";
        /// <summary>
        /// 'Xing' has the same text as STREET_SUFFIX_CROSSING and leads SYN_CROSSING.
        /// </summary>
        public static string ABBRV_XING                                     = "Xing";
        /// <summary>
        /// 'Xrd' has the same text as STREET_SUFFIX_CROSSROAD and leads SYN_CROSSROAD.
        /// </summary>
        public static string ABBRV_XRD                                      = "Xrd";
        /// <summary>
        /// The entries from 'Drs' to 'Wl' each have the same text as a standard in the first
        /// region, for example 'Drs' as STREET_SUFFIX_DRIVES and 'Mtwy' as STREET_SUFFIX_MOTORWAY.
        /// </summary>
        public static string ABBRV_DRS                                      = "Drs";
        public static string ABBRV_HBRS                                     = "Hbrs";
        public static string ABBRV_LGTS                                     = "Lgts";
        public static string ABBRV_MTNS                                     = "Mtns";
        public static string ABBRV_MTWY                                     = "Mtwy";
        /// <summary>
        /// 'Opas' has the same text as STREET_SUFFIX_OVERPASS.
        /// </summary>
        public static string ABBRV_OPAS                                     = "Opas";
        public static string ABBRV_PNE                                      = "Pne";
        public static string ABBRV_PSGE                                     = "Psge";
        /// <summary>
        /// 'Skwy' has the same text as STREET_SUFFIX_SKYWAY.
        /// </summary>
        public static string ABBRV_SKWY                                     = "Skwy";
        public static string ABBRV_SQS                                      = "Sqs";
        public static string ABBRV_STS                                      = "Sts";
        public static string ABBRV_TRWY                                     = "Trwy";
        public static string ABBRV_UNS                                      = "Uns";
        /// <summary>
        /// 'Upas' has the same text as STREET_SUFFIX_UNDERPASS.
        /// </summary>
        public static string ABBRV_UPAS                                     = "Upas";
        public static string ABBRV_WL                                       = "Wl";
        #endregion

        #region SYNONYM ARRAYS
        /// <summary>
        /// One array of variant spellings per standard, each array a list of string literals.
        /// SYN_ALLEY holds 'Al', 'Aley' and 'Alay', which are not among the ABBRV_ strings, so
        /// these arrays, not that list, decide what the sets contain. Arrays are laid out largely
        /// by their leading abbreviation, whereas the sets further down follow the full suffix
        /// name.
        /// </summary>
        public static string[] SYN_ALLEY =                                  {"Aly", "Ally", "Al", "Aley", "Alay"};
        public static string[] SYN_ANNEX =                                  {"Anx", "Anex", "Annex", "Annx"};
        public static string[] SYN_ARCADE =                                 {"Arc", "Arcade"};
        /// <summary>
        /// The standard 'Ave' is the second element here; the last four entries, 'Avenew' through
        /// 'Aveanue', are sound-alike spellings with no ABBRV_ counterpart.
        /// </summary>
        public static string[] SYN_AVENUE =                                 {"Av", "Ave", "Aven", "Avenu", "Avenue", "Avn", "Avnue", "Aevnue", "Avenew", "Avanew", "Avanue", "Aveanue"};
        public static string[] SYN_BEACH =                                  {"Bch", "Beach"};
        public static string[] SYN_BURG =                                   {"Bg", "Burg"};
        public static string[] SYN_BURGS =                                  {"Bgs", "Burgs"};
        public static string[] SYN_BLUFF =                                  {"Blf", "Bluf", "Bluff"};
        public static string[] SYN_BLUFFS =                                 {"Blfs", "Bluffs"};
        /// <summary>
        /// Eleven entries, several of them cut short or with letters changed, such as 'Boulavard'
        /// and 'Bulevard'; all pair with 'Blvd' through SYN_BOULEVARD_SET.
        /// </summary>
        public static string[] SYN_BOULEVARD =                              {"Blvd", "Blv", "Boul", "Boulevard", "Boulv", "Boulvard", "Boulevar", "Boulavard", "Boulevad", "Boulava", "Bulevard"};
        public static string[] SYN_BEND =                                   {"Bnd", "Bend"};
        public static string[] SYN_BRANCH =                                 {"Br", "Brnch", "Branch"};
        public static string[] SYN_BRIDGE =                                 {"Brdge", "Brg", "Bridge", "Bridg"};
        public static string[] SYN_BROOK =                                  {"Brk", "Brook"};
        public static string[] SYN_BROOKS =                                 {"Brks", "Brooks"};
        public static string[] SYN_BOTTOM =                                 {"Btm", "Bot", "Bottm", "Bottom"};
        /// <summary>
        /// Five spellings grow from 'Byp' to the full 'Bypass', so each intermediate length belongs
        /// to the same set.
        /// </summary>
        public static string[] SYN_BYPASS =                                 {"Byp", "Byps", "Bypa", "Bypas", "Bypass"};
        public static string[] SYN_BAYOO =                                  {"Byu", "Bayoo", "Bayou"};
        /// <summary>
        /// Holds 'Cercle' and the swapped-letter forms 'Cirsle', 'Cirlce' and 'Cilcre', beside the
        /// standard 'Cir'.
        /// </summary>
        public static string[] SYN_CIRCLE =                                 {"Cir", "Circ", "Circl", "Circle", "Cercle", "Cirsle", "Cirlce", "Cilcre"};
        public static string[] SYN_CIRCLES =                                {"Cirs", "Circles", "Circls", "Circls"};
        /// <summary>
        /// 'Cl' is a two-letter entry, so a lone 'Cl' falls into the Club set and pairs with 'Clb'.
        /// </summary>
        public static string[] SYN_CLUB =                                   {"Clb", "Cl", "Club", "Culb"};
        public static string[] SYN_CLIFF =                                  {"Clf", "Cliff", "Cilff", "Clif"};
        public static string[] SYN_CLIFFS =                                 {"Clfs", "Cliffs", "Clifs", "Cilffs"};
        /// <summary>
        /// 'Commo' covers the word missing its last letter.
        /// </summary>
        public static string[] SYN_COMMON =                                 {"Cmn", "Common", "Commo"};
        public static string[] SYN_CORNER =                                 {"Cor", "Corner", "Corne", "Cornr"};
        public static string[] SYN_CORNERS =                                {"Cors", "Corners", "Cornrs"};
        public static string[] SYN_CAMP =                                   {"Cp", "Cmp", "Camp"};
        public static string[] SYN_CAPE =                                   {"Cpe", "Cape"};
        public static string[] SYN_CRESCENT =                             {"Cres", "Cresent", "Crests", "Crsent", "Crsnt", "Crescent"};
        /// <summary>
        /// 'Krk' is the only entry here that starts with K.
        /// </summary>
        public static string[] SYN_CREEK =                                  {"Crk", "Creek", "Krk"};
        public static string[] SYN_COURSE =                                 {"Crse", "Course"};
        public static string[] SYN_CREST =                                  {"Crst", "Crest"};
        /// <summary>
        /// Four entries: the standard 'Cswy' and three spellings of the full word.
        /// </summary>
        public static string[] SYN_CAUSEWAY =                               {"Cswy", "Causway", "Causewy", "Causeway"};
        public static string[] SYN_COURT =                                  {"Ct", "Crt", "Court"};
        /// <summary>
        /// Six entries, mixing 'Center' and 'Centre' forms, all pairing with 'Ctr'.
        /// </summary>
        public static string[] SYN_CENTER =                                 {"Ctr", "Center", "Centr", "Cen", "Centre", "Cntr"};
        public static string[] SYN_CENTERS =                                {"Ctrs", "Centers"};
        public static string[] SYN_COURTS =                                 {"Cts", "Courts"};
        public static string[] SYN_CURVE =                                  {"Curv", "Curve"};
        public static string[] SYN_COVE =                                   {"Cv", "Cove"};
        public static string[] SYN_COVES =                                  {"Cvs", "Coves"};
        /// <summary>
        /// 'Canyn' and 'Cnyn' are the dropped-vowel spellings, both pairing with 'Cyn'.
        /// </summary>
        public static string[] SYN_CANYON =                                 {"Cyn", "Canyn", "Canyon", "Cnyn"};
        public static string[] SYN_DALE =                                   {"Dl", "Dale"};
        public static string[] SYN_DAM =                                    {"Dm", "Dam"};
        /// <summary>
        /// 'Driv' and 'Drv' cover shortened spellings of 'Drive'.
        /// </summary>
        public static string[] SYN_DRIVE =                                  {"Dr", "Driv", "Drive", "Drv"};
        public static string[] SYN_DRIVES =                                 {"Drs", "Drives"};
        /// <summary>
        /// 'Div' and 'Dvd' both pair with 'Dv' through SYN_DIVIDE_SET.
        /// </summary>
        public static string[] SYN_DIVIDE =                                 {"Dv", "Div", "Dvd", "Divide"};
        public static string[] SYN_ESTATE =                                 {"Est", "Estate"};
        public static string[] SYN_ESTATES =                                {"Ests", "Estates"};
        /// <summary>
        /// Contains the word 'Express' as well as 'Expri', so both pair with 'Expy'.
        /// </summary>
        public static string[] SYN_EXPRESSWAY =                             {"Expw", "Expy", "Expressway", "Expr", "Expri", "Express"};
        public static string[] SYN_EXTENSION =                              {"Ext", "Extension", "Extn", "Extnsn"};
        public static string[] SYN_EXTENSIONS =                             {"Exts", "Extensions"};
        /// <summary>
        /// 'Fal' is the only variant; 'Falls' is found in SYN_FALLS instead, which pairs with
        /// 'Fls'.
        /// </summary>
        public static string[] SYN_FALL =                                   {"Fall", "Fal"};
        public static string[] SYN_FIELD =                                  {"Fld", "Field"};
        public static string[] SYN_FIELDS =                                 {"Flds", "Fields"};
        public static string[] SYN_FALLS =                                  {"Fls", "Falls"};
        public static string[] SYN_FLAT =                                   {"Flt", "Flat"};
        public static string[] SYN_FLATS =                                  {"Flts", "Flats"};
        public static string[] SYN_FORD =                                   {"Frd", "Ford"};
        public static string[] SYN_FORDS =                                  {"Frds", "Fords"};
        /// <summary>
        /// 'Frge' and 'Forg' cover dropped letters; the plural forms are in SYN_FORGES.
        /// </summary>
        public static string[] SYN_FORGE =                                  {"Frg", "Forg", "Forge", "Frge"};
        public static string[] SYN_FORGES =                                 {"Frgs", "Forgs", "Forges"};
        public static string[] SYN_FORK =                                   {"Frk", "Fork"};
        public static string[] SYN_FORKS =                                  {"Frks", "Forks"};
        public static string[] SYN_FOREST =                                 {"FRST", "Forest"};
        /// <summary>
        /// 'Frry' and 'Ferry' join the standard 'Fry'.
        /// </summary>
        public static string[] SYN_FERRY =                                  {"Fry", "Frry", "Ferry"};
        public static string[] SYN_FORT =                                   {"Ft", "Frt", "Fort"};
        /// <summary>
        /// Seven spellings, including 'Fway' and 'Freway', which are not among the ABBRV_ strings.
        /// </summary>
        public static string[] SYN_FREEWAY =                                {"Fway", "Frway", "Frwy", "Fwy", "Freeway", "Freway", "Freewy"};
        /// <summary>
        /// "Gardens" is listed under the plural Gardens set, so it standardizes to "Gdns".
        /// SYN_GARDEN holds only the singular spellings.
        /// </summary>
        public static string[] SYN_GARDEN =                                 {"Gdn", "Gardn", "Grden", "Grdn", "Garden"};
        public static string[] SYN_GARDENS =                                {"Gdns", "Grdns", "Gardens"};
        public static string[] SYN_GLEN =                                   {"Gln", "Glen"};
        public static string[] SYN_GLENS =                                  {"Glns"     , "Glens"};
        public static string[] SYN_GREEN =                                  {"Grn", "Green"};
        public static string[] SYN_GREENS =                                 {"Grns", "Greens"};
        public static string[] SYN_GROVE =                                  {"Grv", "Grov", "Grove"};
        public static string[] SYN_GROVES =                                 {"Grvs", "Groves"};
        public static string[] SYN_GATEWAY =                                {"Gtwy", "Gatewy", "Gatway", "Gtway"};
        /// <summary>
        /// 'Hrbor' and 'Harbr' cover dropped or moved letters.
        /// </summary>
        public static string[] SYN_HARBOR =                                 {"Hbr", "Harbor", "Harbr", "Hrbor"};
        public static string[] SYN_HARBORS =                                {"Hbrs", "Harbors"};
        public static string[] SYN_HILL =                                   {"Hl", "Hill"};
        public static string[] SYN_HILLS =                                  {"Hls", "Hills"};
        /// <summary>
        /// Mixes singular and plural spellings, so 'Holws' pairs with the singular 'Holw'.
        /// </summary>
        public static string[] SYN_HOLLOW =                                 {"Holw", "Hollow", "Hollows", "Holws"};
        /// <summary>
        /// Mixes plural and singular, so 'Ht' and 'Height' pair with the plural 'Hts'.
        /// </summary>
        public static string[] SYN_HEIGHTS =                                {"Hts", "Heights", "Height", "Hgts", "Ht"};
        public static string[] SYN_HAVEN =                                  {"Hvn", "Haven", "Havn"};
        /// <summary>
        /// Spellings starting 'Hway', 'Hyway' and 'Hiway' group with 'Highway' under 'Hwy'.
        /// </summary>
        public static string[] SYN_HIGHWAY =                                {"Hway", "Hwy", "Hywy", "Hyway", "Hiway", "Hywy", "Highway"};
        public static string[] SYN_INLET =                                  {"Inlt", "Inlet"};
        /// <summary>
        /// Singular island spellings; plurals live in SYN_ISLANDS and the word 'Isle' alone in
        /// SYN_ISLE.
        /// </summary>
        public static string[] SYN_ISLAND =                                 {"Is", "Island", "Islnd"};
        public static string[] SYN_ISLE =                                   {"Isle"};
        public static string[] SYN_ISLANDS =                                {"Iss", "Islands", "Islnds"};
        /// <summary>
        /// Five entries, each pairing with 'Jct'.
        /// </summary>
        public static string[] SYN_JUNCTION =                               {"Jct", "Junction", "Jction", "Jctn", "Juncton"};
        public static string[] SYN_JUNCTIONS =                              {"Jcts", "Jctns"};
        /// <summary>
        /// 'Knol' covers the word with a single l.
        /// </summary>
        public static string[] SYN_KNOLL =                                  {"Knl", "Knoll", "Knol"};
        public static string[] SYN_KNOLLS =                                 {"Knls", "Knolls"};
        public static string[] SYN_KEY =                                    {"Ky", "Key"};
        public static string[] SYN_KEYS =                                   {"Kys", "Keys"};
        /// <summary>
        /// A one-element array; the only entry equals its standard 'Land'.
        /// </summary>
        public static string[] SYN_LAND =                                   {"Land"};
        public static string[] SYN_LOCK =                                   {"Lck", "Lock"};
        public static string[] SYN_LOCKS =                                  {"Lcks", "Locks"};
        /// <summary>
        /// Four entries from 'Ldg' to 'Lodge', all pairing with 'Ldg'.
        /// </summary>
        public static string[] SYN_LODGE =                                  {"Ldg", "Ldge", "Lodg", "Lodge"};
        public static string[] SYN_LOAF =                                   {"Lf", "Loaf"};
        public static string[] SYN_LIGHT =                                  {"Lgt", "Light"};
        public static string[] SYN_LIGHTS =                                 {"Lgts", "Lights"};
        public static string[] SYN_LAKE =                                   {"Lk", "Lake"};
        public static string[] SYN_LAKES =                                  {"Lks", "Lakes"};
        public static string[] SYN_LANE =                                   {"Ln", "Lane"};
        /// <summary>
        /// 'Lndng' and 'Landing' join 'Lndg'.
        /// </summary>
        public static string[] SYN_LANDING =                                {"Lndg", "Lndng", "Landing"};
        /// <summary>
        /// Holds the plural 'Loops', which pairs with the singular standard 'Loop'.
        /// </summary>
        public static string[] SYN_LOOP =                                   {"Loop", "Loops"};
        public static string[] SYN_MALL =                                   {"Mall"};
        public static string[] SYN_MEADOW =                                 {"Mdw", "Meadow"};
        /// <summary>
        /// 'Medows' covers the word missing its a.
        /// </summary>
        public static string[] SYN_MEADOWS =                                {"Mdws", "Medows", "Meadows"};
        public static string[] SYN_MEWS =                                   {"Mews"};
        public static string[] SYN_MILL =                                   {"Ml", "Mill"};
        public static string[] SYN_MILLS =                                  {"Mls", "Mills"};
        public static string[] SYN_MANOR =                                  {"Mnr", "Manor"};
        public static string[] SYN_MANORS =                                 {"Mnrs", "Manors"};
        /// <summary>
        /// Four entries; 'Mssn' and 'Missn' both pair with 'Msn'.
        /// </summary>
        public static string[] SYN_MISSION =                                {"Msn", "Mssn", "Mission", "Missn"};
        /// <summary>
        /// 'Mnt' and 'Mount' join the standard 'Mt'.
        /// </summary>
        public static string[] SYN_MOUNT =                                  {"Mt", "Mnt", "Mount"};
        /// <summary>
        /// Seven spellings including 'Mntain', 'Mountin' and 'Mtin', paired with 'Mtn'.
        /// </summary>
        public static string[] SYN_MOUNTAIN =                               {"Mtn", "Mntn", "Mount", "Mountain", "Mntain", "Mountin", "Mtin"};
        public static string[] SYN_MOUNTAINS =                              {"Mtns", "Mntns", "Mountains"};
        public static string[] SYN_MOTORWAY =                               {"Mtwy", "Motorway"};
        public static string[] SYN_NECK =                                   {"Nck", "Neck"};
        /// <summary>
        /// 'Ovlps' is a variant with no ABBRV_ counterpart.
        /// </summary>
        public static string[] SYN_OVERPASS =                               {"Opas", "Overpass", "Ovlps"};
        public static string[] SYN_ORCHARD =                                {"Orch", "Orchrd", "Orchard"};
        public static string[] SYN_OVAL =                                   {"Oval", "Ovl"};
        public static string[] SYN_PARK =                                   {"Park", "Prk"};
        /// <summary>
        /// 'Prks' and 'Pks' join the full plural 'Parks'.
        /// </summary>
        public static string[] SYN_PARKS =                                  {"Parks", "Prks", "Pks"};
        public static string[] SYN_PASS =                                   {"Pass"};
        public static string[] SYN_PATH =                                   {"Path", "Paths"};
        public static string[] SYN_PIKE =                                   {"Pike", "Pikes"};
        /// <summary>
        /// Declared before SYN_PARKWAY; the order among arrays does not affect initialization
        /// because every array initializer uses only string literals.
        /// </summary>
        public static string[] SYN_PARKWAYS =                               {"Parkways", "Pkways", "Pkwys"};
        public static string[] SYN_PARKWAY =                                {"Park", "Pkway", "Parkway", "Pkwy", "Prk", "Parkwy", "Parkw", "Pway"};
        public static string[] SYN_PLACE =                                  {"Pl", "Place"};
        public static string[] SYN_PLAIN =                                  {"Pln", "Plain"};
        /// <summary>
        /// 'Plaines' joins 'Plains' under 'Plns'.
        /// </summary>
        public static string[] SYN_PLAINS =                                 {"Plns", "Plains", "Plaines"};
        /// <summary>
        /// The standard 'Plz' is the last entry here, not the first.
        /// </summary>
        public static string[] SYN_PLAZA =                                  {"Plaza", "Plza", "Plz"};
        public static string[] SYN_PINE =                                   {"Pne", "Pine"};
        public static string[] SYN_PINES =                                  {"Pnes", "Pines"};
        /// <summary>
        /// 'Prarie' and 'Prr' pair with the two-letter 'Pr'.
        /// </summary>
        public static string[] SYN_PRAIRIE =                                {"Pr", "Prairie", "Prarie", "Prr"};
        public static string[] SYN_PORT =                                   {"Prt", "Port"};
        public static string[] SYN_PORTS =                                  {"Prts", "Ports"};
        public static string[] SYN_PASSAGE =                                {"Psge", "Passage"};
        public static string[] SYN_POINT =                                  {"Pt", "Point"};
        public static string[] SYN_POINTS =                                 {"Pts", "Points"};
        /// <summary>
        /// Four entries, including 'Radiel', all paired with 'Radl'.
        /// </summary>
        public static string[] SYN_RADIAL =                                 {"Rad", "Radl", "Radial", "Radiel"};
        public static string[] SYN_RAMP =                                   {"Ramp"};
        public static string[] SYN_ROAD =                                   {"RD", "Road"};
        public static string[] SYN_RIDGE =                                  {"Rdg", "Ridge"};
        public static string[] SYN_RIDGES =                                 {"Rdgs", "Ridges"};
        public static string[] SYN_ROADS =                                  {"Rds", "Roads"};
        public static string[] SYN_RIVER =                                  {"Riv", "Rvr", "River"};
        /// <summary>
        /// Includes the plural 'Ranches', so it pairs with the singular standard 'Rnch'.
        /// </summary>
        public static string[] SYN_RANCH =                                  {"Rnch", "Ranch", "Ranches"};
        public static string[] SYN_ROW =                                    {"Row"};
        public static string[] SYN_RAPID =                                  {"Rpd", "Rapid"};
        public static string[] SYN_RAPIDS =                                 {"Rpds", "Rapids"};
        public static string[] SYN_REST =                                   {"Rst", "Rest"};
        /// <summary>
        /// 'Rt' joins 'Rte' and 'Route'.
        /// </summary>
        public static string[] SYN_ROUTE =                                  {"Rte", "Rt", "Route"};
        public static string[] SYN_RUE =                                    {"Rue"};
        public static string[] SYN_RUN =                                    {"Run"};
        /// <summary>
        /// 'Shoar' covers the word with ar in place of al.
        /// </summary>
        public static string[] SYN_SHOAL =                                  {"Shl", "Shoal", "Shoar"};
        public static string[] SYN_SHOALS =                                 {"Shls", "Shoals", "Shoars"};
        public static string[] SYN_SHORE =                                  {"Shr", "Shore"};
        public static string[] SYN_SHORES =                                 {"Shrs", "Shores"};
        public static string[] SYN_SKYWAY =                                 {"Skwy", "Skyway"};
        /// <summary>
        /// 'Sumit' and 'Sumitt' cover the word with one m.
        /// </summary>
        public static string[] SYN_SUMMIT =                                 {"Smt", "Sumit", "Sumitt", "Summit"};
        /// <summary>
        /// The full word "Spring" is in this array. "Sprng" also appears in SYN_SPRINGS, so its
        /// result depends on which set is checked first.
        /// </summary>
        public static string[] SYN_SPRING =                                 {"Spg", "Spng", "Sprng", "Spring"};
        public static string[] SYN_SPRINGS =                                {"Spgs", "Spngs", "Sprngs", "Sprng"};
        public static string[] SYN_SPURS =                                  {"Spur", "Spurs"};
        public static string[] SYN_SPUR =                                  {"Spur", "Spurs"};
        /// <summary>
        /// Five entries from 'Sq' to 'Square'.
        /// </summary>
        public static string[] SYN_SQUARE =                                 {"Sq", "Sqr", "Sqre", "Squ", "Square"};
        public static string[] SYN_SQUARES =                                {"Sqrs", "Squares"};
        /// <summary>
        /// 'Str' and 'Strt' join 'St' and 'Street'; the plural spellings are in SYN_STREETS a few
        /// fields later.
        /// </summary>
        public static string[] SYN_STREET =                                 {"St", "Str", "Street", "Strt"};
        /// <summary>
        /// 'Statn' and 'Stn' pair with 'Sta'.
        /// </summary>
        public static string[] SYN_STATION =                                {"Sta", "Station", "Statn", "Stn"};
        /// <summary>
        /// Eight entries, from 'Stra' through 'Strvnue'.
        /// </summary>
        public static string[] SYN_STRAVENUE =                              {"Stra", "Strav", "Strave", "Straven", "Stravenue", "Stravn", "Strvn", "Strvnue"};
        /// <summary>
        /// 'Streme' covers a sound-alike spelling.
        /// </summary>
        public static string[] SYN_STREAM =                                 {"Strm", "Streme", "Stream"};
        public static string[] SYN_STREETS =                                {"Sts", "Streets"};
        public static string[] SYN_TERRACE =                                {"Ter", "Terr", "Terrace"};
        /// <summary>
        /// Six entries; the standard 'Tpk' is second, after 'Tpke'.
        /// </summary>
        public static string[] SYN_TURNPIKE =                               {"Tpke", "Tpk", "Turnpk", "Trnpk", "Trpk", "Turnpike"};
        /// <summary>
        /// Holds the plural 'Trks', which pairs with the singular standard 'Trak'.
        /// </summary>
        public static string[] SYN_TRACK =                                  {"Trk", "Trak", "Track", "Trks"};
        public static string[] SYN_TRACE =                                  {"Trce", "Trace"};
        /// <summary>
        /// 'Trfwy' and 'Traffway' are spellings with no ABBRV_ counterpart.
        /// </summary>
        public static string[] SYN_TRAFFICWAY =                             {"Trfy", "Trafficway", "Trfwy", "Traffway"};
        /// <summary>
        /// Holds the plural 'Trls', which pairs with the singular 'Trl'.
        /// </summary>
        public static string[] SYN_TRAIL =                                  {"Trl", "Trls", "Trail", "Trials"};
        public static string[] SYN_THROUGHWAY =                             {"Thrwy", "Throughway"};
        /// <summary>
        /// Six entries mixing singular and plural, all paired with 'Tunl'.
        /// </summary>
        public static string[] SYN_TUNNEL =                                 {"Tunl", "Tunel", "Tunnl", "Tunls", "Tunnel", "Tunnels"};
        public static string[] SYN_UNION =                                  {"Un", "Union"};
        public static string[] SYN_UNIONS =                                 {"Uns", "Unions"};
        /// <summary>
        /// 'Undrpss' is a dropped-vowel spelling.
        /// </summary>
        public static string[] SYN_UNDERPASS =                              {"Upas", "Underpass", "Undrpss"};
        /// <summary>
        /// Four entries from 'Via' to 'Viaduct'.
        /// </summary>
        public static string[] SYN_VIADUCT =                                {"Via", "Vdct", "Viadct", "Viaduct"};
        /// <summary>
        /// 'Viw' belongs here rather than to SYN_VIEW, so it pairs with 'Vis', not 'Vw'.
        /// </summary>
        public static string[] SYN_VISTA =                                  {"Vis", "Vist", "Vst", "Vsta", "Vista", "Viw"};
        /// <summary>
        /// 'Vile' covers the word with a single l.
        /// </summary>
        public static string[] SYN_VILLE =                                  {"Vl", "Vile", "Ville"};
        /// <summary>
        /// 'Vlg' is sixth of the seven literals; the rest are long or misspelled forms.
        /// </summary>
        public static string[] SYN_VILLAGE =                                {"Villag", "Villg", "Villiage", "Villige", "Villige", "Vlg", "Village"};
        public static string[] SYN_VILLAGES =                               {"Vlgs", "Villages"};
        /// <summary>
        /// 'Vy' is the two-letter entry; 'Vly' is third.
        /// </summary>
        public static string[] SYN_VALLEY =                                 {"Vlly", "Vally", "Vly", "Vy", "Valley"};
        public static string[] SYN_VALLEYS =                                {"Vlys", "Valleys"};
        /// <summary>
        /// 'Vie' and 'Vies' split singular and plural between SYN_VIEW and SYN_VIEWS.
        /// </summary>
        public static string[] SYN_VIEW =                                   {"Vw", "Vie", "View"};
        public static string[] SYN_VIEWS =                                  {"Vws", "Vies", "Views"};
        public static string[] SYN_WALKS =                                  {"Walks"};
        public static string[] SYN_WALK =                                    {"Walk"};
        /// <summary>
        /// 'Wal' and 'Wall' join 'Wl'.
        /// </summary>
        public static string[] SYN_WALL =                                   {"Wl", "Wal", "Wall"};
        /// <summary>
        /// 'Wy' is the only variant of 'Way'.
        /// </summary>
        public static string[] SYN_WAY =                                    {"Way", "Wy"};
        /// <summary>
        /// 'Wys' is the only variant of 'Ways'.
        /// </summary>
        public static string[] SYN_WAYS =                                   {"Ways", "Wys"};
        public static string[] SYN_WELL =                                   {"Wl", "Wll", "Well"};
        /// <summary>
        /// 'Wls' and 'Wells' pair with 'Wls'.
        /// </summary>
        public static string[] SYN_WELLS =                                  {"Wls", "Wells"};

        /// <summary>
        /// Placed after the W arrays because its standard starts with X; the lowercase
        /// one-character 'x' is the only single-letter entry among these arrays.
        /// </summary>
        public static string[] SYN_CROSSING =                               {"Xing", "Krossing", "Crossng", "Crossing", "x"};
        /// <summary>
        /// Two entries, the standard 'Xrd' and 'Crossroad'.
        /// </summary>
        public static string[] SYN_CROSSROAD =                              {"Xrd", "Crossroad"};
        #endregion
        #region STANDARD SYNONYM SETS
        /// <summary>
        /// Each set field calls the SynonymSet constructor with a variant array first and its
        /// standard string second. Static field initializers in a class declaration run in textual
        /// order, so every SYN_ array and STREET_SUFFIX_ string used here is already assigned;
        /// declaring a set above the fields it reads would pass null for them.
        /// </summary>
        public static SynonymSet SYN_ALLEY_SET = new SynonymSet(SYN_ALLEY, STREET_SUFFIX_ALLEY);
        /// <summary>
        /// The call receives the current references held by SYN_ANNEX and STREET_SUFFIX_ANNEX;
        /// reassigning either field later does not change what this constructor got.
        /// </summary>
        public static SynonymSet SYN_ANNEX_SET = new SynonymSet(SYN_ANNEX, STREET_SUFFIX_ANNEX);
        public static SynonymSet SYN_ARCADE_SET = new SynonymSet(SYN_ARCADE, STREET_SUFFIX_ARCADE);
        /// <summary>
        /// For example 'Avenu' is in SYN_AVENUE, so this set pairs it with 'Ave'.
        /// </summary>
        public static SynonymSet SYN_AVENUE_SET = new SynonymSet(SYN_AVENUE, STREET_SUFFIX_AVENUE);
        public static SynonymSet SYN_BAYOO_SET = new SynonymSet(SYN_BAYOO, STREET_SUFFIX_BAYOO);
        public static SynonymSet SYN_BEACH_SET = new SynonymSet(SYN_BEACH, STREET_SUFFIX_BEACH);
        public static SynonymSet SYN_BEND_SET = new SynonymSet(SYN_BEND, STREET_SUFFIX_BEND);
        public static SynonymSet SYN_BLUFF_SET = new SynonymSet(SYN_BLUFF, STREET_SUFFIX_BLUFF);
        public static SynonymSet SYN_BLUFFS_SET = new SynonymSet(SYN_BLUFFS, STREET_SUFFIX_BLUFFS);
        public static SynonymSet SYN_BOTTOM_SET = new SynonymSet(SYN_BOTTOM, STREET_SUFFIX_BOTTOM);
        /// <summary>
        /// 'Boulv' from SYN_BOULEVARD meets the standard 'Blvd' here.
        /// </summary>
        public static SynonymSet SYN_BOULEVARD_SET = new SynonymSet(SYN_BOULEVARD, STREET_SUFFIX_BOULEVARD);
        public static SynonymSet SYN_BRANCH_SET = new SynonymSet(SYN_BRANCH, STREET_SUFFIX_BRANCH);
        public static SynonymSet SYN_BRIDGE_SET = new SynonymSet(SYN_BRIDGE, STREET_SUFFIX_BRIDGE);
        public static SynonymSet SYN_BROOK_SET = new SynonymSet(SYN_BROOK, STREET_SUFFIX_BROOK);
        public static SynonymSet SYN_BROOKS_SET = new SynonymSet(SYN_BROOKS, STREET_SUFFIX_BROOKS);
        public static SynonymSet SYN_BURG_SET = new SynonymSet(SYN_BURG, STREET_SUFFIX_BURG);
        public static SynonymSet SYN_BURGS_SET = new SynonymSet(SYN_BURGS, STREET_SUFFIX_BURGS);
        public static SynonymSet SYN_BYPASS_SET = new SynonymSet(SYN_BYPASS, STREET_SUFFIX_BYPASS);
        public static SynonymSet SYN_CAMP_SET = new SynonymSet(SYN_CAMP, STREET_SUFFIX_CAMP);
        public static SynonymSet SYN_CANYON_SET = new SynonymSet(SYN_CANYON, STREET_SUFFIX_CANYON);
        public static SynonymSet SYN_CAPE_SET = new SynonymSet(SYN_CAPE, STREET_SUFFIX_CAPE);
        /// <summary>
        /// 'Causewy' is joined with 'Cswy' through this set.
        /// </summary>
        public static SynonymSet SYN_CAUSEWAY_SET = new SynonymSet(SYN_CAUSEWAY, STREET_SUFFIX_CAUSEWAY);
        /// <summary>
        /// 'Centre' and 'Center' both come together with 'Ctr' here.
        /// </summary>
        public static SynonymSet SYN_CENTER_SET = new SynonymSet(SYN_CENTER, STREET_SUFFIX_CENTER);
        public static SynonymSet SYN_CENTERS_SET = new SynonymSet(SYN_CENTERS, STREET_SUFFIX_CENTERS);
        public static SynonymSet SYN_CIRCLE_SET = new SynonymSet(SYN_CIRCLE, STREET_SUFFIX_CIRCLE);
        public static SynonymSet SYN_CIRCLES_SET = new SynonymSet(SYN_CIRCLES, STREET_SUFFIX_CIRCLES);
        public static SynonymSet SYN_CLIFF_SET = new SynonymSet(SYN_CLIFF, STREET_SUFFIX_CLIFF);
        public static SynonymSet SYN_CLIFFS_SET = new SynonymSet(SYN_CLIFFS, STREET_SUFFIX_CLIFFS);
        public static SynonymSet SYN_CLUB_SET = new SynonymSet(SYN_CLUB, STREET_SUFFIX_CLUB);
        public static SynonymSet SYN_COMMON_SET = new SynonymSet(SYN_COMMON, STREET_SUFFIX_COMMON);
        public static SynonymSet SYN_CORNER_SET = new SynonymSet(SYN_CORNER, STREET_SUFFIX_CORNER);
        public static SynonymSet SYN_CORNERS_SET = new SynonymSet(SYN_CORNERS, STREET_SUFFIX_CORNERS);
        public static SynonymSet SYN_COURSE_SET = new SynonymSet(SYN_COURSE, STREET_SUFFIX_COURSE);
        public static SynonymSet SYN_COURT_SET = new SynonymSet(SYN_COURT, STREET_SUFFIX_COURT);
        public static SynonymSet SYN_COURTS_SET = new SynonymSet(SYN_COURTS, STREET_SUFFIX_COURTS);
        public static SynonymSet SYN_COVE_SET = new SynonymSet(SYN_COVE, STREET_SUFFIX_COVE);
        public static SynonymSet SYN_COVES_SET = new SynonymSet(SYN_COVES, STREET_SUFFIX_COVES);
        public static SynonymSet SYN_CREEK_SET = new SynonymSet(SYN_CREEK, STREET_SUFFIX_CREEK);
        public static SynonymSet SYN_CRESCENT_SET = new SynonymSet(SYN_CRESCENT, STREET_SUFFIX_CRESCENT);
        public static SynonymSet SYN_CREST_SET = new SynonymSet(SYN_CREST, STREET_SUFFIX_CREST);
        /// <summary>
        /// The crossing sets sit between Crest and Curve because the sets follow the full names,
        /// not the X-led abbreviations.
        /// </summary>
        public static SynonymSet SYN_CROSSING_SET = new SynonymSet(SYN_CROSSING, STREET_SUFFIX_CROSSING);
        public static SynonymSet SYN_CROSSROAD_SET = new SynonymSet(SYN_CROSSROAD, STREET_SUFFIX_CROSSROAD);
        public static SynonymSet SYN_CURVE_SET = new SynonymSet(SYN_CURVE, STREET_SUFFIX_CURVE);
        public static SynonymSet SYN_DALE_SET = new SynonymSet(SYN_DALE, STREET_SUFFIX_DALE);
        public static SynonymSet SYN_DAM_SET = new SynonymSet(SYN_DAM, STREET_SUFFIX_DAM);
        public static SynonymSet SYN_DIVIDE_SET = new SynonymSet(SYN_DIVIDE, STREET_SUFFIX_DIVIDE);
        /// <summary>
        /// 'Drv' joins 'Dr' here.
        /// </summary>
        public static SynonymSet SYN_DRIVE_SET = new SynonymSet(SYN_DRIVE, STREET_SUFFIX_DRIVE);
        public static SynonymSet SYN_DRIVES_SET = new SynonymSet(SYN_DRIVES, STREET_SUFFIX_DRIVES);
        public static SynonymSet SYN_ESTATE_SET = new SynonymSet(SYN_ESTATE, STREET_SUFFIX_ESTATE);
        public static SynonymSet SYN_ESTATES_SET = new SynonymSet(SYN_ESTATES, STREET_SUFFIX_ESTATES);
        /// <summary>
        /// 'Express' joins 'Expy' here.
        /// </summary>
        public static SynonymSet SYN_EXPRESSWAY_SET = new SynonymSet(SYN_EXPRESSWAY, STREET_SUFFIX_EXPRESSWAY);
        public static SynonymSet SYN_EXTENSION_SET = new SynonymSet(SYN_EXTENSION, STREET_SUFFIX_EXTENSION);
        public static SynonymSet SYN_EXTENSIONS_SET = new SynonymSet(SYN_EXTENSIONS, STREET_SUFFIX_EXTENSIONS);
        public static SynonymSet SYN_FALL_SET = new SynonymSet(SYN_FALL, STREET_SUFFIX_FALL);
        public static SynonymSet SYN_FALLS_SET = new SynonymSet(SYN_FALLS, STREET_SUFFIX_FALLS);
        public static SynonymSet SYN_FERRY_SET = new SynonymSet(SYN_FERRY, STREET_SUFFIX_FERRY);
        public static SynonymSet SYN_FIELD_SET = new SynonymSet(SYN_FIELD, STREET_SUFFIX_FIELD);
        public static SynonymSet SYN_FIELDS_SET = new SynonymSet(SYN_FIELDS, STREET_SUFFIX_FIELDS);
        public static SynonymSet SYN_FLAT_SET = new SynonymSet(SYN_FLAT, STREET_SUFFIX_FLAT);
        public static SynonymSet SYN_FLATS_SET = new SynonymSet(SYN_FLATS, STREET_SUFFIX_FLATS);
        public static SynonymSet SYN_FORD_SET = new SynonymSet(SYN_FORD, STREET_SUFFIX_FORD);
        public static SynonymSet SYN_FORDS_SET = new SynonymSet(SYN_FORDS, STREET_SUFFIX_FORDS);
        public static SynonymSet SYN_FOREST_SET = new SynonymSet(SYN_FOREST, STREET_SUFFIX_FOREST);
        public static SynonymSet SYN_FORGE_SET = new SynonymSet(SYN_FORGE, STREET_SUFFIX_FORGE);
        public static SynonymSet SYN_FORGES_SET = new SynonymSet(SYN_FORGES, STREET_SUFFIX_FORGES);
        public static SynonymSet SYN_FORK_SET = new SynonymSet(SYN_FORK, STREET_SUFFIX_FORK);
        public static SynonymSet SYN_FORKS_SET = new SynonymSet(SYN_FORKS, STREET_SUFFIX_FORKS);
        public static SynonymSet SYN_FORT_SET = new SynonymSet(SYN_FORT, STREET_SUFFIX_FORT);
        /// <summary>
        /// 'Freewy' joins 'Fwy' here.
        /// </summary>
        public static SynonymSet SYN_FREEWAY_SET = new SynonymSet(SYN_FREEWAY, STREET_SUFFIX_FREEWAY);
        public static SynonymSet SYN_GARDEN_SET = new SynonymSet(SYN_GARDEN, STREET_SUFFIX_GARDEN);
        public static SynonymSet SYN_GARDENS_SET = new SynonymSet(SYN_GARDENS, STREET_SUFFIX_GARDENS);
        public static SynonymSet SYN_GATEWAY_SET = new SynonymSet(SYN_GATEWAY, STREET_SUFFIX_GATEWAY);
        public static SynonymSet SYN_GLEN_SET = new SynonymSet(SYN_GLEN, STREET_SUFFIX_GLEN);
        public static SynonymSet SYN_GLENS_SET = new SynonymSet(SYN_GLENS, STREET_SUFFIX_GLENS);
        public static SynonymSet SYN_GREEN_SET = new SynonymSet(SYN_GREEN, STREET_SUFFIX_GREEN);
        public static SynonymSet SYN_GREENS_SET = new SynonymSet(SYN_GREENS, STREET_SUFFIX_GREENS);
        public static SynonymSet SYN_GROVE_SET = new SynonymSet(SYN_GROVE, STREET_SUFFIX_GROVE);
        public static SynonymSet SYN_GROVES_SET = new SynonymSet(SYN_GROVES, STREET_SUFFIX_GROVES);
        public static SynonymSet SYN_HARBOR_SET = new SynonymSet(SYN_HARBOR, STREET_SUFFIX_HARBOR);
        public static SynonymSet SYN_HARBORS_SET = new SynonymSet(SYN_HARBORS, STREET_SUFFIX_HARBORS);
        public static SynonymSet SYN_HAVEN_SET = new SynonymSet(SYN_HAVEN, STREET_SUFFIX_HAVEN);
        /// <summary>
        /// Through this set 'Ht' and 'Height' pair with 'Hts'.
        /// </summary>
        public static SynonymSet SYN_HEIGHTS_SET = new SynonymSet(SYN_HEIGHTS, STREET_SUFFIX_HEIGHTS);
        public static SynonymSet SYN_HIGHWAY_SET = new SynonymSet(SYN_HIGHWAY, STREET_SUFFIX_HIGHWAY);
        public static SynonymSet SYN_HILL_SET = new SynonymSet(SYN_HILL, STREET_SUFFIX_HILL);
        public static SynonymSet SYN_HILLS_SET = new SynonymSet(SYN_HILLS, STREET_SUFFIX_HILLS);
        /// <summary>
        /// Through this set 'Hollows' pairs with 'Holw'.
        /// </summary>
        public static SynonymSet SYN_HOLLOW_SET = new SynonymSet(SYN_HOLLOW, STREET_SUFFIX_HOLLOW);
        public static SynonymSet SYN_INLET_SET = new SynonymSet(SYN_INLET, STREET_SUFFIX_INLET);
        public static SynonymSet SYN_ISLAND_SET = new SynonymSet(SYN_ISLAND, STREET_SUFFIX_ISLAND);
        public static SynonymSet SYN_ISLANDS_SET = new SynonymSet(SYN_ISLANDS, STREET_SUFFIX_ISLANDS);
        /// <summary>
        /// Built from a one-element array whose only entry equals its standard 'Isle'.
        /// </summary>
        public static SynonymSet SYN_ISLE_SET = new SynonymSet(SYN_ISLE, STREET_SUFFIX_ISLE);
        public static SynonymSet SYN_JUNCTION_SET = new SynonymSet(SYN_JUNCTION, STREET_SUFFIX_JUNCTION);
        public static SynonymSet SYN_JUNCTIONS_SET = new SynonymSet(SYN_JUNCTIONS, STREET_SUFFIX_JUNCTIONS);
        public static SynonymSet SYN_KEY_SET = new SynonymSet(SYN_KEY, STREET_SUFFIX_KEY);
        public static SynonymSet SYN_KEYS_SET = new SynonymSet(SYN_KEYS, STREET_SUFFIX_KEYS);
        public static SynonymSet SYN_KNOLL_SET = new SynonymSet(SYN_KNOLL, STREET_SUFFIX_KNOLL);
        public static SynonymSet SYN_KNOLLS_SET = new SynonymSet(SYN_KNOLLS, STREET_SUFFIX_KNOLLS);
        public static SynonymSet SYN_LAKE_SET = new SynonymSet(SYN_LAKE, STREET_SUFFIX_LAKE);
        public static SynonymSet SYN_LAKES_SET = new SynonymSet(SYN_LAKES, STREET_SUFFIX_LAKES);
        /// <summary>
        /// Built from a one-element array whose only entry equals its standard 'Land'.
        /// </summary>
        public static SynonymSet SYN_LAND_SET = new SynonymSet(SYN_LAND, STREET_SUFFIX_LAND);
        public static SynonymSet SYN_LANDING_SET = new SynonymSet(SYN_LANDING, STREET_SUFFIX_LANDING);
        public static SynonymSet SYN_LANE_SET = new SynonymSet(SYN_LANE, STREET_SUFFIX_LANE);
        public static SynonymSet SYN_LIGHT_SET = new SynonymSet(SYN_LIGHT, STREET_SUFFIX_LIGHT);
        public static SynonymSet SYN_LIGHTS_SET = new SynonymSet(SYN_LIGHTS, STREET_SUFFIX_LIGHTS);
        public static SynonymSet SYN_LOAF_SET = new SynonymSet(SYN_LOAF, STREET_SUFFIX_LOAF);
        public static SynonymSet SYN_LOCK_SET = new SynonymSet(SYN_LOCK, STREET_SUFFIX_LOCK);
        public static SynonymSet SYN_LOCKS_SET = new SynonymSet(SYN_LOCKS, STREET_SUFFIX_LOCKS);
        public static SynonymSet SYN_LODGE_SET = new SynonymSet(SYN_LODGE, STREET_SUFFIX_LODGE);
        /// <summary>
        /// 'Loops' pairs with 'Loop' here.
        /// </summary>
        public static SynonymSet SYN_LOOP_SET = new SynonymSet(SYN_LOOP, STREET_SUFFIX_LOOP);
        public static SynonymSet SYN_MALL_SET = new SynonymSet(SYN_MALL, STREET_SUFFIX_MALL);
        public static SynonymSet SYN_MANOR_SET = new SynonymSet(SYN_MANOR, STREET_SUFFIX_MANOR);
        public static SynonymSet SYN_MANORS_SET = new SynonymSet(SYN_MANORS, STREET_SUFFIX_MANORS);
        public static SynonymSet SYN_MEADOW_SET = new SynonymSet(SYN_MEADOW, STREET_SUFFIX_MEADOW);
        public static SynonymSet SYN_MEADOWS_SET = new SynonymSet(SYN_MEADOWS, STREET_SUFFIX_MEADOWS);
        public static SynonymSet SYN_MEWS_SET = new SynonymSet(SYN_MEWS, STREET_SUFFIX_MEWS);
        public static SynonymSet SYN_MILL_SET = new SynonymSet(SYN_MILL, STREET_SUFFIX_MILL);
        public static SynonymSet SYN_MILLS_SET = new SynonymSet(SYN_MILLS, STREET_SUFFIX_MILLS);
        public static SynonymSet SYN_MISSION_SET = new SynonymSet(SYN_MISSION, STREET_SUFFIX_MISSION);
        public static SynonymSet SYN_MOTORWAY_SET = new SynonymSet(SYN_MOTORWAY, STREET_SUFFIX_MOTORWAY);
        public static SynonymSet SYN_MOUNT_SET = new SynonymSet(SYN_MOUNT, STREET_SUFFIX_MOUNT);
        /// <summary>
        /// 'Mountin' pairs with 'Mtn' here.
        /// </summary>
        public static SynonymSet SYN_MOUNTAIN_SET = new SynonymSet(SYN_MOUNTAIN, STREET_SUFFIX_MOUNTAIN);
        public static SynonymSet SYN_MOUNTAINS_SET = new SynonymSet(SYN_MOUNTAINS, STREET_SUFFIX_MOUNTAINS);
        public static SynonymSet SYN_NECK_SET = new SynonymSet(SYN_NECK, STREET_SUFFIX_NECK);
        public static SynonymSet SYN_ORCHARD_SET = new SynonymSet(SYN_ORCHARD, STREET_SUFFIX_ORCHARD);
        public static SynonymSet SYN_OVAL_SET = new SynonymSet(SYN_OVAL, STREET_SUFFIX_OVAL);
        public static SynonymSet SYN_OVERPASS_SET = new SynonymSet(SYN_OVERPASS, STREET_SUFFIX_OVERPASS);
        public static SynonymSet SYN_PARK_SET = new SynonymSet(SYN_PARK, STREET_SUFFIX_PARK);
        public static SynonymSet SYN_PARKS_SET = new SynonymSet(SYN_PARKS, STREET_SUFFIX_PARKS);
        /// <summary>
        /// 'Parkwy' pairs with 'Pkwy' here.
        /// </summary>
        public static SynonymSet SYN_PARKWAY_SET = new SynonymSet(SYN_PARKWAY, STREET_SUFFIX_PARKWAY);
        /// <summary>
        /// Pairs SYN_PARKWAYS with 'Pkwys', so 'Pkways' groups under the plural standard, apart
        /// from the singular set just above.
        /// </summary>
        public static SynonymSet SYN_PARKWAYS_SET = new SynonymSet(SYN_PARKWAYS, STREET_SUFFIX_PARKWAYS);
        public static SynonymSet SYN_PASS_SET = new SynonymSet(SYN_PASS, STREET_SUFFIX_PASS);
        public static SynonymSet SYN_PASSAGE_SET = new SynonymSet(SYN_PASSAGE, STREET_SUFFIX_PASSAGE);
        public static SynonymSet SYN_PATH_SET = new SynonymSet(SYN_PATH, STREET_SUFFIX_PATH);
        public static SynonymSet SYN_PIKE_SET = new SynonymSet(SYN_PIKE, STREET_SUFFIX_PIKE);
        public static SynonymSet SYN_PINE_SET = new SynonymSet(SYN_PINE, STREET_SUFFIX_PINE);
        public static SynonymSet SYN_PINES_SET = new SynonymSet(SYN_PINES, STREET_SUFFIX_PINES);
        public static SynonymSet SYN_PLACE_SET = new SynonymSet(SYN_PLACE, STREET_SUFFIX_PLACE);
        public static SynonymSet SYN_PLAIN_SET = new SynonymSet(SYN_PLAIN, STREET_SUFFIX_PLAIN);
        public static SynonymSet SYN_PLAINS_SET = new SynonymSet(SYN_PLAINS, STREET_SUFFIX_PLAINS);
        public static SynonymSet SYN_PLAZA_SET = new SynonymSet(SYN_PLAZA, STREET_SUFFIX_PLAZA);
        public static SynonymSet SYN_POINT_SET = new SynonymSet(SYN_POINT, STREET_SUFFIX_POINT);
        public static SynonymSet SYN_POINTS_SET = new SynonymSet(SYN_POINTS, STREET_SUFFIX_POINTS);
        public static SynonymSet SYN_PORT_SET = new SynonymSet(SYN_PORT, STREET_SUFFIX_PORT);
        public static SynonymSet SYN_PORTS_SET = new SynonymSet(SYN_PORTS, STREET_SUFFIX_PORTS);
        /// <summary>
        /// 'Prarie' pairs with 'Pr' here.
        /// </summary>
        public static SynonymSet SYN_PRAIRIE_SET = new SynonymSet(SYN_PRAIRIE, STREET_SUFFIX_PRAIRIE);
        public static SynonymSet SYN_RADIAL_SET = new SynonymSet(SYN_RADIAL, STREET_SUFFIX_RADIAL);
        public static SynonymSet SYN_RAMP_SET = new SynonymSet(SYN_RAMP, STREET_SUFFIX_RAMP);
        /// <summary>
        /// 'Ranches' pairs with 'Rnch' here.
        /// </summary>
        public static SynonymSet SYN_RANCH_SET = new SynonymSet(SYN_RANCH, STREET_SUFFIX_RANCH);
        public static SynonymSet SYN_RAPID_SET = new SynonymSet(SYN_RAPID, STREET_SUFFIX_RAPID);
        public static SynonymSet SYN_RAPIDS_SET = new SynonymSet(SYN_RAPIDS, STREET_SUFFIX_RAPIDS);
        public static SynonymSet SYN_REST_SET = new SynonymSet(SYN_REST, STREET_SUFFIX_REST);
        public static SynonymSet SYN_RIDGE_SET = new SynonymSet(SYN_RIDGE, STREET_SUFFIX_RIDGE);
        public static SynonymSet SYN_RIDGES_SET = new SynonymSet(SYN_RIDGES, STREET_SUFFIX_RIDGES);
        public static SynonymSet SYN_RIVER_SET = new SynonymSet(SYN_RIVER, STREET_SUFFIX_RIVER);
        public static SynonymSet SYN_ROAD_SET = new SynonymSet(SYN_ROAD, STREET_SUFFIX_ROAD);
        public static SynonymSet SYN_ROADS_SET = new SynonymSet(SYN_ROADS, STREET_SUFFIX_ROADS);
        /// <summary>
        /// 'Rt' pairs with 'Rte' here.
        /// </summary>
        public static SynonymSet SYN_ROUTE_SET = new SynonymSet(SYN_ROUTE, STREET_SUFFIX_ROUTE);
        public static SynonymSet SYN_ROW_SET = new SynonymSet(SYN_ROW, STREET_SUFFIX_ROW);
        public static SynonymSet SYN_RUE_SET = new SynonymSet(SYN_RUE, STREET_SUFFIX_RUE);
        public static SynonymSet SYN_RUN_SET = new SynonymSet(SYN_RUN, STREET_SUFFIX_RUN);
        public static SynonymSet SYN_SHOAL_SET = new SynonymSet(SYN_SHOAL, STREET_SUFFIX_SHOAL);
        public static SynonymSet SYN_SHOALS_SET = new SynonymSet(SYN_SHOALS, STREET_SUFFIX_SHOALS);
        public static SynonymSet SYN_SHORE_SET = new SynonymSet(SYN_SHORE, STREET_SUFFIX_SHORE);
        public static SynonymSet SYN_SHORES_SET = new SynonymSet(SYN_SHORES, STREET_SUFFIX_SHORES);
        public static SynonymSet SYN_SKYWAY_SET = new SynonymSet(SYN_SKYWAY, STREET_SUFFIX_SKYWAY);
        public static SynonymSet SYN_SPRING_SET = new SynonymSet(SYN_SPRING, STREET_SUFFIX_SPRING);
        public static SynonymSet SYN_SPRINGS_SET = new SynonymSet(SYN_SPRINGS, STREET_SUFFIX_SPRINGS);
        public static SynonymSet SYN_SPUR_SET = new SynonymSet(SYN_SPUR, STREET_SUFFIX_SPUR);
        public static SynonymSet SYN_SPURS_SET = new SynonymSet(SYN_SPURS, STREET_SUFFIX_SPURS);
        /// <summary>
        /// 'Squ' pairs with 'Sq' here.
        /// </summary>
        public static SynonymSet SYN_SQUARE_SET = new SynonymSet(SYN_SQUARE, STREET_SUFFIX_SQUARE);
        public static SynonymSet SYN_SQUARES_SET = new SynonymSet(SYN_SQUARES, STREET_SUFFIX_SQUARES);
        public static SynonymSet SYN_STATION_SET = new SynonymSet(SYN_STATION, STREET_SUFFIX_STATION);
        /// <summary>
        /// 'Straven' pairs with 'Stra' here.
        /// </summary>
        public static SynonymSet SYN_STRAVENUE_SET = new SynonymSet(SYN_STRAVENUE, STREET_SUFFIX_STRAVENUE);
        public static SynonymSet SYN_STREAM_SET = new SynonymSet(SYN_STREAM, STREET_SUFFIX_STREAM);
        /// <summary>
        /// 'Strt' pairs with 'St' here.
        /// </summary>
        public static SynonymSet SYN_STREET_SET = new SynonymSet(SYN_STREET, STREET_SUFFIX_STREET);
        public static SynonymSet SYN_STREETS_SET = new SynonymSet(SYN_STREETS, STREET_SUFFIX_STREETS);
        public static SynonymSet SYN_SUMMIT_SET = new SynonymSet(SYN_SUMMIT, STREET_SUFFIX_SUMMIT);
        public static SynonymSet SYN_TERRACE_SET = new SynonymSet(SYN_TERRACE, STREET_SUFFIX_TERRACE);
        public static SynonymSet SYN_THROUGHWAY_SET = new SynonymSet(SYN_THROUGHWAY, STREET_SUFFIX_THROUGHWAY);
        public static SynonymSet SYN_TRACE_SET = new SynonymSet(SYN_TRACE, STREET_SUFFIX_TRACE);
        public static SynonymSet SYN_TRACK_SET = new SynonymSet(SYN_TRACK, STREET_SUFFIX_TRACK);
        public static SynonymSet SYN_TRAFFICWAY_SET = new SynonymSet(SYN_TRAFFICWAY, STREET_SUFFIX_TRAFFICWAY);
        public static SynonymSet SYN_TRAIL_SET = new SynonymSet(SYN_TRAIL, STREET_SUFFIX_TRAIL);
        public static SynonymSet SYN_TUNNEL_SET = new SynonymSet(SYN_TUNNEL, STREET_SUFFIX_TUNNEL);
        /// <summary>
        /// 'Trnpk' and 'Turnpk' pair with 'Tpk' here.
        /// </summary>
        public static SynonymSet SYN_TURNPIKE_SET = new SynonymSet(SYN_TURNPIKE, STREET_SUFFIX_TURNPIKE);
        public static SynonymSet SYN_UNDERPASS_SET = new SynonymSet(SYN_UNDERPASS, STREET_SUFFIX_UNDERPASS);
        public static SynonymSet SYN_UNION_SET = new SynonymSet(SYN_UNION, STREET_SUFFIX_UNION);
        public static SynonymSet SYN_UNIONS_SET = new SynonymSet(SYN_UNIONS, STREET_SUFFIX_UNIONS);
        /// <summary>
        /// 'Vally' pairs with 'Vly' here.
        /// </summary>
        public static SynonymSet SYN_VALLEY_SET = new SynonymSet(SYN_VALLEY, STREET_SUFFIX_VALLEY);
        public static SynonymSet SYN_VALLEYS_SET = new SynonymSet(SYN_VALLEYS, STREET_SUFFIX_VALLEYS);
        public static SynonymSet SYN_VIADUCT_SET = new SynonymSet(SYN_VIADUCT, STREET_SUFFIX_VIADUCT);
        public static SynonymSet SYN_VIEW_SET = new SynonymSet(SYN_VIEW, STREET_SUFFIX_VIEW);
        public static SynonymSet SYN_VIEWS_SET = new SynonymSet(SYN_VIEWS, STREET_SUFFIX_VIEWS);
        /// <summary>
        /// 'Villiage' pairs with 'Vlg' here.
        /// </summary>
        public static SynonymSet SYN_VILLAGE_SET = new SynonymSet(SYN_VILLAGE, STREET_SUFFIX_VILLAGE);
        public static SynonymSet SYN_VILLAGES_SET = new SynonymSet(SYN_VILLAGES, STREET_SUFFIX_VILLAGES);
        public static SynonymSet SYN_VILLE_SET = new SynonymSet(SYN_VILLE, STREET_SUFFIX_VILLE);
        /// <summary>
        /// 'Viw' pairs with 'Vis' here.
        /// </summary>
        public static SynonymSet SYN_VISTA_SET = new SynonymSet(SYN_VISTA, STREET_SUFFIX_VISTA);
        public static SynonymSet SYN_WALK_SET = new SynonymSet(SYN_WALK, STREET_SUFFIX_WALK);
        public static SynonymSet SYN_WALKS_SET = new SynonymSet(SYN_WALKS, STREET_SUFFIX_WALKS);
        public static SynonymSet SYN_WALL_SET = new SynonymSet(SYN_WALL, STREET_SUFFIX_WALL);
        /// <summary>
        /// 'Wy' pairs with 'Way' here.
        /// </summary>
        public static SynonymSet SYN_WAY_SET = new SynonymSet(SYN_WAY, STREET_SUFFIX_WAY);
        public static SynonymSet SYN_WAYS_SET = new SynonymSet(SYN_WAYS, STREET_SUFFIX_WAYS);
        public static SynonymSet SYN_WELL_SET = new SynonymSet(SYN_WELL, STREET_SUFFIX_WELL);
        /// <summary>
        /// The last set declared; the crossing and crossroad sets were placed under C.
        /// </summary>
        public static SynonymSet SYN_WELLS_SET = new SynonymSet(SYN_WELLS, STREET_SUFFIX_WELLS);

        #endregion
        /// <summary>
        /// A non-generic ArrayList, so items come back typed as object and need a cast when read.
        /// The initializer only creates the list; no field initializer adds any SYN_*_SET to it, so
        /// its Count starts at 0.
        /// </summary>
        public static ArrayList STREET_SUFFIX_SYNS = new ArrayList();


    }
}
